// Stand-in for the platform services JAllCalls uses: games services (sign-in, leaderboard, achievements), the share sheet and analytics.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameServices
{
    static bool signedIn;
    static long? best;
    static List<int> achievements = new List<int>();

    static GameServices()
    {
        Engine.OnReset += () =>
        {
            signedIn = false;
            best = null;
            achievements.Clear();
        };
    }

    public static bool IsSignedIn { get { return signedIn; } }

    public static void SignIn(Action<bool> done)
    {
        Engine.Later(() =>
        {
            signedIn = true;
            Debug.Log("[GameServices] signed in");
            done(true);
        });
    }

    public static void SignOut()
    {
        signedIn = false;
        Debug.Log("[GameServices] signed out");
    }

    public static void ShowSignInButton()
    {
        Debug.Log("[GameServices] sign-in button shown");
    }

    public static void HideSignInButton()
    {
        Debug.Log("[GameServices] sign-in button hidden");
    }

    public static void ReportScore(long score)
    {
        best = best.HasValue ? Math.Max(best.Value, score) : score;
        Debug.Log("[GameServices] score reported: " + score);
    }

    public static void UnlockAchievement(int index)
    {
        if (!achievements.Contains(index)) achievements.Add(index);
        Debug.Log("[GameServices] achievement unlocked: " + index);
    }

    public static void ShowLeaderboard()
    {
        Debug.Log("[GameServices] leaderboard shown, best score " + (best.HasValue ? best.Value.ToString() : "none"));
    }

    public static void ShowAchievements()
    {
        Debug.Log("[GameServices] achievements shown, unlocked " + (achievements.Count > 0 ? string.Join(", ", achievements) : "none"));
    }
}

public static class ShareSheet
{
    public static void Share(string text)
    {
        Debug.Log("[Share] shared: " + text);
    }
}

public static class Analytics
{
    public static void LogEvent(string name)
    {
        Debug.Log("[Analytics] event: " + name);
    }
}
