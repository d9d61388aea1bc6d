using UnityEngine;

/// <summary>
/// The menu's once-a-day popup. While it is up, MenuMadness waits; claiming adds the day's coins
/// and lets the menu come in. Where today's reward was already claimed it leaves at once.
/// </summary>
public class DailyReward : MonoBehaviour
{
    public static DailyReward instance;

    public const int DAILY_COINS = 100;

    [HideInInspector]
    public bool isGain;

    void Awake()
    {
        if (PlayerPrefs.GetString("DailyRewardDay") == Today())
        {
            gameObject.SetActive(false);
            return;
        }
        instance = this;
    }

    static string Today()
    {
        return System.DateTime.Now.ToString("yyyyMMdd");
    }

    public void OnClaim()
    {
        GameData.SetCoins(GameData.GetCoins() + DAILY_COINS);
        PlayerPrefs.SetString("DailyRewardDay", Today());
        isGain = true;
        instance = null;
        gameObject.SetActive(false);

        if (MenuMadness.instance)
        {
            MenuMadness.instance.OnClaimReward();
        }
    }
}
