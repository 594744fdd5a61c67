// Stand-in for Google Play Games (GooglePlayGames) and Unity's Social API: a local service that
// signs in at once and keeps achievement progress, increments and leaderboard scores in memory
// per id; loaded scores come back on the next frame, and the show-UI calls only log.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public, Social }
    public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public class PlayerScore
    {
        public long value;
    }

    public class LeaderboardScoreData
    {
        public PlayerScore PlayerScore;
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        internal readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        internal readonly Dictionary<string, int> increments = new Dictionary<string, int>();
        internal readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        // The platform keeps what it was given for the whole run.
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { UnityEngine.Social.Active = Instance; return Instance; }

        public int GetSteps(string achievementId) => increments.TryGetValue(achievementId, out int s) ? s : 0;
        public double GetProgress(string achievementId) => achievements.TryGetValue(achievementId, out double p) ? p : 0;

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            // Steps add up without limit here. The real service stops an incremental achievement
            // at its total steps.
            increments[achievementId] = GetSteps(achievementId) + steps;
            callback?.Invoke(true);
        }
        public void ShowLeaderboardUI(string leaderboardId) => UnityEngine.Debug.Log("Leaderboard UI: " + leaderboardId);
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            scores.TryGetValue(leaderboardId, out long score);
            UnityEngine.Engine.Later.Add(() => callback(new LeaderboardScoreData { PlayerScore = new PlayerScore { value = score } }));
        }
    }
}

namespace UnityEngine
{
    using GooglePlayGames;

    public class LocalUser
    {
        public bool authenticated;
        /// <summary>
        /// Sign-in always succeeds at once here. On the real platform sign-in can fail or be
        /// cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
    }

    public static class Social
    {
        internal static PlayGamesPlatform Active = PlayGamesPlatform.Instance;
        public static LocalUser localUser { get; } = new LocalUser();
        public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            Active.achievements[achievementId] = progress;
            callback?.Invoke(true);
        }
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            // Here a later, lower score replaces a higher one. A real leaderboard keeps the
            // player's best score.
            Active.scores[board] = score;
            callback?.Invoke(true);
        }
        public static void ShowAchievementsUI() => Debug.Log("Achievements UI");
        public static void ShowLeaderboardUI() => Debug.Log("Leaderboard UI");
    }
}
