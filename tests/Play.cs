using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host's scenes as a player would; each test starts fresh and ends with no error
/// logged by the engine.
/// </summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        Engine.output = null;
        Scenes.Boot(null);
        MenuMadness.adsShowCounts = 0;
    }

    public void Dispose()
    {
        Assert.Empty(Engine.errors);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    protected static void Wait(double seconds)
    {
        Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    protected static int Logged(string text)
    {
        return Engine.log.Count(l => l.Contains(text));
    }

    protected static string Trigger(GameObject o)
    {
        return o.GetComponent<Animator>().lastTrigger;
    }

    protected static int Coins { get { return GameData.GetCoins(); } set { GameData.SetCoins(value); } }

    /// <summary>The menu, come in after today's reward was claimed.</summary>
    protected static MenuMadness Menu()
    {
        Run("wait 1", "call DailyReward OnClaim", "wait 3.5");
        return MenuMadness.instance;
    }

    /// <summary>The saved level started, as the loading screen does, 2 s in.</summary>
    protected static GameManager Level(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        SceneManager.LoadScene("InGame");
        Wait(2);
        return GameManager.instance;
    }

    /// <summary>Level 1 with its four arrows shot, none hitting.</summary>
    protected static GameManager OutOfArrows()
    {
        var gm = Level(1);
        for (var i = 0; i < 4; i++) Shoot();
        Wait(0.1);
        return gm;
    }

    /// <summary>A full draw, then release.</summary>
    protected static void Shoot()
    {
        Run("mouse down", "wait 1.2", "mouse up");
    }
}
