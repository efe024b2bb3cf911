/*
 * Routes the game's ad requests to two providers. Interstitials go through Example on every third
 * call. Reward videos go through Example or the Ads wrapper, chosen by system language and a
 * counter. The counters are plain public fields on a single instance that persists across scene
 * loads, so they keep counting between scenes. Callers reach it through the static instance once
 * Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdmobInterface : MonoBehaviour
{
    public static AdmobInterface instance;
    public string bannerID;//横幅地址
    public string fullID;
    public string videoID;
    public BannerPosition bannerPosition;
    public Example example;
    public bool IsBannerAvailable = false;
    //事件方法 回调方法 开关 执行 调用
    [HideInInspector]
    public System.Action OnCompletedRewardVideo;
    [HideInInspector]
    public System.Action OnFailedRewardVideo;
    [HideInInspector]
    public System.Action OnCompletedFullScreen;
    [Header("Action")]
    public bool IsRewardVideoAvailable = true; //视频是否可用
    public bool IsVideoAdsAvailable = true;  //插屏视频是否可用
    public bool IsFullScreenAvailable = true;  //插屏视频是否可用
    public int AdOnVideo = 0;   //视频计数器
    public int AdOnFial = 0;   //插屏计数器

    private bool IsRemoveAds = false; //是否移除广告

    private Coroutine maskCoroutine;
    private GameObject loadingMask;

    bool isFinished;
    /// <summary>
    /// The first instance claims the static field and survives scene loads; any later copy destroys
    /// its own GameObject, so its counters and callbacks never take effect.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (instance != this)
                Destroy(transform.gameObject);
        }
    }
    /// 事件注册
    public void RegisterEvent(System.Action OnCompleted, System.Action OnFailed)
    {
        // Assigning replaces any previously registered pair, so only the latest caller's callbacks
        // are kept.
        OnCompletedRewardVideo = null;
        OnFailedRewardVideo = null;
        OnCompletedRewardVideo = OnCompleted;
        OnFailedRewardVideo = OnFailed;
    }
    public void RegisterEventFullScreen(System.Action OnCompleted, System.Action OnFailed)
    {
        OnCompletedFullScreen = OnCompleted;
    }

    public void ShowInterstitialIE()
    {
        // With the counter at 0, calls one and two only raise it to 1 and 2; the third call shows
        // the ad and resets it to 0, so one call in three shows an interstitial.
        if (AdOnFial >= 2)
        {
            example.ShowNativeIntersititialAd();
            AdOnFial = 0;
        }
        else
        {
            AdOnFial += 1;
        }
    }
    public void ShowBanner()
    {
    }
    public void RemoveBanner()
    {

    }
    public void onInterstitialEvent(string eventName, string msg)
    {
        print("onInterstitialEvent");
    }
    public GameObject LoadingMask
    {
        get
        {
            return loadingMask;
        }
    }
    public void ShowRewardVideo()
    {
        // From 0, calls one to five show through Example and raise the counter to 5; call six goes
        // to the Ads wrapper and resets it.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            if (AdOnVideo >= 5)
            {
                Ads.Instance.ShowRewardedAd();
                AdOnVideo = 0;
                return;
            }

            example.ShowRewardAd();
            AdOnVideo += 1;
        }
        else
        {
            // Every other system language always uses the Ads wrapper.
            Ads.Instance.ShowRewardedAd();
        }
        
    }
    /// <summary>
    /// 显示遮罩
    /// </summary>
    IEnumerator ShowMask()
    {
        yield return new WaitForSeconds(4f);
    }

    private void onRewardedVideoEvent(string eventName, string msg)
    {
    }
    public enum BannerPosition
    {
        /// <summary>
        /// ABSOLUTE is 0, then 1 to 9 run through the top, middle and bottom rows, left to right.
        /// </summary>
        ABSOLUTE = 0,
        TOP_LEFT = 1,
        TOP_CENTER = 2,
        TOP_RIGHT = 3,
        MIDDLE_LEFT = 4,
        MIDDLE_CENTER = 5,
        MIDDLE_RIGHT = 6,
        BOTTOM_LEFT = 7,
        BOTTOM_CENTER = 8,
        BOTTOM_RIGHT = 9

    }
}
