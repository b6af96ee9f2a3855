using System;
using UnityEngine;

[Serializable]
public class LoadingMainScene : MonoBehaviour
{
    public string levelName;

    public virtual void Update()
    {
        Load();
    }

    public virtual void Load()
    {
        // Loads once the scene is fully streamed, that is, when progress equals 1; Update asks each
        // frame until then.
        if (Application.GetStreamProgressForLevel(levelName) == 1) Application.LoadLevel(levelName);
    }

    public virtual void Main()
    {
    }

    //Constructor
    public LoadingMainScene() : base()
    {
    }
}
