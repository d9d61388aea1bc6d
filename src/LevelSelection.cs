using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level selection screen. An unlocked level is played through the "Loading" scene, a locked
/// one does nothing, and back returns to the menu with ComeFrom "Sel".
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public static LevelSelection instance;

    void Awake()
    {
        instance = this;
    }

    public void OnLevelSelect(int level)
    {
        if (!GameData.IsLevelUnlock(level))
        {
            return;
        }

        // Themes hold 20 levels each, so levels 1 to 20 are theme 1 and 21 to 40 theme 2.
        GameData.SetLevel(level);
        GameData.SetCurrentTheme((level - 1) / 20 + 1);
        SceneManager.LoadScene("Loading");
    }

    public void OnBack()
    {
        GameData.SetComeFrom("Sel");
        SceneManager.LoadScene("Menu");
    }

    public void OnWatchVideo()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards();
        }
    }

    /// <summary>
    /// Pays the menu's video reward, 500 coins.
    /// </summary>
    public void CallBackVideo()
    {
        GameData.SetCoins(GameData.GetCoins() + 500);
    }
}
