/*
 * Destroys its game object destroySecond seconds (20 by default) after it first updates, and later
 * frames repeat the same request.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoDestroy : MonoBehaviour
{
    public int destroySecond;

    public virtual void Update()
    {
        Destroy(gameObject, destroySecond);
    }

    public virtual void Main()
    {
    }

    //Constructor
    public AutoDestroy() : base()
    {
        destroySecond = 20;
    }
}
