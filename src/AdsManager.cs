/*
 * Keeps an interstitial ad ready. Awake publishes the instance, and Start builds the client from
 * interstitialAdUnitId, hooks the close event and loads the first ad. Each close loads the next,
 * and ShowInterstitial does nothing while no ad is loaded.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Keeps one interstitial loaded: the first at Start, the next whenever one is closed.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    public string interstitialAdUnitId;
    IInterstitialClient interstitial;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        interstitial = new InterstitialClient();
        interstitial.OnAdClosed += HandleAdClosed;
        interstitial.CreateInterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest());
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.ShowInterstitial();
        }
    }

    void HandleAdClosed(object sender, EventArgs args)
    {
        interstitial.LoadAd(new AdRequest());
    }
}
