/*
 * Relays the game's service calls. Ads go through JAdController, rewarded videos to JUnityAds, and
 * purchases to JInApp; games services, sharing, analytics and store pages go to static APIs. Each
 * instance relay first checks that its target exists and does nothing otherwise. Start sets up
 * Heyzap (init, banner, first ad), then Unity Ads, then billing. Purchase and sign-in results
 * reach the menu only while a MenuMadness exists.
 */
using UnityEngine;

/// <summary>
/// The one object the screens call for every outside service: ads, billing, games services, share
/// and analytics. It keeps its object across scene loads.
/// </summary>
public class JAllCalls : MonoBehaviour
{
    public static JAllCalls instance;

    void Awake()
    {
        instance = this;
        // Keeps this whole GameObject across scene loads, and with it the other services Scenes
        // adds to it.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Heyzap is initialised before the banner is created and the first ad is fetched.
        if (JHeyZap.instance)
        {
            JHeyZap.instance.Initialize();
            JHeyZap.instance.CreateBanner();
            JHeyZap.instance.FetchAd();
        }

        if (JUnityAds.instance)
        {
            JUnityAds.instance.Initialize();
        }

        // Billing starts through a static call, whether or not an instance exists.
        JInApp.init();
    }

    #region Ads

    /// <summary>
    /// The label is passed along; JAdController waits a random time between min and max seconds
    /// before showing the interstitial.
    /// </summary>
    public void ShowAdAt(string at, float min, float max)
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowAdAt(at, min, max);
        }
    }

    public void ShowBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowBanner();
        }
    }

    public void HideBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.HideBanner();
        }
    }

    public void ShowBigAd()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowBigAd();
        }
    }

    public void ShowCSmallBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowCSmallBanner();
        }
    }

    public void ShowExitPage()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowExitPage();
        }
    }

    public void ShowExitPage2()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowExitPage2();
        }
    }

    public void HideAll()
    {
        if (JAdController.instance)
        {
            JAdController.instance.HideAll();
        }
    }

    /// <summary>
    /// Rewarded video bypasses JAdController, so it is offered even after ads were bought off.
    /// </summary>
    public void GiveRewards()
    {
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }
    }

    #endregion Ads

    #region In App

    public void PurchaseItem(int no)
    {
        if (JInApp.instance)
        {
            JInApp.instance.PurchaseItem(no);
        }
    }

    public void CallBackItemPurchased(int no)
    {
        // The purchase answer is dropped when no menu is up.
        if (MenuMadness.instance)
        {
            MenuMadness.instance.OnCallBackPurchasedItem(no);
        }
    }

    #endregion In App

    #region Games Services

    public void SignInGoogle()
    {
        GameServices.SignIn(delegate (bool success)
        {
            // A failed sign-in, or one that finishes away from the menu, reports nothing.
            if (success && MenuMadness.instance)
            {
                MenuMadness.instance.CallBackSignInSucc();
            }
        });
    }

    public void SignOutGoogle()
    {
        GameServices.SignOut();
    }

    public bool IsConnectedWithGoogle()
    {
        return GameServices.IsSignedIn;
    }

    public void ShowLeaderboard()
    {
        GameServices.ShowLeaderboard();
    }

    public void ShowAchivements()
    {
        GameServices.ShowAchievements();
    }

    public void UnlockAchivments(int index)
    {
        GameServices.UnlockAchievement(index);
    }

    public void SubmitScore(int total)
    {
        GameServices.ReportScore(total);
    }

    public void ShowGPlus()
    {
        GameServices.ShowSignInButton();
    }

    public void HideGPlus()
    {
        GameServices.HideSignInButton();
    }

    #endregion Games Services

    public void Share()
    {
        ShareSheet.Share("market://details?id=com.example.archery.appleshootermadness");
    }

    public void SendAnalyticsUserAt(string at)
    {
        Analytics.LogEvent(at);
    }

    public void ShowMoreGames()
    {
        Application.OpenURL("market://search?q=pub:com.example");
    }
}
