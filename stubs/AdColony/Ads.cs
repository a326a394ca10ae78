// Stand-in for the AdColony SDK: no ad network is reached. Its answers (the configuration, a
// requested ad) arrive on a later frame, as the real SDK's do. Showing an ad logs it, opens and
// closes it, and grants the reward of an ad requested with the rewarded popups.
using System;
using System.Collections.Generic;
using UnityEngine;

// The SDK's events that this stand-in never raises.
#pragma warning disable 67

namespace AdColony
{
    public class AppOptions
    {
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public class Zone
    {
    }

    public class InterstitialAd
    {
        public string ZoneId;
        internal bool rewarded;
    }

    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            List<Zone> zones = new List<Zone>();
            foreach (string id in zoneIds)
            {
                zones.Add(new Zone());
            }
            Engine.Later(() =>
            {
                if (OnConfigurationCompleted != null)
                {
                    OnConfigurationCompleted(zones);
                }
            });
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            InterstitialAd ad = new InterstitialAd { ZoneId = zoneId, rewarded = adOptions != null && (adOptions.ShowPrePopup || adOptions.ShowPostPopup) };
            Engine.Later(() =>
            {
                if (OnRequestInterstitial != null)
                {
                    OnRequestInterstitial(ad);
                }
            });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Debug.Log("AdColony shows zone " + ad.ZoneId);
            if (OnOpened != null)
            {
                OnOpened(ad);
            }
            if (OnClosed != null)
            {
                OnClosed(ad);
            }
            if (ad.rewarded && OnRewardGranted != null)
            {
                OnRewardGranted(ad.ZoneId, true, "reward", 1);
            }
        }
    }
}
