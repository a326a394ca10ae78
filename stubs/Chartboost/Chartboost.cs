// Stand-in for the Chartboost SDK: no ad network is reached. A cached location is ready until it
// is shown; showing logs it, and a rewarded video reports its completion.
using System;
using System.Collections.Generic;

// The SDK's events that this stand-in never raises.
#pragma warning disable 67

namespace ChartboostSDK
{
    public enum CBImpressionError { Internal }

    public enum CBClickError { Internal }

    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation GameScreen = new CBLocation("GameScreen");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        static HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        static HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation, CBClickError> didFailToRecordClick;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation> didCacheInPlay;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;
        public static event Action didPauseClickForConfirmation;
        public static event Action<CBLocation> willDisplayVideo;

        public static void CreateWithAppId(string appId, string appSignature)
        {
            interstitials.Clear();
            rewardedVideos.Clear();
        }

        public static void setAutoCacheAds(bool autoCacheAds)
        {
        }

        public static void cacheInterstitial(CBLocation location)
        {
            // The location is ready at once, and didCacheInterstitial is never raised; the real
            // SDK downloads the ad first and reports it through that event.
            interstitials.Add(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            rewardedVideos.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return interstitials.Contains(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return rewardedVideos.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            interstitials.Remove(location);
            UnityEngine.Debug.Log("Chartboost shows interstitial " + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            rewardedVideos.Remove(location);
            UnityEngine.Debug.Log("Chartboost shows rewarded video " + location);
            if (didCompleteRewardedVideo != null)
            {
                // Raised during the call with a reward of 1, whatever is set for the location.
                didCompleteRewardedVideo(location, 1);
            }
        }
    }
}
