// Stand-in for Google Play Games (sign-in and the game's server are not rebuilt): signing in always
// succeeds, and the leaderboard and achievements screens print what was reported in this run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in here needs no account or prompt, unlike the real plugin, which can show
                // sign-in UI and fail.
                authenticated = true;
                Debug.Log("Play Games: signed in");
                callback(true);
            }

            public void Authenticate(Action<bool, string> callback)
            {
                Authenticate(success => callback(success, ""));
            }
        }

        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly List<string> achievements = new List<string>();

        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Scores stay in memory for the run, keeping each board's highest, instead of being
            // submitted to Play Games servers.
            scores[board] = Math.Max(score, scores.TryGetValue(board, out var best) ? best : 0);
            callback(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100 && !achievements.Contains(achievementID))
            {
                achievements.Add(achievementID);
            }
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var score in scores)
            {
                Debug.Log("Leaderboard " + score.Key + ": " + score.Value);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements unlocked: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
        }
    }
}
