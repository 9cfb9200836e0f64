/*
 * Keeps one persistent object that bridges Unity to the current Android activity for toasts and
 * ads, and turns ad callbacks into rewards. Awake allows only one instance across scene loads.
 * Start caches the activity and starts analytics, so showInterstitial and showRewardVideo only
 * work after Start has run. Reward results arrive as strings in onAppLovinEventReceived, which
 * reads Modules.typeWatchVideo to pick the reward.
 */
using System;
using UnityEngine;

public class AdController : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads; once it is set, every later AdController destroys itself
    /// in Awake.
    /// </summary>
    private static bool checkExist = false;

    public bool useBanner = false;
    
    public bool blockAds = false;
    
    AndroidJavaClass mAndroidJavaClass;
    AndroidJavaObject mAndroidJavaObject;

    void Awake()
    {
        if (checkExist)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            checkExist = true;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Use this for initialization
    void Start ()
    {
        mAndroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The activity the ad calls below invoke Java methods on; it stays null until Start runs.
        mAndroidJavaObject = mAndroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "YOUR_UMENG_CHANNEL_ID");
    }

    public void ShowMSG(string msg){
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        // Android toasts must be created on the UI thread, so the call is posted through
        // runOnUiThread instead of being made from Unity's thread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()=>{
             Toast.CallStatic<AndroidJavaObject>("makeText", currentActivity, msg, Toast.GetStatic<int>("LENGTH_LONG")).Call("show");
        }));
    }

    public void showBannerAd ()
    {
    }

    public void loadInterstitial ()
    {
    }

    public void HandleOnAdClosed (object sender, EventArgs args)
    {
    }

    public void showInterstitial ()
    {
        mAndroidJavaObject.Call("ShowInterstitial20");
    }

    public void loadRewardVideo ()
    {
    }

    public void HandleRewardBasedVideoClosed (object sender, EventArgs args)
    {
    }
    
    

    public void showRewardVideo ()
    {
        mAndroidJavaObject.Call("ShowRewardVideo");
    }
    
    
    public void onAppLovinEventReceived(string ev)
    {
        // Tokens are matched with Contains. typeWatchVideo 0 revives the hero, 1 grants 200 coins,
        // and any other value grants nothing.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            if (Modules.typeWatchVideo == 0) {
                Modules.gameManager.RebornHero ();
            } else if (Modules.typeWatchVideo == 1) {
                Modules.UpdatePlayerCoin (200, true, true);
            }
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
           
        }
    }

    string appId = "YOUR_ADMOB_APP_ID";
    
    string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";

    string BannerID = "YOUR_ADMOB_BANNER_ID";

    string RewardVideoAdID = "YOUR_ADMOB_REWARDED_ID";
}
