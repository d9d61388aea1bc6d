/*
 * Keeps the saved game in PlayerPrefs, one key per value. Per-level and per-bow keys are made by
 * appending the number, so level 12's stars sit under "LevelStar12". Flags are strings and count
 * as set only when they equal "true" or "false" exactly; any other value reads as not rated or
 * still locked.
 */
using UnityEngine;

/// <summary>
/// The saved game, over PlayerPrefs. Level n is unlocked when "isLevelLock" + n is "false", and
/// level 1 is always open. A theme holds 20 levels; the theme is 1 until set.
/// </summary>
public static class GameData
{
    public static int GetLevel()
    {
        return PlayerPrefs.GetInt("Level");
    }

    public static void SetLevel(int level)
    {
        // Level holds the level to play next, which LevelSelection sets before loading.
        PlayerPrefs.SetInt("Level", level);
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins");
    }

    public static void SetCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    public static int GetLevelBestScore(int level)
    {
        return PlayerPrefs.GetInt("LevelBestScore" + level);
    }

    public static void SetLevelBestScore(int level, int score)
    {
        PlayerPrefs.SetInt("LevelBestScore" + level, score);
    }

    public static int GetTotalScore()
    {
        // Total score is a single key, separate from the per-level bests.
        return PlayerPrefs.GetInt("TotalScore");
    }

    public static void SetTotalScore(int score)
    {
        PlayerPrefs.SetInt("TotalScore", score);
    }

    public static int GetCurrentLevelStar(int level)
    {
        return PlayerPrefs.GetInt("LevelStar" + level);
    }

    public static void SetCurrentLevelStar(int level, int star)
    {
        PlayerPrefs.SetInt("LevelStar" + level, star);
    }

    public static bool IsRated()
    {
        return PlayerPrefs.GetString("IsRated") == "true";
    }

    public static bool IsLevelUnlock(int level)
    {
        // Level 1 needs no key. Every other level is open only once UnlockLevel has stored "false"
        // for it.
        return level == 1 || PlayerPrefs.GetString("isLevelLock" + level) == "false";
    }

    public static void UnlockLevel(int level)
    {
        PlayerPrefs.SetString("isLevelLock" + level, "false");
    }

    public static int GetCurrentTheme()
    {
        // 1 is the default when no theme was saved.
        return PlayerPrefs.GetInt("Theme", 1);
    }

    public static void SetCurrentTheme(int theme)
    {
        PlayerPrefs.SetInt("Theme", theme);
    }

    public static string GetComeFrom()
    {
        return PlayerPrefs.GetString("ComeFrom");
    }

    public static void SetComeFrom(string from)
    {
        PlayerPrefs.SetString("ComeFrom", from);
    }

    public static void SetFirstTimeThemeCom(string value)
    {
        PlayerPrefs.SetString("FirstTimeThemeCom", value);
    }

    public static int GetPlayerBow()
    {
        return PlayerPrefs.GetInt("PlayerBow");
    }

    public static void SetPlayerBow(int bow)
    {
        PlayerPrefs.SetInt("PlayerBow", bow);
    }

    public static bool IsBowUnLock(int bow)
    {
        // Unlike levels, no bow is open by default here; bow 0 also needs UnLockBow.
        return PlayerPrefs.GetString("isBowLock" + bow) == "false";
    }

    public static void UnLockBow(int bow)
    {
        PlayerPrefs.SetString("isBowLock" + bow, "false");
    }
}
