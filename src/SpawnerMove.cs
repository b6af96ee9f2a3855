/*
 * Jumps this spawner to random spots on a timer. While readyToMove is set, Update starts
 * MoveSpawnerX when x is 1 and MoveSpawnerY when y is 1. It then clears the flag until a coroutine
 * finishes and sets it again.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SpawnerMove : MonoBehaviour
{
    public float randomDistance;

    private bool readyToMove;

    public int x;

    public int y;

    public float rangeA;

    public float rangeB;

    public int moveTime;

    public virtual void Start()
    {
        readyToMove = true;
    }

    public virtual void Update()
    {
        if (readyToMove)
        {
            if (x == 1)
            {
                StartCoroutine(MoveSpawnerX());
                readyToMove = false;
            }

            // With x and y both set to 1, both coroutines start in the same frame.
            if (y == 1)
            {
                StartCoroutine(MoveSpawnerY());
                readyToMove = false;
            }
        }
    }

    public virtual IEnumerator MoveSpawnerX()
    {
        // The value is also stored in randomDistance. After moveTime seconds it becomes an
        // absolute coordinate, not an offset.
        float distance = randomDistance = UnityEngine.Random.Range(rangeA, rangeB);
        yield return new WaitForSeconds(moveTime);
        Vector3 position = transform.position;
        position.x = distance;
        transform.position = position;
        readyToMove = true;
    }

    public virtual IEnumerator MoveSpawnerY()
    {
        float distance = randomDistance = UnityEngine.Random.Range(rangeA, rangeB);
        yield return new WaitForSeconds(moveTime);
        Vector3 position = transform.position;
        position.y = distance;
        transform.position = position;
        readyToMove = true;
    }

    public virtual void Main()
    {
    }

    //Constructor
    public SpawnerMove() : base()
    {
    }
}
