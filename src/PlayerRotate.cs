/*
 * Turns the object about its z axis in the negative direction at rotationSpeed degrees per second.
 * It sets GameManager.gameOver when an Enemy-tagged collider enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRotate : MonoBehaviour
{
    public int rotationSpeed;

    public virtual void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * -rotationSpeed);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy")) GameManager.gameOver = true;
    }

    public virtual void Main()
    {
    }

    //Constructor
    public PlayerRotate() : base()
    {
        rotationSpeed = 50;
    }
}
