using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobAdsDisplaying : MonoBehaviour
{
    public static string Android_Banner_Id = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public static string Android_Interstitial_Id = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";

    public static string IOS_Banner_Id = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public static string IOS_Interstitial_Id = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

    public static AdmobAdsDisplaying instance;
    public static InterstitialAd interstitial;
    public static BannerView bannerView;

    public static bool loadAds;
    public static bool showAds;

    private void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
    }

    // Use this for initialization
    void Start()
    {
        loadAd();
    }
    public static void showAd()
    {
        Debug.Log("showing ad");
        interstitial.Show();
        
    }
    public static void loadAd()
    {
        Debug.Log("loading ad");
        loadAds = true;
        showAds = false;
        RequestInterstitial();
    }

    public static void RequestBanner()
    {

#if UNITY_ANDROID
        string adUnitId = Android_Banner_Id;
#elif UNITY_IPHONE
        string adUnitId = IOS_Banner_Id;
#else
        string adUnitId = "unexpected_platform";
#endif

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Create an ad request tagged for child-directed treatment.
        AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    public static void RequestInterstitial()
    {

#if UNITY_ANDROID
        string adUnitId = Android_Interstitial_Id;
#elif UNITY_IPHONE
        string adUnitId = IOS_Interstitial_Id;
#else
        string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd, releasing the one it replaces.
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Create an ad request tagged for child-directed treatment.
        AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }
    public static void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
        showAds = true;
    }

    public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
        
        loadAds = false;
        showAds = false;
    }

    public static void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
        showAds = false;
    }

    public static void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
        loadAds = false;
        showAds = false;
    }

    public static void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        loadAds = false;
        showAds = false;
    }

    public static void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
