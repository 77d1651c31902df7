// Stand-in for the Google Mobile Ads plugin: the request and event types that the interfaces in
// src/GoogleMobileAds name, and InterstitialClient in place of the platform's interstitial client,
// which logs the ad it would show.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}

namespace GoogleMobileAds
{
    public class InterstitialClient : IInterstitialClient
    {
        string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public void CreateInterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void ShowInterstitial()
        {
            UnityEngine.Debug.Log("Interstitial " + adUnitId);
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void DestroyInterstitial() => loaded = false;
    }
}
