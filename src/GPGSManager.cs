/*
 * Wraps Unity's Social API for the Play Games platform, which Activate in InitializeGPGS puts
 * behind Social, so it is called before the rest. After that there is a silent sign-in, and a menu
 * entry point that signs in only when needed before opening the achievements or leaderboard
 * screen. Achievement and score reports go straight to Social, and only their failures are logged.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Sign-in, achievements and the leaderboard through the Play Games platform.
/// </summary>
public static class GPGSManager
{
    public static void InitializeGPGS()
    {
        PlayGamesPlatform.Activate();
    }

    // Silent login at start-up
    public static void LoginGPGS()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("GPGS login " + (success ? "succeeded" : "failed"));
        });
    }

    // true shows the achievements, false the leaderboard, after logging in if needed
    public static void LoginGPGS(bool showAchievements)
    {
        if (Social.localUser.authenticated)
        {
            ShowUI(showAchievements);
            return;
        }

        // A failed sign-in here opens no screen and, unlike the silent login, logs nothing.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                ShowUI(showAchievements);
            }
        });
    }

    private static void ShowUI(bool showAchievements)
    {
        if (showAchievements)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    public static void InputAcheive(string achievementId)
    {
        // Progress 100.0 is full completion, so one report unlocks a standard achievement.
        Social.ReportProgress(achievementId, 100.0, LogReportFailure);
    }

    public static void InputHighScoreSumDistance(long score, string leaderboardId)
    {
        Social.ReportScore(score, leaderboardId, LogReportFailure);
    }

    private static void LogReportFailure(bool success)
    {
        if (!success)
        {
            Debug.Log("GPGS report failed");
        }
    }
}
