using UnityEngine;
using System.Collections;

/// <summary>
/// The ads gate. Once ads were bought off, banners and interstitials show nothing; before that they
/// go through Heyzap. Rewarded videos are not gated.
/// </summary>
public class JAdController : MonoBehaviour
{
    public static JAdController instance;

    void Awake()
    {
        instance = this;
    }

    public void NoAdsPurchasedSucc()
    {
        PlayerPrefs.SetString("NoAds", "true");
    }

    bool IsAdsBoughtOff()
    {
        return PlayerPrefs.GetString("NoAds") == "true";
    }

    /// <summary>
    /// An interstitial after Random.Range(min, max) seconds.
    /// </summary>
    public void ShowAdAt(string at, float min, float max)
    {
        if (IsAdsBoughtOff())
            return;

        StartCoroutine(ShowFullAdAfter(Random.Range(min, max)));
    }

    IEnumerator ShowFullAdAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        ShowBigAd();
    }

    public void ShowBigAd()
    {
        if (!IsAdsBoughtOff() && JHeyZap.instance)
        {
            JHeyZap.instance.ShowFullAd();
        }
    }

    public void ShowBanner()
    {
        if (!IsAdsBoughtOff() && JHeyZap.instance)
        {
            JHeyZap.instance.ShowBanner();
        }
    }

    public void ShowCSmallBanner()
    {
        ShowBanner();
    }

    public void ShowExitPage()
    {
        ShowBanner();
    }

    public void ShowExitPage2()
    {
        ShowBanner();
    }

    public void HideBanner()
    {
        if (JHeyZap.instance)
        {
            JHeyZap.instance.HideBanner();
        }
    }

    public void HideAll()
    {
        HideBanner();
    }
}
