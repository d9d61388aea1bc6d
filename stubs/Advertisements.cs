// Stand-in for the Unity Ads service: once initialized, every video plays to the end; the result comes a frame later.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        static Advertisement()
        {
            Engine.OnReset += () => initialized = false;
        }

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId)
        {
            initialized = true;
            Debug.Log("[UnityAds] initialized, game " + gameId);
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("[UnityAds] video played: " + zoneId);
            Engine.Later(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
