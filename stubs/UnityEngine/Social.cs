// Stand-in for Unity's Social API: the active platform (settable) and a local default that signs in and logs each report.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// In this stub no achievement or score is stored: each report only logs and succeeds, whatever
    /// the ID or value, unlike Unity's local platform, which keeps reported achievements and scores
    /// in memory.
    /// </summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class Local : ISocialPlatform
    {
        class User : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string id { get { return "0"; } }
            public string userName { get { return "Player"; } }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: Authenticate");
                callback?.Invoke(true);
            }
        }

        readonly User m_user = new User();
        public ILocalUser localUser { get { return m_user; } }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: ReportProgress " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture));
            callback?.Invoke(true);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: ReportScore " + score + " " + board);
            callback?.Invoke(true);
        }
        public void ShowAchievementsUI() { Debug.Log("Social: ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Debug.Log("Social: ShowLeaderboardUI"); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform s_active;

        // Set by a platform's Activate; the local one when none (Engine.Reset sets it back).
        public static ISocialPlatform Active { get { return s_active ?? (s_active = new Local()); } set { s_active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
