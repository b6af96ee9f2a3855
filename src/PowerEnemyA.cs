/*
 * Drifts upward at a random speed drawn each frame. When a Player-tagged collider touches it, it
 * spawns bonusEffect and popSound and destroys itself.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PowerEnemyA : MonoBehaviour
{
    public int speed;

    public GameObject popSound;

    public GameObject bonusEffect;

    public virtual void Update()
    {
        speed = UnityEngine.Random.Range(35, 70);
        transform.Translate(0, speed * Time.deltaTime, 0);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The score is seconds plus point, so 40 s with no points becomes -60.
            GameManager.point -= 100;
            Instantiate(bonusEffect);
            Instantiate(popSound);
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }

    //Constructor
    public PowerEnemyA() : base()
    {
    }
}
