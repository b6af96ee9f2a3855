/*
 * Handles menu taps. Each frame Clicks sets Time.timeScale to gameSpeedTime. On a primary mouse
 * press, which Unity also raises for touches by default, it casts a ray from Camera.main and
 * compares the hit object's name with four set names. A match plays buttonSound and starts a
 * coroutine that waits two seconds, then loads levelToLoadA, B or C, or quits for D.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TouchCommands : MonoBehaviour
{
    private Ray ray;

    private RaycastHit rayCastHit;

    public GameObject buttonSound;

    public string objectNameA;

    public string objectNameB;

    public string objectNameC;

    public string objectNameD;

    public Camera mainCamera;

    public GameObject mainPlayer;

    public string levelToLoadA;

    public string levelToLoadB;

    public string levelToLoadC;

    public int gameSpeedTime;

    public virtual void Update()
    {
        Clicks();
    }

    public virtual void Clicks()
    {
        // This is applied every frame, so the default of 5 makes the two-second waits below pass
        // in about 0.4 real seconds.
        Time.timeScale = gameSpeedTime;
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out rayCastHit))
                if (rayCastHit.transform.name == objectNameA)
                {
                    Instantiate(buttonSound);
                    StartCoroutine(LoadLevelA());
                    // Resets the shared round state so the next GameManager round starts with no
                    // game over and zero points.
                    GameManager.gameOver = false;
                    GameManager.point = 0;
                }
                else if (rayCastHit.transform.name == objectNameB)
                {
                    Instantiate(buttonSound);
                    StartCoroutine(LoadLevelB());
                }
                else if (rayCastHit.transform.name == objectNameC)
                {
                    Instantiate(buttonSound);
                    StartCoroutine(LoadLevelC());
                }
                else if (rayCastHit.transform.name == objectNameD)
                {
                    Instantiate(buttonSound);
                    StartCoroutine(LoadLevelD());
                }
        }
    }

    public virtual IEnumerator LoadLevelA()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel(levelToLoadA);
    }

    public virtual IEnumerator LoadLevelB()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel(levelToLoadB);
    }

    public virtual IEnumerator LoadLevelC()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel(levelToLoadC);
    }

    public virtual IEnumerator LoadLevelD()
    {
        yield return new WaitForSeconds(2);
        Application.Quit();
    }

    public virtual void Main()
    {
    }

    //Constructor
    public TouchCommands() : base()
    {
        gameSpeedTime = 5;
    }
}
