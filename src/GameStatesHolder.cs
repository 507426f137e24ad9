/*
 * Keeps the player's progress (best score, stars, owned and chosen ball and trail, and the ad and
 * sign-in flags) and writes the whole object through DataStorageManager from inside each method
 * that changes it. Purchases check ownership and balance before spending anything, and a new
 * holder owns only the Orange ball and the White trail.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The saved game state; public fields so JsonUtility stores them, and every change is saved at once.
/// </summary>
[Serializable]
public class GameStatesHolder
{
    public const int BALL_PRICE = 25;
    public const int TRAIL_PRICE = 15;

    public int highScore;
    public int stars;
    /// <summary>
    /// Each player starts owning one ball and one trail. Buying adds to these lists, and the
    /// ownership checks read them.
    /// </summary>
    public List<GameUtils.BallType> balls = new List<GameUtils.BallType> { GameUtils.BallType.Orange };
    public List<GameUtils.BallTrail> trails = new List<GameUtils.BallTrail> { GameUtils.BallTrail.White };
    /// <summary>
    /// Left unset, ball and trail are the first enum values, Orange and White, so a fresh holder
    /// has chosen exactly what it owns.
    /// </summary>
    public GameUtils.BallType ball;
    public GameUtils.BallTrail trail;
    public bool noAds;
    public bool playAuthenticated;
    public string lastRewardTime = DateTime.MinValue.ToString(CultureInfo.InvariantCulture);

    public bool PlayAuthenticated
    {
        get { return playAuthenticated; }
        set
        {
            playAuthenticated = value;
            Save();
        }
    }

    public int GetHighScore()
    {
        return highScore;
    }

    public string GetHighScoreString()
    {
        return highScore.ToString();
    }

    public void SetHighScore(int score)
    {
        // Only a strictly higher score is stored and saved. An equal or lower score changes
        // nothing and writes nothing.
        if (score > highScore)
        {
            highScore = score;
            Save();
        }
    }

    public string GetStarsString()
    {
        return stars.ToString();
    }

    public void IncrementStars(int amount)
    {
        stars += amount;
        Save();
    }

    public bool GetNoAds()
    {
        return noAds;
    }

    public void NoAds()
    {
        noAds = true;
        Save();
    }

    public GameUtils.BallType GetBall()
    {
        return ball;
    }

    public void SetBall(GameUtils.BallType type)
    {
        ball = type;
        Save();
    }

    public GameUtils.BallTrail GetTrail()
    {
        return trail;
    }

    public void SetTrail(GameUtils.BallTrail type)
    {
        trail = type;
        Save();
    }

    public bool IsBallExsit(GameUtils.BallType type)
    {
        return balls.Contains(type);
    }

    public bool IsTrailExsit(GameUtils.BallTrail type)
    {
        return trails.Contains(type);
    }

    public bool BallBuy(GameUtils.BallType type)
    {
        // Fails without spending on an owned ball or a short balance. With 30 stars a new ball
        // leaves 5, and with 24 stars it returns false and nothing is saved.
        if (IsBallExsit(type) || stars < BALL_PRICE)
        {
            return false;
        }
        stars -= BALL_PRICE;
        balls.Add(type);
        Save();
        return true;
    }

    public bool TrailBuy(GameUtils.BallTrail type)
    {
        if (IsTrailExsit(type) || stars < TRAIL_PRICE)
        {
            return false;
        }
        stars -= TRAIL_PRICE;
        trails.Add(type);
        Save();
        return true;
    }

    private void Save()
    {
        // Every change goes through this, so DataStorageManager.Instance must already exist when
        // any setter or purchase runs.
        DataStorageManager.Instance.SaveToFile(this);
    }
}
