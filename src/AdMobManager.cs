/*
 * Keeps one interstitial ad loaded through the GoogleMobileAds API and shows it on request, with
 * instance pointing at the last manager to wake. After the ad is closed, or when a show finds it
 * unloaded or DataManager.bInterstitial set, the ad is destroyed, a new one is requested and
 * DataManager.BlindSetting(false, false) is called.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
 
public class AdMobManager : MonoBehaviour {
    public static AdMobManager instance;
    public string android_interstitial_id;
    public string ios_interstitial_id;
    InterstitialAd interstitialAd;
    void Awake()
    {
        instance = this;
    }
    public void Start() {
        this.RequestInterstitialAd();
    }
 
    private void RequestInterstitialAd() {

        string adUnitId = string.Empty;
        adUnitId = android_interstitial_id;
        this.interstitialAd = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitialAd.LoadAd(request);
        this.interstitialAd.OnAdClosed += HandleOnInterstitialAdClosed;
    }
    public void HandleOnInterstitialAdClosed(object sender, EventArgs args) {
        
        this.interstitialAd.Destroy();
        this.RequestInterstitialAd();
        DataManager.Instance.BlindSetting(false, false);
    }
 
    public void ShowInterstitialAd() {
        // Players with globalVal.googlePlus set or a positive iapPrice never see interstitials.
        if (globalVal.googlePlus || DataManager.Instance.iapPrice > 0) return; 
        
         if (this.interstitialAd != null ) {
            // Rather than showing, an unloaded or flagged ad is replaced so a later call can show
            // a fresh one.
            if(this.interstitialAd.IsLoaded() == false || DataManager.Instance.bInterstitial) {
                this.interstitialAd.Destroy();
                this.RequestInterstitialAd();
                DataManager.Instance.BlindSetting(false, false);
            }
            else {
                this.interstitialAd.Show();
            }
         }
    }
}
