// Stand-in for the Unity Ads SDK: no ad network is reached. A placement is ready from Initialize
// until it is shown; showing logs it and reports the ad watched to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static HashSet<string> ready = new HashSet<string>();

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            ready = new HashSet<string> { "video", "rewardedVideo" };
        }

        public static bool IsReady(string placementId)
        {
            return ready.Contains(placementId);
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ready.Remove(placementId);
            Debug.Log("Unity Ads shows " + placementId);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
