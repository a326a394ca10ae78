/*
 * Runs ads from five networks (Unity Ads, Chartboost, Leadbolt, AdMob, AdColony) plus optional
 * Flurry analytics from one persistent object. Start picks the ID set, then initialises every
 * network and, when flurryID is set, starts a Flurry session. The public show calls walk a fixed
 * priority list of networks, show the first one that reports an ad ready, and then ask that
 * network to load the next ad. Completed rewarded views from every network end in
 * userCompletedRewardedVideo. A PlayerPrefs key inAppPurchased equal to 1 suppresses interstitials
 * and the banner, but not rewarded videos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

using ChartboostSDK;


using AppTrackerUnitySDK;

using KHD;

using AdColony;

public class AdsInappManager : MonoBehaviour
{

    /**
         * SETUP INSTRUCTIONS:
         * COMES WITH LEADBOLT, UNITYADS, CHARTBOOST, ADMOB
         */

    private static AdsInappManager instance = null;

	 private string unityAdsID;
    //Leadbolt
    private string leadboltAPIKey;
    /// <summary>
    /// Set by the two Leadbolt show methods so onMediaFinished can tell whether a finished view
    /// earns a reward, since Leadbolt's finish event carries only a completion flag.
    /// </summary>
    private bool itWasRewardedVideo;
    //Chartboost
    private string chartboostAppID;
    private string chartboostAppSignature;
    //Admob
    private string admobBannerId;
    private string admobStaticInterstitialId;
    private string admobVideoInterstitialId;
    private string admobRewardedVideoId;
    private BannerView admobBannerView;
    private GoogleMobileAds.Api.InterstitialAd admobVideoInterstitial;
    private GoogleMobileAds.Api.InterstitialAd admobStaticInterstitial;
    private RewardBasedVideoAd admobRewardedVideo;
    //AdColony
    private string adcolonyAppid;
    private string adcolonyInterstitialZoneId;
    private string adcolonyRewardedVideoId;
    /// <summary>
    /// These two flags are not queried from the SDK; they are set and cleared only by the AdColony
    /// event handlers registered in initializeAdColony.
    /// </summary>
    private bool isAdcolonyInterstitialAvailable;
    private bool isAdcolonyRewardedVideoAvailable;
    /// <summary>
    /// Ad holds the loaded ad for the interstitial zone and rAd the one for the rewarded zone; each
    /// is replaced on every successful request and nulled when it expires.
    /// </summary>
    private AdColony.InterstitialAd Ad;
    private AdColony.InterstitialAd rAd;
    /// <summary>
    /// Becomes true only after configuration reports at least one zone, and the two AdColony cache
    /// methods request nothing until then.
    /// </summary>
    private bool isAdColonyConfigured = false;
    //FlurryAnalytics
    public string flurryID = System.String.Empty;
    /// <summary>
    /// showMoreApps and ShowPrivacyPolicy test these flags in the order listed, so the first true
    /// flag wins; with none set, neither opens a page.
    /// </summary>
    [Header("Android Settings")]
    public bool BraviTix = false;
    public bool TallaNoStudios = false;
    public bool TheEvteZo = false;
    public bool NorvaVan = false;
    public bool TelnoRio = false;

    /// <summary>
    /// Keeps the first manager and carries it across scene loads; a later copy, such as one in a
    /// reloaded scene, destroys its own GameObject so only one manager stays alive.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad (gameObject);
        } else {
            Destroy (gameObject);
        }
    }

    void OnDestroy() {
        // The check stops a destroyed duplicate from clearing the reference to the manager that
        // was kept.
        if (this == instance) {
            instance = null;
        }
    }

    /// <summary>
    /// Only didCompleteRewardedVideo does any work; the other handlers are empty bodies. OnDisable
    /// removes exactly the same list, so both lists must change together or a handler stays
    /// attached to Chartboost's static events.
    /// </summary>
    void OnEnable()
    {
        //EVENTS FOR CHARTBOOST
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didInitialize += didInitialize;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.didFailToRecordClick += didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        Chartboost.didCacheInPlay += didCacheInPlay;
        Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
        Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
        Chartboost.willDisplayVideo += willDisplayVideo;
    }

    void OnDisable()
    {
        //EVENTS FOR CHARTBOOST
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didInitialize -= didInitialize;
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didClickInterstitial -= didClickInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.didFailToRecordClick -= didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        Chartboost.didCacheInPlay -= didCacheInPlay;
        Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
        Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
        Chartboost.willDisplayVideo -= willDisplayVideo;
    }

    // Use this for initialization
    void Start()
    {
        
		 //UnityAds
		 unityAdsID = "YOUR_UNITY_ADS_GAME_ID";
        //Leadbolt
        leadboltAPIKey = "YOUR_LEADBOLT_API_KEY";
        //Chartboost
        chartboostAppID = "YOUR_CHARTBOOST_APP_ID";
        chartboostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
        //Admob
        admobBannerId = "YOUR_ADMOB_BANNER_ID";
        admobRewardedVideoId = "YOUR_ADMOB_REWARDED_VIDEO_ID";
        admobStaticInterstitialId = "YOUR_ADMOB_STATIC_INTERSTITIAL_ID";
        admobVideoInterstitialId = "YOUR_ADMOB_VIDEO_INTERSTITIAL_ID";
        //AdColony
        adcolonyAppid = "YOUR_ADCOLONY_APP_ID";
        adcolonyInterstitialZoneId = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
        adcolonyRewardedVideoId = "YOUR_ADCOLONY_REWARDED_ZONE_ID";


		 // TelnoRio replaces every network ID. The other studio flags only change which store and
		 // privacy pages open.
		 if (TelnoRio) {
			 unityAdsID = "YOUR_ALT_UNITY_ADS_GAME_ID";
			 //Leadbolt
			 leadboltAPIKey = "YOUR_ALT_LEADBOLT_API_KEY";
			 //Chartboost
			 chartboostAppID = "YOUR_ALT_CHARTBOOST_APP_ID";
			 chartboostAppSignature = "YOUR_ALT_CHARTBOOST_APP_SIGNATURE";
			 //Admob
			 admobBannerId = "YOUR_ALT_ADMOB_BANNER_ID";
			 admobRewardedVideoId = "YOUR_ALT_ADMOB_REWARDED_VIDEO_ID";
			 admobStaticInterstitialId = "YOUR_ALT_ADMOB_STATIC_INTERSTITIAL_ID";
			 admobVideoInterstitialId = "YOUR_ALT_ADMOB_VIDEO_INTERSTITIAL_ID";
			 //AdColony
			 adcolonyAppid = "YOUR_ALT_ADCOLONY_APP_ID";
			 adcolonyInterstitialZoneId = "YOUR_ALT_ADCOLONY_INTERSTITIAL_ZONE_ID";
			 adcolonyRewardedVideoId = "YOUR_ALT_ADCOLONY_REWARDED_ZONE_ID";
		 }
        // Every ID has to be assigned before these calls, because each initialiser reads its
        // fields at that moment.
        initializeUnityAds();
        initializeChartboost();
        initializeLeadbolt();
        initializeAdmob();
        initializeAdColony();
        if (flurryID != System.String.Empty)
        {
            FlurryAnalytics.Instance.SetDebugLogEnabled(false);
            // The same flurryID value is passed for both ID arguments.
            FlurryAnalytics.Instance.StartSession(flurryID, flurryID, true);
        }
    }

    /// <summary>
    /// Shared sink for every reward path: Unity Ads Finished, Chartboost completion, a completed
    /// Leadbolt rewarded view, AdMob OnAdRewarded and a successful AdColony grant.
    /// </summary>
    void userCompletedRewardedVideo()
    {

    }

    /// <summary>
    /// Tries networks in order: Unity "video" placement, Chartboost GameScreen, AdColony
    /// interstitial zone, AdMob video interstitial, then the static chain. For example, if Unity is
    /// not ready but Chartboost has GameScreen cached, Chartboost is shown and nothing further is
    /// tried.
    /// </summary>
    public void showInterstitialAd()
    {
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }
        if (isUnityVideoAvailable())
        {
            showUnityVideoAd();
        }
        else if (isChartboostVideoAvailable())
        {
            showChartboostVideo();
        }
        else if (isAdColonyVideoAvailable())
        {
            showAdColonyVideoAd();
        }
        else if (isAdmobVideoInterstitialAvailable())
        {
            showAdmobVideoInterstitial();
        }
        else
        {
            // Reached when no video source is ready; the static chain can itself show nothing.
            showStaticInterstitial();
        }
        
    }

    /// <summary>
    /// Chain order is Chartboost Default, then the Leadbolt "inapp" module, then the AdMob static
    /// interstitial; when none is ready the call does nothing.
    /// </summary>
    private void showStaticInterstitial()
    {
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }
        if (isChartboostInterstitialAvailable())
        {
            showChartboostInterstitial();
        }
        else if (isLeadboltVideoAvailable())
        {
            showLeadboltVideo();
        }
        else if (isAdmobStaticInterstitialAvailable())
        {
            showAdmobStaticInterstitial();
        }
    }

    /// <summary>
    /// True when any of the five rewarded sources is ready. The order differs from
    /// showRewardedVideo, but that does not change the result. Callers should check this first,
    /// because showRewardedVideo does nothing when no source is ready.
    /// </summary>
    public bool isRewardedVideoAvailable()
    {
        if (isChartboostRewardedVideoAvailable() || isUnityRewardedVideoAvailable() || isLeadboltRewardedVideoAvailable() || isAdmobRewardedVideoAvailable() || isAdColonyRewardedVideoAvailable())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Priority is Chartboost, Unity, Leadbolt, AdMob, then AdColony. Unlike the interstitial
    /// paths, there is no inAppPurchased check here.
    /// </summary>
    public void showRewardedVideo()
    {
        if (isChartboostRewardedVideoAvailable())
        {
            showChartboostRewardedVideo();
        }
        else if (isUnityRewardedVideoAvailable())
        {
            showUnityRewardedVideo();
        }
        else if (isLeadboltRewardedVideoAvailable())
        {
            showLeadboltRewardedVideo();
        }
        else if (isAdmobRewardedVideoAvailable())
        {
            showAdmobRewardedVideo();
        }
        else if (isAdColonyRewardedVideoAvailable())
        {
            showAdColonyRewardedVideoAd();
        }
    }

    //START Unity Ads Related Methods 
    void initializeUnityAds()
    {

        if (Advertisement.isSupported)
        { // If runtime platform is supported...
            // The second argument is Unity Ads test mode, so real ads are requested.
            Advertisement.Initialize(unityAdsID, false); // ...initialize.
        }
    }

    bool isUnityVideoAvailable()
    {
        // "video" and "rewardedVideo" must match the placement names configured for the game.
        return Advertisement.IsReady("video");
    }

    bool isUnityRewardedVideoAvailable()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    void showUnityVideoAd()
    {
        Advertisement.Show("video");
    }

    void showUnityRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        // Only rewarded shows attach a result callback; the result of a plain "video" show is
        // ignored.
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);

    }

    /// <summary>
    /// Only Finished grants the reward; Skipped and Failed only log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded ");
                userCompletedRewardedVideo();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
    //END Unity Ads Related Methods 





    // START Chartboost Related Methods
    void initializeChartboost()
    {
        Chartboost.CreateWithAppId(chartboostAppID, chartboostAppSignature);
        // Pre-caches a Default interstitial, a Default rewarded video and a GameScreen
        // interstitial. The GameScreen slot serves the video step of showInterstitialAd and the
        // Default slot serves the static chain. Auto-cache is also turned on.
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.GameScreen);
        Chartboost.setAutoCacheAds(true);
        
    }

    bool isChartboostVideoAvailable()
    {
        return Chartboost.hasInterstitial(CBLocation.GameScreen);
    }

    bool isChartboostRewardedVideoAvailable()
    {
        return Chartboost.hasRewardedVideo(CBLocation.Default);
    }

    bool isChartboostInterstitialAvailable()
    {
        return Chartboost.hasInterstitial(CBLocation.Default);
    }

    void showChartboostVideo()
    {
        // The cache request right after the show asks for the next ad at the same location.
        Chartboost.showInterstitial(CBLocation.GameScreen);
        Chartboost.cacheInterstitial(CBLocation.GameScreen);
    }

    void showChartboostRewardedVideo()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    void showChartboostInterstitial()
    {
        Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);
    }


    /// <summary>
    /// The location and reward amount are ignored, so any completion grants the same reward.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        userCompletedRewardedVideo();
    }

    /// <summary>
    /// The empty handlers below exist only so OnEnable and OnDisable have targets to attach and
    /// detach.
    /// </summary>
    void didInitialize(bool status)
    {

    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {

    }

    void didDismissInterstitial(CBLocation location)
    {

    }

    void didCloseInterstitial(CBLocation location)
    {

    }

    void didClickInterstitial(CBLocation location)
    {

    }

    void didCacheInterstitial(CBLocation location)
    {

    }

    void didDisplayInterstitial(CBLocation location)
    {

    }

    void didFailToRecordClick(CBLocation location, CBClickError error)
    {

    }

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {

    }

    void didDismissRewardedVideo(CBLocation location)
    {

    }

    void didCloseRewardedVideo(CBLocation location)
    {

    }

    void didClickRewardedVideo(CBLocation location)
    {

    }

    void didCacheRewardedVideo(CBLocation location)
    {

    }

    void didDisplayRewardedVideo(CBLocation location)
    {

    }

    void didCacheInPlay(CBLocation location)
    {

    }

    void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
    {

    }

    void didPauseClickForConfirmation()
    {

    }

    void willDisplayVideo(CBLocation location)
    {

    }
    // END Chartboost Related Methods


    // START Leadbolt Related Methods
    void initializeLeadbolt()
    {
        // The key chosen in Start is used here, and both the "inapp" and "video" modules are
        // cached so the availability checks can pass.
        AppTrackerAndroid.startSession(leadboltAPIKey, true);
        AppTrackerAndroid.loadModuleToCache("inapp");
        AppTrackerAndroid.loadModuleToCache("video");
        // The subscription is made once in Start, during initialisation.
        AppTrackerAndroid.onMediaFinishedEvent += onMediaFinished;

    }

    bool isLeadboltVideoAvailable()
    {
        return AppTrackerAndroid.isAdReady("inapp");
    }

    bool isLeadboltRewardedVideoAvailable()
    {
        return AppTrackerAndroid.isAdReady("video");
    }

    void showLeadboltVideo()
    {
        // Cleared so that finishing the non-rewarded module grants nothing in onMediaFinished.
        itWasRewardedVideo = false;
        // Showing is done through loadModule, followed by a new cache request for the same module.
        AppTrackerAndroid.loadModule("inapp");
        AppTrackerAndroid.loadModuleToCache("inapp");
    }

    void showLeadboltRewardedVideo()
    {
        itWasRewardedVideo = true;
        AppTrackerAndroid.loadModule("video");
        AppTrackerAndroid.loadModuleToCache("video");
    }
    private void onMediaFinished(bool viewCompleted)
    {
        if (viewCompleted)
        {

            // The flag is reset before granting, so a second finish event for the same view cannot
            // reward twice.
            if (itWasRewardedVideo)
            {
                itWasRewardedVideo = false;
                userCompletedRewardedVideo();
            }
        }
    }
    // END Leadbolt Related Methods


    // START Admob Related Methods
    void initializeAdmob()
    {
        // Loads all four AdMob formats at start-up. The banner is created and shown at once unless
        // inAppPurchased is 1.
        fetchAdmobBannerAd();
        fetchAdmobStaticInterstitial();
        fetchAdmobVideoInterstitial();
        fetchAdmobRewardedVideo();
    }

    private void fetchAdmobBannerAd()
    {
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }
        // A smart-sized banner anchored at the top; Show is called right after LoadAd.
        admobBannerView = new BannerView(admobBannerId, AdSize.SmartBanner, AdPosition.Top);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        admobBannerView.LoadAd(request);
        admobBannerView.Show();
    }

    private void fetchAdmobVideoInterstitial()
    {
        // Each fetch replaces the field with a new InterstitialAd, which is how the show methods
        // get a fresh ad after every display.
        admobVideoInterstitial = new GoogleMobileAds.Api.InterstitialAd(admobVideoInterstitialId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        admobVideoInterstitial.LoadAd(request);
    }

    private void fetchAdmobStaticInterstitial()
    {

        admobStaticInterstitial = new GoogleMobileAds.Api.InterstitialAd(admobStaticInterstitialId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        admobStaticInterstitial.LoadAd(request);

    }

    void fetchAdmobRewardedVideo()
    {
        // RewardBasedVideoAd.Instance is a shared object, and this method runs again after every
        // rewarded show. Removing the handler before adding it keeps exactly one subscription, so
        // one reward fires once even after many fetches.
        admobRewardedVideo = RewardBasedVideoAd.Instance;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video with the request.
        admobRewardedVideo.LoadAd(request, admobRewardedVideoId);

        admobRewardedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        admobRewardedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    /// <summary>
    /// These checks read fields assigned in initializeAdmob, so they need Start to have run first.
    /// </summary>
    bool isAdmobRewardedVideoAvailable()
    {
        return admobRewardedVideo.IsLoaded();
    }

    bool isAdmobVideoInterstitialAvailable()
    {
        return admobVideoInterstitial.IsLoaded();
    }

    bool isAdmobStaticInterstitialAvailable()
    {
        return admobStaticInterstitial.IsLoaded();
    }

    void showAdmobStaticInterstitial()
    {
        // Shows the current ad, then immediately replaces it with a newly loading one for next
        // time.
        admobStaticInterstitial.Show();
        fetchAdmobStaticInterstitial();
    }

    void showAdmobVideoInterstitial()
    {
        admobVideoInterstitial.Show();
        fetchAdmobVideoInterstitial();
    }

    void showAdmobRewardedVideo()
    {
        admobRewardedVideo.Show();
        fetchAdmobRewardedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
       userCompletedRewardedVideo();
    }

    public void hideBannerAd()
    {
        // The banner is never created when inAppPurchased was 1 at start-up, hence the null check.
        if (admobBannerView != null)
        {
            admobBannerView.Hide();
        }
    }

    public void showBannerAd()
    {
        // Re-shows the banner created at start-up; it does nothing when the purchase flag is set.
        if (PlayerPrefs.GetInt("inAppPurchased") == 1)
        {
            return;
        }
		admobBannerView.Show();
    }
    // END Admob Related Methods 


    //START AdColony Related Methods 
    void initializeAdColony()
    {
        //Configure AdColony
        AdColony.Ads.Configure(adcolonyAppid, null, adcolonyInterstitialZoneId, adcolonyRewardedVideoId);

        //Subscribe to AdColony Events
        AdColony.Ads.OnConfigurationCompleted += (List<Zone> zones) =>
        {
            // An empty or null zone list leaves AdColony unconfigured, so no ads are requested for
            // the rest of the session.
            if (zones != null && zones.Count > 0)
            {
                isAdColonyConfigured = true;
                cacheAdColonyInterstitialAd();
                cacheAdColonyRewardedVideoAd();
            }
            else
            {
                isAdColonyConfigured = false;
            }
        };
        AdColony.Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad_) =>
        {
            // Any ad whose zone is not the interstitial zone is stored as the rewarded ad.
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
                Ad = ad_;
                isAdcolonyInterstitialAvailable = true;
            }
            else
            {
                rAd = ad_;
                isAdcolonyRewardedVideoAvailable = true;
            }
        };
        // A failed request clears only the flag of the zone that failed; the stored ad reference
        // is left as it was.
        AdColony.Ads.OnRequestInterstitialFailedWithZone += (string _zoneID) =>
        {
            if (_zoneID == adcolonyInterstitialZoneId)
            {
                isAdcolonyInterstitialAvailable = false;
            }
            else if (_zoneID == adcolonyRewardedVideoId)
            {
                isAdcolonyRewardedVideoAvailable = false;
            }
        };
        // Clearing availability when an ad opens keeps the same ad from being picked again while
        // it is on screen.
        AdColony.Ads.OnOpened += (AdColony.InterstitialAd ad_) =>
        {
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
                isAdcolonyInterstitialAvailable = false;
            }
            else if (ad_.ZoneId == adcolonyRewardedVideoId)
            {
                isAdcolonyRewardedVideoAvailable = false;
            }
        };
        AdColony.Ads.OnClosed += (AdColony.InterstitialAd ad_) =>
        {
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
            
                isAdcolonyInterstitialAvailable = false;
            }
            else if (ad_.ZoneId == adcolonyRewardedVideoId)
            {
            
                isAdcolonyRewardedVideoAvailable = false;
            }
        };
        // An expiring ad is dropped entirely, so a stale ad cannot be passed to ShowAd.
        AdColony.Ads.OnExpiring += (AdColony.InterstitialAd ad_) =>
        {
            if (ad_.ZoneId == adcolonyInterstitialZoneId)
            {
                Ad = null;
                isAdcolonyInterstitialAvailable = false;
            }
            else if (ad_.ZoneId == adcolonyRewardedVideoId)
            {
                rAd = null;
                isAdcolonyRewardedVideoAvailable = false;
            }
        };
        // The zone, reward name and amount are ignored; only success decides the grant.
        AdColony.Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) =>
        {
            if (success)
            {
                    userCompletedRewardedVideo();
            }
        };

    }

    void cacheAdColonyInterstitialAd()
    {
        if (isAdColonyConfigured)
        {
            // Requests the interstitial zone with no options; the loaded ad arrives later through
            // OnRequestInterstitial.
            AdColony.Ads.RequestInterstitialAd(adcolonyInterstitialZoneId, null);
        }
    }

    void cacheAdColonyRewardedVideoAd()
    {
        if (isAdColonyConfigured)
        {
            AdOptions adOptions = new AdOptions();
            // Pre- and post-popups are enabled only for the rewarded zone.
            adOptions.ShowPrePopup = true;
            adOptions.ShowPostPopup = true;
            AdColony.Ads.RequestInterstitialAd(adcolonyRewardedVideoId, adOptions);
        }
    }

    public bool isAdColonyVideoAvailable()
    {
        return isAdcolonyInterstitialAvailable;
    }

    public bool isAdColonyRewardedVideoAvailable()
    {
        return isAdcolonyRewardedVideoAvailable;
    }

    public void showAdColonyVideoAd()
    {
        // Shows the stored ad and requests its replacement straight away; the flag was already
        // cleared by OnOpened.
        AdColony.Ads.ShowAd(Ad);
        cacheAdColonyInterstitialAd();
    }

    public void showAdColonyRewardedVideoAd()
    {
        AdColony.Ads.ShowAd(rAd);
        cacheAdColonyRewardedVideoAd();
    }
    //END AdColony Related Methods


    public void showMoreApps()
    {
        if(BraviTix)
            Application.OpenURL("https://play.google.com/store/apps/dev?id=1000000000000000001");
        else if (TallaNoStudios)
            Application.OpenURL("https://play.google.com/store/apps/dev?id=1000000000000000002");
        else if (TheEvteZo)
            Application.OpenURL("https://play.google.com/store/apps/dev?id=1000000000000000003");
        else if (NorvaVan)
            Application.OpenURL("https://play.google.com/store/apps/dev?id=1000000000000000004");
        else if (TelnoRio)
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void showRateUs()
    {
        // The market: scheme opens this app's store page, built from its bundle identifier.
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
    }

    public void ShowPrivacyPolicy()
    {
        if (BraviTix)
            Application.OpenURL("http://www.studio-one.example/privacy");
        else if (TallaNoStudios)
            Application.OpenURL("http://www.studio-two.example/privacy/");
        else if (TheEvteZo)
            Application.OpenURL("http://www.studio-three.example/privacy/");
        else if (NorvaVan)
            Application.OpenURL("http://www.studio-four.example/2017/06/privacy-policy.html");
        else if (TelnoRio)
            Application.OpenURL("http://www.studio-five.example/privacy_policy/");
    }

    public void logEvent(string e)
    {
        // Does nothing when Flurry was not started because flurryID is empty.
        if (flurryID == System.String.Empty) return;
        FlurryAnalytics.Instance.LogEvent(e);
    }
}
