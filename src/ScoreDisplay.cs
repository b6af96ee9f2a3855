/*
 * Shows the saved high score and GameManager's static currentScore. Both are read again every
 * frame, so the text follows changes made elsewhere.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ScoreDisplay : MonoBehaviour
{
    public TextMesh currentScoreGameObj;

    public TextMesh highScoreGameObj;

    public int highScore;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        HighScore();
    }

    public virtual void HighScore()
    {
        // A missing HighScore key reads as 0.
        highScore = PlayerPrefs.GetInt("HighScore");
        highScoreGameObj.text = string.Empty + highScore;
        currentScoreGameObj.text = string.Empty + GameManager.currentScore;
    }

    public virtual void Main()
    {
    }

    //Constructor
    public ScoreDisplay() : base()
    {
    }
}
