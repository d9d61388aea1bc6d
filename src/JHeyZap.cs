/*
 * Wraps the Heyzap ad SDK for interstitial, banner and incentivized video ads, and every ad method
 * does nothing until Initialize has set isInitialize. A rewarded request goes through GiveRewards,
 * which plays a "post-level" incentivized ad and raises the static isForRewarded flag. The display
 * listener then pays out through JUnityAds.instance.GiveSomeReward when a completed result
 * arrives. When Heyzap is not initialized or has no ad, the request falls back to
 * JUnityAds.GiveRewardsByUnity. CreateBanner has to run before ShowBanner, because ShowBanner only
 * reuses the options CreateBanner built.
 */
using UnityEngine;
using Heyzap;
using System;

public class JHeyZap : MonoBehaviour
{
    public static JHeyZap instance;
    private bool isInitialize;

    private HZBannerShowOptions showOptions;
    private HZShowOptions showOptionsIncentive;

	/// <summary>
	/// Static because the listener is built in a field initializer, which can reach static members
	/// but not instance ones.
	/// </summary>
	public static bool isForRewarded;

    private HZIncentivizedAd.AdDisplayListener listenerIncentive = delegate (string adState, string adTag)
    {
        if (adState.Equals("incentivized_result_complete"))
        {
            if (isForRewarded)
            {
                JUnityAds.instance.GiveSomeReward();
            }

            // Cleared after every completed ad, so a later completion from ShowVideoAd pays
            // nothing.
            isForRewarded = false;
        }

        // An incomplete result leaves isForRewarded unchanged and gives no reward.
        if (adState.Equals("incentivized_result_incomplete"))
        {

        }
    };

    private void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        isInitialize = true;

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);

        // The listener is registered once per Initialize call, right after the SDK starts.
        AddListener();
    }

    private void AddListener()
    {
        HZIncentivizedAd.SetDisplayListener(listenerIncentive);
    }

    public void ShowSuit()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    public void ShowFullAd()
    {
        // Before Initialize, this call and the other guarded ones return silently.
        if (!isInitialize) { return; }

        HZInterstitialAd.Show();
    }

    public void CreateBanner()
    {
        if (!isInitialize) { return; }

        // Only builds the options; the banner appears when ShowBanner passes them to HZBannerAd.
        showOptions = new HZBannerShowOptions();
        showOptions.Position = "top";
    }

    public void HideBanner()
    {
        if (!isInitialize) { return; }

        HZBannerAd.Hide();
    }

    public void ShowBanner()
    {
        if (!isInitialize) { return; }

        HZBannerAd.ShowWithOptions(showOptions);
    }

    public void ShowChartBoost()
    {

    }

    public void FetchAd()
    {
        if (!isInitialize) { return; }

        // Fetches under the same "post-level" tag that GiveRewards and ShowVideoAd check.
        HZInterstitialAd.Fetch("post-level");
    }

    void GiveSomeReward()
    {
        if (!isInitialize)
        {
            JUnityAds.instance.GiveRewardsByUnity();

            return;
        }

        JUnityAds.instance.GiveSomeReward();
    }

    public void GiveRewards()
    {
        if (!isInitialize)
        {
            JUnityAds.instance.GiveRewardsByUnity();

            return;
        }
            
        // Availability for the "post-level" tag decides between the Heyzap ad and the Unity Ads
        // fallback.
        if (HZInterstitialAd.IsAvailable("post-level"))
        {
            HZIncentivizedShowOptions options = new HZIncentivizedShowOptions();
            options.Tag = "post-level";
            HZIncentivizedAd.ShowWithOptions(options);

            // Set after the show call; the listener reads it only when the completion result
            // arrives.
            isForRewarded = true;
        }
        else
        {
            JUnityAds.instance.GiveRewardsByUnity();
        }
    }

    public void ShowVideoAd()
    {
        if (!isInitialize)
        {
            JUnityAds.instance.GiveRewardsByUnity();

            return;
        }

        if (HZInterstitialAd.IsAvailable("post-level"))
        {
            HZIncentivizedShowOptions options = new HZIncentivizedShowOptions();
            options.Tag = "post-level";
            HZIncentivizedAd.ShowWithOptions(options);

            // Marks the ad as unrewarded, so completion only clears the flag; when no ad is
            // available, nothing else happens.
            isForRewarded = false;
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!isInitialize) { return; }

            // The back key is passed to Heyzap so it can handle an open ad first.
            if (HeyzapAds.OnBackPressed()) { return; }
        }
    }
}
