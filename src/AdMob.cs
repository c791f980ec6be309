using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Singleton ad controller: loads a bottom banner and one interstitial on Awake, mutes game audio
/// while an ad is open and reports closes and finished Unity rewarded videos to listeners.
/// </summary>
public class AdMob : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private bool isLoadedBanner = false;

    public event Action<string> OnUnityAdFinished;
    public event Action OnCloseIntestitial;
    public static AdMob instance;

    private string bannerAdId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
    private string interstitialAdId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
    private string unityAddId = "UNITY_GAME_ID";

    private void Awake()
    {
        // The last AdMob to wake replaces any earlier one; callers reach it through this static
        // field.
        instance = this;

        isLoadedBanner = false;

        // Both requests start immediately, so their handlers can fire before other objects
        // subscribe to the events.
        RequestBanner();
        RequestInterstitial();
    }

    public void ShowUnityAdd()
    {
        ShowOptions options = new ShowOptions();
        // Only a Finished result raises OnUnityAdFinished; Failed and Skipped are just logged.
        options.resultCallback = HandleAdResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown.");
                break;
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                OnAdCompleted();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
        }
    }

    private void OnAdCompleted()
    {
        // Listeners always receive an empty string; the argument carries no result data.
        if (OnUnityAdFinished != null) OnUnityAdFinished("");
    }

    private void RequestBanner()
    {
        // Initialize a BannerView.
        bannerView = new BannerView(bannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;

        // Load the banner with the request.
        bannerView.LoadAd(new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).Build());
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        isLoadedBanner = true;
        // The banner is shown as soon as it loads, so no caller has to invoke ShowBannerAd.
        ShowBannerAd();
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isLoadedBanner = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        // Audio is touched only when the game's sound switch (Utility.Sound) is on, so a player who muted
        // the game stays muted after the ad.
        if (PlayerPrefs.GetInt(Utility.Sound) == 1)
        {
            AudioListener.volume = 0;
        }
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        if (PlayerPrefs.GetInt(Utility.Sound) == 1)
        {
            AudioListener.volume = 1;
        }
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        // The banner close also raises OnCloseIntestitial, so listeners cannot tell a banner
        // return from an interstitial close.
        HandleAdClosing(sender, args);
        if (OnCloseIntestitial != null) OnCloseIntestitial();
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial callback handlers

    private void RequestInterstitial()
    {
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(interstitialAdId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is clicked.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the user returned from the app after an ad click.
        interstitial.OnAdClosed += HandleInterstitialClosed;

        // Load the interstitial with the request.
        interstitial.LoadAd(new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).Build());
    }


    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        if (PlayerPrefs.GetInt(Utility.Sound) == 1)
        {
            AudioListener.volume = 0;
        }
    }
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        if (PlayerPrefs.GetInt(Utility.Sound) == 1)
        {
            AudioListener.volume = 1;
        }
    }
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        HandleInterstitialClosing(sender, args);
        // A shown interstitial is used up, so the next one is requested here.
        interstitial.Destroy();
        RequestInterstitial();
        if (OnCloseIntestitial != null) OnCloseIntestitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    #endregion

    public void ShowBannerAd()
    {
        if (isLoadedBanner)
        {
            bannerView.Show();
        }
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            // When no interstitial is ready, the close event fires at once so the game continues
            // as if the ad had been shown and closed.
            if (OnCloseIntestitial != null) OnCloseIntestitial();
        }
    }

    public void ShowRewardBasedVideo()
    {
    }
}
