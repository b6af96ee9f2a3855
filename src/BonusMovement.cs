/*
 * Drifts upward and, when a Player-tagged collider enters its trigger, adds 5 to the shared
 * GameManager.point, plays popSound and destroys itself.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class BonusMovement : MonoBehaviour
{
    public int speed;

    public GameObject popSound;

    public virtual void Update()
    {
        // Integer Range excludes its maximum, so speed is 35 to 69 and is redrawn every frame.
        speed = UnityEngine.Random.Range(35, 70);
        transform.Translate(0, speed * Time.deltaTime, 0);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            GameManager.point += 5;
            Instantiate(popSound);
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }

    //Constructor
    public BonusMovement() : base()
    {
    }
}
