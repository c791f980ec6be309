using UnityEngine;
using AudienceNetwork;

/// <summary>
/// Keeps one ad object alive across scenes. Audience Network ads are shown once loaded, and
/// AdinCube is used when they are not.
/// </summary>
public class FacebookAudienceNetwork : MonoBehaviour
{
    public static FacebookAudienceNetwork instance;
    AdView adView;
    private InterstitialAd interstitialAd;
    string bannerPlacementID = string.Empty;
    string interstitialPlacementID = string.Empty;

    bool isLoadedBanner;
    bool isLoadedInterstitial;
    void Awake()
    {
        // A later copy destroys itself, so only the first instance loads ads and survives scene
        // loads.
        if ( instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
            
        // The placement IDs must be set before LoadBanner and LoadInterstitial read them.
        bannerPlacementID = "YOUR_BANNER_PLACEMENT_ID";
        interstitialPlacementID = "YOUR_INTERSTITIAL_PLACEMENT_ID";
        LoadBanner();
        LoadInterstitial();
    }
    void LoadBanner()
    {
        // This unique placement identifier should NOT be shared or disclosed.
        adView = new AdView(bannerPlacementID, AdSize.BANNER_HEIGHT_50);
        // Register the ad view game object to receive callbacks
        adView.Register(gameObject);
        // Set delegates to get notified on changes or when the user interacts with the ad.
        adView.AdViewDidLoad = delegate()
        {
            Debug.Log ("Ad view loaded.");
            isLoadedBanner = true;
        };
        adView.AdViewDidFailWithError = delegate(string error)
        {
            Debug.Log("Ad view failed to load with error: " + error + "Id :" + bannerPlacementID);
        };
        adView.AdViewWillLogImpression = delegate()
        {
            Debug.Log ("Ad view logged impression.");
        };
        adView.AdViewDidClick = delegate()
        {
            Debug.Log ("Ad view clicked.");
        };
        adView.LoadAd();
    }
    public void ShowBanner()
    {
        Debug.Log("Show banner FAN : " + isLoadedBanner);
        // isLoadedBanner only turns true in the load callback. Until then the AdinCube banner is
        // shown instead.
        if (isLoadedBanner)
            adView.Show(0);
        else
        {
            AdinCube.Banner.Show(AdinCube.Banner.Size.Standard, AdinCube.Banner.Position.Bottom);
        }
    }

    public void HideBanner()
    {
        Debug.Log("Hide banner FAN : " + isLoadedBanner);
        // The AdinCube banner is hidden every time, since either network may be the one on screen.
        AdinCube.Banner.Hide();
        if (isLoadedBanner)
        {
            // A shown banner is disposed and a fresh one requested, so the next ShowBanner falls
            // back until the new load finishes.
            adView.Dispose();
            isLoadedBanner = false;
            LoadBanner();
        }
    }

    public void LoadInterstitial()
    { 
        // This unique placement identifier should NOT be shared or disclosed.
        interstitialAd = new InterstitialAd(interstitialPlacementID);
        // Register the ad view game object to receive callbacks
        interstitialAd.Register(gameObject);
        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate()
        {
            Debug.Log ("Interstitial ad loaded.");
            isLoadedInterstitial = true;
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate(string error)
        {
            Debug.Log ("Interstitial ad failed to load with error: " + error);
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate()
        {
            Debug.Log ("Interstitial ad logged impression.");
        };
        interstitialAd.InterstitialAdDidClick = delegate()
        {
            Debug.Log ("Interstitial ad clicked.");
        };

        // Initiate a request to load an ad.
        interstitialAd.LoadAd();
    }
    public void ShowInterstitial()
    {
        Debug.Log("Show interstitial FAN : " + isLoadedInterstitial);
        if (isLoadedInterstitial)
        {
            interstitialAd.Show();
            // Each interstitial is shown once. The flag is cleared and a new one is requested
            // right away.
            isLoadedInterstitial = false;
            LoadInterstitial();
        }else if(AdinCube.Interstitial.IsReady())
            AdinCube.Interstitial.Show();
    }
}
