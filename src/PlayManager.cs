/*
 * Lazily created wrapper around Google Play Games. The first read of Instance configures and
 * activates the platform and subscribes to score updates. If the player is already signed in, it
 * reports the stored high score; if an earlier session recorded sign-in, it tries to authenticate
 * again. The leaderboard and achievement screens sign the player in on demand, store the flag,
 * send the high score and then open. Every report is skipped while the local user is not
 * authenticated. GameManager and GameUtils instances must exist before the first Instance read,
 * because the constructor uses both.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class PlayManager
{
    /// <summary>
    /// CheckScoreAchievements matches these by equality, so only these exact scores unlock
    /// anything.
    /// </summary>
    const int DUNKS_20 = 20;
    const int DUNKS_35 = 35;
    const int DUNKS_50 = 50;
    const int DUNKS_100 = 100;

    static PlayManager instance;

    PlayGamesPlatform pgInstance;
    bool authenticated;

    #region private methods

    PlayManager () {
        InitService();
    }

    void InitService()
    {
        PlayGamesClientConfiguration conf = new PlayGamesClientConfiguration.
            Builder().Build();

        // InitializeInstance must run before Activate so that the activated platform uses this
        // configuration.
        PlayGamesPlatform.InitializeInstance(conf);
        // Activating Play Games Platform global configurations.

        PlayGamesPlatform.DebugLogEnabled = true;
        // This subscription is made once, because the constructor runs only on the first Instance
        // read.
        GameManager.Instance.updateScore += CheckScoreAchievements;

        pgInstance = PlayGamesPlatform.Activate();
        if (pgInstance.localUser.authenticated)
        {
            ReportUserScore(GameUtils.Instance.gameStatesHolder.GetHighScore());
        }
        else if (GameUtils.Instance.gameStatesHolder.PlayAuthenticated)
        {
            // The result is ignored, so PlayAuthenticated is not changed here even if this attempt
            // fails.
            pgInstance.localUser.Authenticate(success =>
            {
                
            });
        }
    }

    #endregion

    #region public methods

    public static PlayManager Instance {
        get {
            // The object is built on first access, and all of InitService's side effects happen at
            // that moment.
            if (instance == null)
            {
                instance = new PlayManager();
            }

            return instance;
        }
    }

    public void ShowLeaderboards()
    {
        if (pgInstance.localUser.authenticated)
        {
            pgInstance.ShowLeaderboardUI();
        }
        else
        {
            // On success the flag is stored so the next launch tries sign-in at startup, and the
            // high score is sent before the leaderboard opens. On failure nothing is shown.
            pgInstance.localUser.Authenticate(( success, what) =>
           {
               if (success)
               {
                   GameUtils.Instance.gameStatesHolder.PlayAuthenticated = true;
                   ReportUserScore(GameUtils.Instance.gameStatesHolder.GetHighScore());
                   pgInstance.ShowLeaderboardUI();
               }
           });
        }
        // This runs right away rather than after the asynchronous sign-in, which lifts
        // InputManager's UI-click block at the end of the frame.
        InputManager.Instance.SetOffUiClicked();
    }

    public void Achievements()
    {
        if (pgInstance.localUser.authenticated)
        {
            pgInstance.ShowAchievementsUI();
        }
        else
        {
            pgInstance.localUser.Authenticate((success, what) =>
            {
                if (success)
                {
                    GameUtils.Instance.gameStatesHolder.PlayAuthenticated = true;
                    ReportUserScore(GameUtils.Instance.gameStatesHolder.GetHighScore());
                    pgInstance.ShowAchievementsUI();
                }
            });
        }
        InputManager.Instance.SetOffUiClicked();
    }

    public void ReportUserScore( int score)
    {
        if (pgInstance.localUser.authenticated)
        {
            // Only a success is logged; a failure is silent.
            Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", success => {

                if (success)
                {
                    Debug.Log("Score updated");
                }
            });
        }
    }

    /// <summary>
    /// Only score is used. Example: a score of 50 reports the third achievement id, and 51 reports
    /// nothing.
    /// </summary>
    void CheckScoreAchievements( bool isPerfect, int score, string baskedSide)
    {
        if (pgInstance.localUser.authenticated)
        {
            switch (score)
            {
                case DUNKS_20:
                    ReportAchievement("ACHIEVEMENT_20_DUNKS_ID_PLACEHOLDER");
                    break;
                case DUNKS_35:
                    ReportAchievement("ACHIEVEMENT_35_DUNKS_ID_PLACEHOLDER");
                    break;
                case DUNKS_50:
                    ReportAchievement("ACHIEVEMENT_50_DUNKS_ID_PLACEHOLDER");
                    break;
                case DUNKS_100:
                    ReportAchievement("ACHIEVEMENT_100_DUNKS_ID_PLACEHOLDER");
                    break;
                default:
                    break;
            }
        }
    }

    void ReportAchievement( string id)
    {
        // A progress of 100 marks the achievement as fully complete; the callback ignores the
        // result.
        Social.ReportProgress(id, 100.0f, success => {
        });
    }

    /// <summary>
    /// The caller supplies the achievement id, and nothing is sent while signed out.
    /// </summary>
    public void TrailUnlocked( string id)
    {
        if (pgInstance.localUser.authenticated)
        {
            ReportAchievement(id);  
        }
    }

    public void BallUnlocked (string id)
    {
        if (pgInstance.localUser.authenticated)
        {
            ReportAchievement(id);
        }
    }


    #endregion
}
