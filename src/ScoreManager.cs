/*
 * Keeps the current score and a high score stored under the "highscore" key in the game database,
 * raising the stored value only when beaten.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;
using UnityEngine;

public class ScoreManager: IProvider
{
    private int score=0;
    private int highscore=0;
    string HIGHSCORE_KEY = "highscore";

    public ScoreManager()
    {
    }
    /// <summary>
    /// An ordinary method, not a Unity callback; until it is called highscore stays 0.
    /// </summary>
    public void Awake()
    {
        highscore = GameServices.GetDB().GetInt(HIGHSCORE_KEY, 0);
    }

    public void SetScore(int newScore)
    {
        this.score = newScore;
        ControlHighScore(newScore);
    }

    public int GetHighScore()
    {
        return highscore;
    }

    public void SetHighScore(int newHighScore)
    {
        highscore = newHighScore;
        GameServices.GetDB().SetInt(HIGHSCORE_KEY, newHighScore, true);
    }

    public void ControlHighScore(int score)
    {
        // Strictly greater, so equal scores don't write to the database.
        if (score > highscore)
        {
            SetHighScore(score);
        }
    }

    public void Destroy()
    {
    }

    public void Start()
    {
    }
}
