namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;

    using GoogleMobileAds.Api;

    #region AdLoader client interface.

    // Defines a mediation ad loader that interfaces with a Google Mobile Ads native
    // ad loader.
    public interface IAdLoaderClient
    {
        // Used to inform that an AdLoader has failed to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Used to inform that a CustomNativeTemplateAd has loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Calls the native SDK's loadAd method.
        void LoadAd(AdRequest request);
    }

    #endregion AdLoader client interface.

    #region Banner client interface.

    // Defines an IBannerClient interface.
    public interface IBannerClient
    {
        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the user is about to return to the application after a click.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a BannerView with the specified AdPosition. 
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a BannerView at the specified position.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Calls the native SDK's loadAd method.
        void LoadAd(AdRequest request);

        // Shows the ad on the screen.
        void ShowBannerView();

        // Hides the ad from the screen.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }

    #endregion Banner client interface.

    #region Custom native ad interfaces.

    // This interface communicates events and actions requested by a 
    // CustomNativeTemplateAd to its native ad counterpart.
    public interface ICustomNativeTemplateClient
    {
        // Returns the ID of the native template that generated this ad, to be used
        // by native platform to instantiate the right template upon loading.
        string GetTemplateId();

        // Returns the byte stream of the asset with the given key. Used to fetch images or
        // video from the native platform. Should return null if the asset with the given key
        // is not an image or does not exist.
        byte[] GetImageByteArray(string key);

        // Returns a List of keys corresponding to assets available for this native ad.
        List<string> GetAvailableAssetNames();

        // Gets a string asset for the given key. Should return null if the asset with the given
        // key is not a string or does not exist.
        string GetText(string key);

        // Must be called after a click on the provided assetName has happened.
        // Requests the native SDK to initiate a click on its native ad counterpart.
        void PerformClick(string assetName);

        // Instructs the native SDK to record an impression for its native ad counterpart.
        void RecordImpression();
    }
    #endregion


    #region Interstitial client interface.

    /// <summary>
    /// Platform-side interstitial client. CreateInterstitialAd takes the ad unit before LoadAd.
    /// IsLoaded reports whether ShowInterstitial has an ad to display, and the events report load,
    /// failure, opening, closing and leaving the application.
    /// </summary>
    public interface IInterstitialClient
    {
        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an ad is shown.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a new interstitial ad view.
        void CreateInterstitialAd(string adUnitId);

        // Calls the native SDK's loadAd method.
        void LoadAd(AdRequest request);

        // Returns whether the InterstitialAd has loaded.
        bool IsLoaded();

        // Displays the native SDK's interstitial ad.
        void ShowInterstitial();

        // Destroys the interstitial.
        void DestroyInterstitial();

    }

    #endregion Intersitial client interface.

    #region Native Express ad client interface.

    // Defines an NativeExpressAd interface.
    public interface INativeExpressAdClient
    {
        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpress ad view with the specified AdPosition. 
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a NativeExpress ad view at the specified position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Calls the native SDK's loadAd method.
        void LoadAd(AdRequest request);

        // Shows the ad on the screen.
        void ShowNativeExpressAdView();

        // Hides the ad from the screen.
        void HideNativeExpressAdView();

        // Destroys the NativeExpress ad view.
        void DestroyNativeExpressAdView();
    }

    #endregion
}
