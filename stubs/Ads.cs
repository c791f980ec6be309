// Stand-in for the ad plug-ins: Google Mobile Ads, Unity Ads, Facebook Audience Network and AdinCube.
// No ad service is reached and nothing is earned or fetched: loads succeed, a shown ad opens and closes
// at once, a rewarded video finishes.
using System;

#pragma warning disable CS0067 // the failure events are never raised: loads succeed

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static AdSize SmartBanner { get; } = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            /// <summary>
            /// The device id is dropped, and the request carries no test devices. The Google
            /// builder records each one.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public bool shown { get; private set; }

        /// <summary>
        /// OnAdLoaded is raised inside the LoadAd call itself, with no banner fetched. The Google
        /// SDK raises it later, once a load completes.
        /// </summary>
        public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public void Show() { shown = true; }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }
        public void Destroy() { loaded = false; }

        /// <summary>Opens and closes at once; a shown interstitial is used up.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>The video finishes at once.</summary>
        public static void Show(string placementId, ShowOptions options) { options.resultCallback?.Invoke(ShowResult.Finished); }
    }
}

namespace AudienceNetwork
{
    using UnityEngine;

    public enum AdSize { BANNER_HEIGHT_50 }

    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    public class AdView : IDisposable
    {
        public AdView(string placementId, AdSize size) { }

        public FBAdViewBridgeCallback AdViewDidLoad { get; set; }
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError { get; set; }
        public FBAdViewBridgeCallback AdViewWillLogImpression { get; set; }
        public FBAdViewBridgeCallback AdViewDidClick { get; set; }
        public bool shown { get; private set; }

        public void Register(GameObject gameObject) { }
        public void LoadAd() { AdViewDidLoad?.Invoke(); }
        public bool Show(double position) { return shown = true; }
        public void Dispose() { shown = false; }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string placementId) { }

        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick { get; set; }

        public void Register(GameObject gameObject) { }
        public void LoadAd() { InterstitialAdDidLoad?.Invoke(); }
        public bool Show() { return true; }
    }
}

namespace AdinCube
{
    public static class Banner
    {
        public enum Size { Standard }
        public enum Position { Bottom }

        public static void Show(Size size, Position position) { }
        public static void Hide() { }
    }

    public static class Interstitial
    {
        public static bool IsReady() { return true; }
        public static void Show() { }
    }
}
