// Stand-in for the Google Play Games sign-in service, which is not rebuilt here:
// GooglePlayGames.PlayGamesPlatform and the UnityEngine.Social calls that forward to it. Sign-in
// succeeds once Play Games is activated; scores and achievement progress are kept in memory and
// printed.
using System;
using System.Collections.Generic;
using GooglePlayGames;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        internal static PlayGamesPlatform Instance;
        internal readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        internal readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static void Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            PlayGamesPlatform.Instance.scores[board] = score;
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            PlayGamesPlatform.Instance.achievements[achievementID] = progress;
            Console.WriteLine("[achievement] " + achievementID + " " + progress);
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> score in PlayGamesPlatform.Instance.scores) Console.WriteLine("[leaderboard] " + score.Key + " " + score.Value);
        }
    }

    public class LocalUser
    {
        /// <summary>Answers true once Play Games is activated, false before.</summary>
        public void Authenticate(Action<bool> callback)
        {
            bool success = PlayGamesPlatform.Instance != null;
            if (success) Console.WriteLine("[play games] signed in");
            callback(success);
        }
    }
}
