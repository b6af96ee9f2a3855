/*
 * Runs a round's score, speed and end. The static point, currentScore, gameOver and powerBonus are
 * shared with pickups, enemies and menus. Each frame Update starts Scoring, which during play sets
 * the score to the whole seconds since level load plus point. Once gameOver is set, Scoring saves
 * a higher score to PlayerPrefs and reloads levelToLoad after 0.8 seconds. GameSpeed starts from a
 * time scale of 2 and adds 0.5 every speedBoost seconds unless powerBonus is set.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
    [NonSerialized]
    public static int point;

    [NonSerialized]
    public static bool powerBonus;

    public int highScore;

    [NonSerialized]
    public static int currentScore;

    public int timeSeconds;

    [NonSerialized]
    public static bool gameOver;

    private int lastTime;

    public TextMesh scoreGameObj;

    public TextMesh highScoreGameObj;

    private int nextSpeedUpTime;

    public string levelToLoad;

    public int speedBoost;

    public virtual void Start()
    {
        powerBonus = false;
        point = 0;
        highScore = PlayerPrefs.GetInt("HighScore");
        highScoreGameObj.text = string.Empty + highScore;
        Time.timeScale = 2;
        nextSpeedUpTime = speedBoost;
        gameOver = false;
    }

    public virtual void Update()
    {
        StartCoroutine(Scoring());
        GameSpeed();
    }

    public virtual IEnumerator Scoring()
    {
        if (!gameOver)
        {
            timeSeconds = (int)Time.timeSinceLevelLoad;
            currentScore = timeSeconds + point;
            scoreGameObj.text = string.Empty + currentScore;
        }

        if (gameOver)
        {
            if (highScore < currentScore)
            {
                highScore = currentScore;
                PlayerPrefs.SetInt("HighScore", currentScore);
                highScoreGameObj.text = string.Empty + highScore;
            }

            yield return new WaitForSeconds(0.8f);
            Application.LoadLevel(levelToLoad);
        }
    }

    public virtual void GameSpeed()
    {
        if (!powerBonus && timeSeconds >= nextSpeedUpTime)
        {
            Time.timeScale += 0.5f;
            // For example, with speedBoost 10 the scale goes from 2 to 2.5 at 10 s, and the next
            // step comes at 20 s.
            nextSpeedUpTime = timeSeconds + speedBoost;
        }
    }

    public virtual void Main()
    {
    }

    //Constructor
    public GameManager() : base()
    {
    }
}
