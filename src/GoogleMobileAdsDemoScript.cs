using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static string OutputMessage { set { outputMessage = value; } }
    private static string outputMessage = string.Empty;
    public InterstitialAd interstitial;
    public InterstitialAd interstitial1;
    private float lastTime;
    
    // Use this for initialization
    public void Start()
    {
        lastTime = Time.time;
        RequestInterstitial();
        RequestInterstitial1();
    }

    
    void Awake()
    {
        RequestInterstitial();
        RequestInterstitial1();
        
    }

    void Update()
    {
        if (Time.time-lastTime >= 180)
        {
            int randomValue = UnityEngine.Random.Range(0, 2);
            if (randomValue == 1)
            {
                interstitial.Show();
                RequestInterstitial();
            }

            lastTime = Time.time;
        }
    }

    public void ShowAdsmob()
    {

       if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }else if (interstitial1.IsLoaded())
        {
            interstitial1.Show();
            RequestInterstitial1();
        }
        
        
        

    }

    public void ShowAdsGetMoreCoins()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            PlayerPrefs.SetInt("YourCoins", PlayerPrefs.GetInt("YourCoins") + 100);
            PlayerPrefs.Save();
            RequestInterstitial();
        }else if (interstitial1.IsLoaded())
        {
            interstitial1.Show();
            PlayerPrefs.SetInt("YourCoins", PlayerPrefs.GetInt("YourCoins") + 100);
            PlayerPrefs.Save();
            RequestInterstitial1();
        }
        
    }

    private void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
#elif UNITY_IPHONE
         string adUnitId = "ca-app-pub-3940256099942544/4411468910";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Clean up the previous InterstitialAd before creating a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        this.interstitial.SetInAppPurchaseProcessor(new GoogleMobileAdsDemoHandler());
        
        // Load the interstitial with the request.
        this.interstitial.LoadAd(this.createAdRequest());
    }
    private void RequestInterstitial1()
    {
#if UNITY_ANDROID
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
#elif UNITY_IPHONE
         string adUnitId = "ca-app-pub-3940256099942544/4411468910";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Clean up the previous InterstitialAd before creating a new one.
        if (this.interstitial1 != null)
        {
            this.interstitial1.Destroy();
        }

        // Initialize an InterstitialAd.
        this.interstitial1 = new InterstitialAd(adUnitId);
        
        this.interstitial1.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial1.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial1.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial1.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial1.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        this.interstitial1.SetInAppPurchaseProcessor(new GoogleMobileAdsDemoHandler());
        
        // Load the interstitial with the request.
        this.interstitial1.LoadAd(this.createAdRequest());
    }
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    private void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }


   

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion
}
