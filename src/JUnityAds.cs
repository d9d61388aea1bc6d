/*
 * Wraps Unity Ads on the "rewardedVideo" placement for paid and plain video ads. GiveRewards first
 * hands the request to JHeyZap, which calls back into GiveRewardsByUnity when Heyzap cannot serve
 * it. A Finished result from that rewarded show runs GiveSomeReward, which reports to whichever of
 * the MenuMadness, LevelSelection and GameManager instances exist. ShowAds plays the same
 * placement with a handler that grants nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class JUnityAds : MonoBehaviour
{
    public static JUnityAds instance;

    bool isInitialized;

    bool isRewarded;

    private string zoneId = "rewardedVideo";

    string gameId = "YOUR_UNITY_ADS_GAME_ID";

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        // On unsupported platforms isInitialized stays false, so each GiveRewardsByUnity call
        // retries Initialize and shows nothing.
        if (Advertisement.isSupported)
        {
            isInitialized = true;

            Advertisement.Initialize(gameId);
        }
    }

    public bool isReadyAds()
    {
        return Advertisement.IsReady();
    }

    public void GiveRewards()
    {
        isRewarded = true;

        JHeyZap.instance.GiveRewards();
    }

    public void GiveRewardsByUnity()
    {
        // The first call while uninitialized only starts Unity Ads, and the caller must ask again
        // to see an ad.
        if (!isInitialized)
        {
            Initialize();

            return;
        }

        isRewarded = true;

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResults;

        Advertisement.Show(zoneId, options);

        if (!Advertisement.IsReady())
        {
        }
    }

    public void ShowAds()
    {
        isRewarded = false;

        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultsJustAds;

            Advertisement.Show(zoneId, options);
        }
        else
        {
            StartCoroutine(ShowAd("levelpas", 0, 0.45f));
        }
    }

    IEnumerator ShowAd(string at, float xval, float yval)
    {
        yield return new WaitForSeconds(Random.Range(xval, yval));
    }

    void HandleShowResultsJustAds(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    /// <summary>
    /// Only a Finished video pays out; Skipped and Failed results give no reward.
    /// </summary>
    void HandleShowResults(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GiveSomeReward();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    /// <summary>
    /// Each check skips a screen whose instance is not set, so this can notify none, one or several
    /// screens.
    /// </summary>
    public void GiveSomeReward()
    {
        if (MenuMadness.instance)
        {
            MenuMadness.instance.CallBackVideo();
        }

        if (LevelSelection.instance)
        {
            LevelSelection.instance.CallBackVideo();
        }

        if (GameManager.instance)
        {
            GameManager.instance.CallBackVideo();
        }
    }
}
