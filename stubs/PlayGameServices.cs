// Stand-in for the Google Play Games plug-in (sign-in service): the local player signs in at once,
// boards keep each one's best score for the run, and leaderboards and unlocks are printed.
using System;
using System.Collections.Generic;

public enum GPGToastPlacement { Default, TOP_CENTER, BOTTOM_CENTER }

public enum GPGLeaderboardTimeScope { Unknown, Today, ThisWeek, AllTime }

public static class PlayGameServices
{
    /// <summary>A placeholder id, as NativePlugin's YOUR_... ids are.</summary>
    public static string s_leaderBoardID = "YOUR_LEADERBOARD_ID";

    public static bool signedIn;
    public static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    public static readonly List<string> unlockedAchievements = new List<string>();

    public static void setToastSettings(GPGToastPlacement placement) { }
    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) { }
    public static bool isSignedIn() { return signedIn; }

    public static void authenticate()
    {
        signedIn = true;
        Console.WriteLine("[Play Games] signed in as the local player");
    }

    public static void submitScore(string leaderboardId, long score)
    {
        if (!bestScores.TryGetValue(leaderboardId, out long best) || score > best) bestScores[leaderboardId] = score;
        Console.WriteLine("[Play Games] score " + score + " submitted to " + leaderboardId);
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        long best;
        Console.WriteLine("[Play Games] leaderboard " + leaderboardId + " (" + timeScope + "): " + (bestScores.TryGetValue(leaderboardId, out best) ? "local player " + best : "no scores"));
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        if (!unlockedAchievements.Contains(achievementId)) unlockedAchievements.Add(achievementId);
        Console.WriteLine("[Play Games] achievement unlocked: " + achievementId);
    }
}
