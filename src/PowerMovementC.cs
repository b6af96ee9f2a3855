/*
 * Drifts the object upward at a speed of 35 to 69, redrawn each frame. It has no trigger handler,
 * so touching it changes no score.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PowerMovementC : MonoBehaviour
{
    public int speed;

    public GameObject popSound;

    public GameObject bonusEffect;

    public virtual void Update()
    {
        speed = UnityEngine.Random.Range(35, 70);
        transform.Translate(0, speed * Time.deltaTime, 0);
    }

    public virtual void Main()
    {
    }

    //Constructor
    public PowerMovementC() : base()
    {
    }
}
