// Stand-in for the Heyzap ad SDK: prints the ads the player would see; a rewarded video completes a frame later.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public static void Start(string publisherId, int options)
        {
            Debug.Log("[Heyzap] started, publisher " + publisherId);
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("[Heyzap] mediation test suite shown");
        }

        public static bool OnBackPressed()
        {
            return false;
        }
    }

    public class HZShowOptions
    {
        public string Tag;
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public class HZInterstitialAd
    {
        internal static HashSet<string> fetched = new HashSet<string>();

        static HZInterstitialAd()
        {
            Engine.OnReset += () => fetched.Clear();
        }

        public static void Show()
        {
            Debug.Log("[Heyzap] interstitial shown");
        }

        /// <summary>
        /// The tag becomes available at once here, while the SDK fetches over the network and makes
        /// an ad available only after that finishes.
        /// </summary>
        public static void Fetch(string tag)
        {
            fetched.Add(tag);
            Debug.Log("[Heyzap] ad fetched: " + tag);
        }

        public static bool IsAvailable(string tag)
        {
            return fetched.Contains(tag);
        }
    }

    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        static HZIncentivizedAd()
        {
            Engine.OnReset += () => listener = null;
        }

        public static void SetDisplayListener(AdDisplayListener l)
        {
            listener = l;
        }

        /// <summary>
        /// Always reports a completed view one frame later, never a skip or a failure.
        /// </summary>
        public static void ShowWithOptions(HZIncentivizedShowOptions o)
        {
            string tag = o.Tag;
            HZInterstitialAd.fetched.Remove(tag);
            Debug.Log("[Heyzap] rewarded video shown: " + tag);
            Engine.Later(() =>
            {
                if (listener != null) listener("incentivized_result_complete", tag);
            });
        }
    }

    public class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions o)
        {
            Debug.Log("[Heyzap] banner shown " + (o == null ? "bottom" : o.Position));
        }

        public static void Hide()
        {
            Debug.Log("[Heyzap] banner hidden");
        }
    }
}
