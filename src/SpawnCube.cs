/*
 * Spawns obstacles and bonuses at this object's position in a repeating cycle. Update starts
 * EnemyInstance while readyToSpawn is set and then clears the flag, so only one wait runs at a
 * time. The coroutine sets the flag again when it is done. Each cycle waits a random whole number
 * of seconds and uses that same number to choose the prefab.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SpawnCube : MonoBehaviour
{
    public Transform spawnCube;

    public Transform spawnBonusA;

    public Transform spawnBonusB;

    public Transform spawnBonusC;

    private Transform instantiatedPrefab;

    private int randomTime;

    private int scaleValue;

    private bool readyToSpawn;

    public float rangeA;

    public float rangeB;

    public int bonusA;

    public int bonusB;

    public int bonusC;

    public virtual void Start()
    {
        readyToSpawn = true;
        // Range(1, 10) returns 1 to 9, so four of the nine values drop an initial cube.
        switch (UnityEngine.Random.Range(1, 10))
        {
            case 2:
            case 4:
            case 6:
            case 8:
                Instantiate(spawnCube, transform.position, transform.rotation);
                break;
        }
    }

    public virtual void Update()
    {
        if (readyToSpawn)
        {
            StartCoroutine(EnemyInstance());
            readyToSpawn = false;
        }
    }

    public virtual IEnumerator EnemyInstance()
    {
        // The float from Range is truncated to an int, so 3.7 becomes 3. When values collide, a
        // match with bonusA wins over bonusB and bonusC.
        randomTime = (int)UnityEngine.Random.Range(rangeA, rangeB);
        yield return new WaitForSeconds(randomTime);
        if (randomTime == bonusA)
            instantiatedPrefab = Instantiate(spawnBonusA, transform.position, transform.rotation);
        else if (randomTime == bonusB) instantiatedPrefab = Instantiate(spawnBonusB, transform.position, transform.rotation);
        else if (randomTime == bonusC) instantiatedPrefab = Instantiate(spawnBonusC, transform.position, transform.rotation);
        else instantiatedPrefab = Instantiate(spawnCube, transform.position, transform.rotation);
        // Range(10, 16) gives 10 to 15 for x and y, and z stays 1.
        scaleValue = UnityEngine.Random.Range(10, 16);
        instantiatedPrefab.transform.localScale = new Vector3(scaleValue, scaleValue, 1);
        readyToSpawn = true;
    }

    public virtual void Main()
    {
    }

    //Constructor
    public SpawnCube() : base()
    {
    }
}
