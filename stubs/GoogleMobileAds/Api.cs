// Stand-in for the Google Mobile Ads (AdMob) SDK: no ad network is reached. A loaded ad is ready
// until it is shown; showing logs it, and a rewarded video reports the reward. The banner logs
// when it is shown or hidden.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            UnityEngine.Debug.Log("AdMob banner shown");
        }

        public void Hide()
        {
            UnityEngine.Debug.Log("AdMob banner hidden");
        }
    }

    public class InterstitialAd
    {
        string id;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            id = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            UnityEngine.Debug.Log("AdMob shows interstitial " + id);
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            UnityEngine.Debug.Log("AdMob shows a rewarded video");
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward());
            }
        }
    }
}
