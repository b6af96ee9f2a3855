/*
 * Drifts upward at a speed of 35 to 69, redrawn each frame. On touching a Player-tagged collider
 * it plays laserSound, sets GameManager.gameOver and destroys itself.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class EnemyMovement : MonoBehaviour
{
    public int speed;

    public GameObject laserSound;

    public virtual void Update()
    {
        speed = UnityEngine.Random.Range(35, 70);
        transform.Translate(0, speed * Time.deltaTime, 0);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Instantiate(laserSound);
            // GameManager reacts to this flag by saving a higher score and reloading its level.
            GameManager.gameOver = true;
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }

    //Constructor
    public EnemyMovement() : base()
    {
    }
}
