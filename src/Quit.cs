/*
 * Quits the application while Escape is held, which on Android is also how the back button
 * reports.
 */
using System;
using UnityEngine;

[Serializable]
public class Quit : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.Escape)) Application.Quit();
    }

    public virtual void Main()
    {
    }

    //Constructor
    public Quit() : base()
    {
    }
}
