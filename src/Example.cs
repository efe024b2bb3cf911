/*
 * Loads and shows ads through the imported ad SDK. Reward and full-screen videos use SDK objects,
 * while native banners and interstitials are Android Java objects shown by a Java NativeAdManager.
 * Loading is asynchronous: each Load call sends a request, and a nested listener later stores the
 * result in a private field of this component. Each Show method needs that field filled and
 * otherwise reports "load first" through the information Text. For reward, full-screen and
 * interstitial ads it clears the field and requests the next ad right after showing. Every
 * listener callback also writes a status line to the information Text.
 */
using ByteDance.Union;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public sealed class Example : MonoBehaviour
{
    /// <summary>
    /// Status line that loads, shows and listener callbacks overwrite; all those paths write to it,
    /// so it has to be assigned in the Inspector.
    /// </summary>
    [SerializeField] private Text information;

    private AdNative adNative;
    private RewardVideoAd rewardAd;
    private FullScreenVideoAd fullScreenVideoAd;
    private NativeAd bannerAd;
    private NativeAd intersititialAd;

    /// <summary>
    /// 横幅
    /// </summary>
    private AndroidJavaObject mBannerAd;

    /// <summary>
    /// 插屏广告
    /// </summary>
    private AndroidJavaObject mIntersititialAd;

    private AndroidJavaObject activity;

    private AndroidJavaObject mNativeAdManager;

    /// <summary>
    /// Creates the SDK's AdNative on first use and reuses it for every later load.
    /// </summary>
    private AdNative AdNative
    {
        get
        {
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
            }

            return adNative;
        }
    }
    /// <summary>
    /// Requests a reward video and an interstitial at startup so both can be ready before the first
    /// Show call; clearing the fields first lets the load guards pass.
    /// </summary>
    public void Start()
    {
        rewardAd = null;
        LoadRewardAd();
        mIntersititialAd = null;
        LoadNativeIntersititialAd();
    }

    /// <summary>
    ///     加载横幅广告
    /// </summary>
    public void LoadNativeNannerAd()
    {
        // The guard only checks this field, and ShowNativeNannerAd keeps it filled, so a loaded
        // banner can be shown repeatedly but is not reloaded until DisposeAds clears it.
        if (mBannerAd != null)
        {
            Debug.LogError("广告已经加载");
            information.text = "广告已经加载";
            return;
        }

        var slot = new AdSlot.Builder()
            .SetCodeId("YOUR_BANNER_CODE_ID") //广告类型ID
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(600, 257)
            .SetNativeAdType(AdSlotType.Banner)
            .SetAdCount(1)
            .Build();
        // The result arrives later in NativeAdListener, which stores it in mBannerAd because of
        // the Banner type passed here.
        AdNative.LoadNativeAd(slot, new NativeAdListener(this, AdSlotType.Banner));
    }
    
    /// <summary>
    ///     加载插屏广告
    /// </summary>
    public void LoadNativeIntersititialAd()
    {
        if (mIntersititialAd != null)
        {
            Debug.LogError("广告已经加载");
            information.text = "广告已经加载";
            return;
        }

        var slot = new AdSlot.Builder()
            .SetCodeId("YOUR_INTERSTITIAL_CODE_ID") //广告类型ID
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(600, 257)
            .SetNativeAdType(AdSlotType.InteractionAd)
            .SetAdCount(1)
            .Build();
        // The InteractionAd type makes NativeAdListener store the result in mIntersititialAd.
        AdNative.LoadNativeAd(slot, new NativeAdListener(this, AdSlotType.InteractionAd));
    }

    #region Methods
    public void LoadRewardAd()
    {
        if (rewardAd != null)
        {
            Debug.LogError("广告已经加载");
            information.text = "广告已经加载";
            return;
        }

        var slot = new AdSlot.Builder()
            .SetCodeId("YOUR_REWARD_VIDEO_CODE_ID")
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(1080, 1920)
            .SetRewardName("金币") /* 奖励的名称*/
            .SetRewardAmount(3) /* 奖励的数量*/
            .SetUserID("user123") /*用户id,必传参数*/
            .SetMediaExtra("media_extra") /*附加参数，可选*/
            .SetOrientation(AdOrientation.Vertical) /*必填参数，期望视频的播放方向*/
            .Build();
        // The loaded ad reaches rewardAd only through RewardVideoAdListener.OnRewardVideoAdLoad; a
        // failed load leaves it null.
        AdNative.LoadRewardVideoAd(slot, new RewardVideoAdListener(this));
    }

    public void ShowRewardAd()
    {
        if (rewardAd == null)
        {
            Debug.LogError("请先加载广告");
            information.text = "请先加载广告";
            return;
        }

        rewardAd.ShowRewardVideoAd();
        // The field is cleared before reloading because LoadRewardAd refuses to run while rewardAd
        // holds an ad; swapping these lines would stop any new ad from loading.
        rewardAd = null;
        LoadRewardAd();
    }

    public void LoadFullScreenVideoAd()
    {
        // Unlike the other loads there is no guard, so a newer load replaces the stored ad when
        // its callback arrives.
        var slot = new AdSlot.Builder()
            .SetCodeId("YOUR_FULLSCREEN_VIDEO_CODE_ID")
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(1080, 1920)
            .SetOrientation(AdOrientation.Horizontal) /*必填参数，期望视频的播放方向*/
            .Build();
        AdNative.LoadFullScreenVideoAd(slot, new FullScreenVideoAdListener(this));
    }

    public void ShowFullScreenVideoAd()
    {
        if (fullScreenVideoAd == null)
        {
            Debug.LogError("请先加载广告");
            information.text = "请先加载广告";
            return;
        }

        // After showing, the field is cleared and a new ad requested, so each loaded full-screen
        // video plays once.
        fullScreenVideoAd.ShowFullScreenVideoAd();
        fullScreenVideoAd = null;
        fullScreenVideoAd = null;
        LoadFullScreenVideoAd();
    }

    /// <summary>
    ///     展示横幅（Unity中暂时只能使用原生模板）
    /// </summary>
    public void ShowNativeNannerAd()
    {
        // A banner that is still loading counts as absent here, since the field is only set in
        // NativeAdListener.
        if (mBannerAd == null)
        {
            Debug.LogError("请先加载广告");
            information.text = "请先加载广告";
            return;
        }

        // GetNativeAdManager also fills activity, which this call passes to the Java side.
        if (mNativeAdManager == null) mNativeAdManager = GetNativeAdManager();

        mNativeAdManager.Call("showNativeBannerAd", activity, mBannerAd);
    }

    /// <summary>
    ///     展示插屏广告
    /// </summary>
    public void ShowNativeIntersititialAd()
    {
        if (mIntersititialAd == null)
        {
            Debug.LogError("请先加载广告");
            information.text = "请先加载广告";
            return;
        }

        if (mNativeAdManager == null) mNativeAdManager = GetNativeAdManager();

        mNativeAdManager.Call("showNativeIntersititialAd", activity, mIntersititialAd);
        // Clearing and reloading right after the call means each loaded interstitial is shown at
        // most once.
        mIntersititialAd = null;
        LoadNativeIntersititialAd();

    }

    /// <summary>
    ///     获取原生广告管理对象
    /// </summary>
    public AndroidJavaObject GetNativeAdManager()
    {
        // The manager and the activity are fetched once and cached; later calls return the cached
        // manager without touching Java classes.
        if (mNativeAdManager != null)
        {
            return mNativeAdManager;
        }

        if (activity == null)
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // currentActivity is the static field holding the running Unity Android activity.
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        var jcAdManager = new AndroidJavaClass("com.bytedance.android.NativeAdManager");
        mNativeAdManager = jcAdManager.CallStatic<AndroidJavaObject>("getNativeAdManager");

        return mNativeAdManager;
    }

    public void DisposeAds()
    {
        // Only drops the references held here; no SDK or Java call is made, and afterwards each
        // Load method passes its guard again.
        if (rewardAd != null)
        {
            rewardAd = null;
        }

        if (fullScreenVideoAd != null)
        {
            fullScreenVideoAd = null;
        }

        if (mBannerAd != null)
        {
            mBannerAd = null;
        }

        if (mIntersititialAd != null)
        {
            mIntersititialAd = null;
        }
    }
    #endregion

    #region Listener
    /// <summary>
    /// Each listener keeps the Example that created it so SDK callbacks can fill its private fields
    /// and status text.
    /// </summary>
    private sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        private Example example;

        public RewardVideoAdListener(Example example)
        {
            this.example = example;
        }

        public void OnError(int code, string message)
        {
            // An error leaves rewardAd null, so ShowRewardAd keeps reporting that an ad must be
            // loaded first.
            Debug.LogError("OnRewardError: " + message);
            example.information.text = "OnRewardError: " + message;
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.Log("OnRewardVideoAdLoad");
            example.information.text = "OnRewardVideoAdLoad";
            // Interaction and download listeners are attached before the ad is stored, so they are
            // in place by the time ShowRewardAd can use it.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(example));
            ad.SetDownloadListener(new AppDownloadListener(example));
            example.rewardAd = ad;
        }

        public void OnRewardVideoCached()
        {
            Debug.Log("OnRewardVideoCached");
            example.information.text = "OnRewardVideoCached";
        }
    }

    private sealed class FullScreenVideoAdListener : IFullScreenVideoAdListener
    {
        private Example example;

        public FullScreenVideoAdListener(Example example)
        {
            this.example = example;
        }

        public void OnError(int code, string message)
        {
            Debug.LogError("OnFullScreenError: " + message);
            example.information.text = "OnFullScreenError: " + message;
        }

        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            Debug.Log("OnFullScreenAdLoad");
            example.information.text = "OnFullScreenAdLoad";
            ad.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(example));
            ad.SetDownloadListener(new AppDownloadListener(example));
            // Storing the ad here is what lets ShowFullScreenVideoAd proceed.
            example.fullScreenVideoAd = ad;
        }

        public void OnFullScreenVideoCached()
        {
            Debug.Log("OnFullScreenVideoCached");
            example.information.text = "OnFullScreenVideoCached";
        }
    }

    /// <summary>
    /// Reports show, click and dismiss events as status text only.
    /// </summary>
    private sealed class NativeAdInteractionListener : IInteractionAdInteractionListener
    {
        private Example example;

        public NativeAdInteractionListener(Example example)
        {
            this.example = example;
        }

        public void OnAdShow()
        {
            Debug.Log("NativeAd show");
            example.information.text = "NativeAd show";
        }

        public void OnAdClicked()
        {
            Debug.Log("NativeAd click");
            example.information.text = "NativeAd click";
        }

        public void OnAdDismiss()
        {
            Debug.Log("NativeAd close");
            example.information.text = "NativeAd close";
        }
    }

    private sealed class NativeAdListener : INativeAdListener
    {
        private Example example;
        /// <summary>
        /// Every type other than Banner sends the loaded item to the interstitial field.
        /// </summary>
        private AdSlotType type;

        public NativeAdListener(Example example, AdSlotType type)
        {
            this.example = example;
            this.type = type;
        }

        public void OnError(int code, string message)
        {
            Debug.LogError("OnNativeAdError: " + message);
            example.information.text = "OnNativeAdError: " + message;
        }

        /// <summary>
        /// The slot of the kind that was loaded takes the first item of the list. An empty list
        /// leaves it unchanged.
        /// </summary>
        public void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad)
        {
            int size = list.Call<int>("size");
            if (size > 0)
            {
                //横幅
                if (type == AdSlotType.Banner) example.mBannerAd = list.Call<AndroidJavaObject>("get", 0);
                //插屏
                else example.mIntersititialAd = list.Call<AndroidJavaObject>("get", 0);
            }
            Debug.Log("OnNativeAdLoad");
            example.information.text = "OnNativeAdLoad";
        }
    }

    /// <summary>
    /// Full-screen events are only reported; none of them changes ad state or the game.
    /// </summary>
    private sealed class FullScreenAdInteractionListener : IFullScreenVideoAdInteractionListener
    {
        private Example example;

        public FullScreenAdInteractionListener(Example example)
        {
            this.example = example;
        }

        public void OnAdShow()
        {
            Debug.Log("fullScreenVideoAd show");
            example.information.text = "fullScreenVideoAd show";
        }

        public void OnAdVideoBarClick()
        {
            Debug.Log("fullScreenVideoAd bar click");
            example.information.text = "fullScreenVideoAd bar click";
        }

        public void OnAdClose()
        {
            Debug.Log("fullScreenVideoAd close");
            example.information.text = "fullScreenVideoAd close";
        }

        public void OnVideoComplete()
        {
            Debug.Log("fullScreenVideoAd complete");
            example.information.text = "fullScreenVideoAd complete";
        }

        public void OnVideoError()
        {
            Debug.Log("fullScreenVideoAd OnVideoError");
            example.information.text = "fullScreenVideoAd OnVideoError";
        }

        public void OnSkippedVideo()
        {
            Debug.Log("fullScreenVideoAd OnSkippedVideo");
            example.information.text = "fullScreenVideoAd skipped";
        }
    }

    private sealed class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        private Example example;

        public RewardAdInteractionListener(Example example)
        {
            this.example = example;
        }

        public void OnAdShow()
        {
            Debug.Log("rewardVideoAd show");
            example.information.text = "rewardVideoAd show";
        }

        public void OnAdVideoBarClick()
        {
            Debug.Log("rewardVideoAd bar click");
            example.information.text = "rewardVideoAd bar click";
        }

        public void OnAdClose()
        {
            Debug.Log("rewardVideoAd close");
            example.information.text = "rewardVideoAd close";
            // OpenHit and OpenAnswer run on close as well as in OnVideoComplete.
            UIManager._instance.OpenHit();
            UIManager._instance.OpenAnswer();
        }

        public void OnVideoComplete()
        {
            UIManager._instance.OpenHit();
            UIManager._instance.OpenAnswer();
            Debug.Log("rewardVideoAd complete");
            example.information.text = "rewardVideoAd complete";
        }

        public void OnVideoError()
        {
            Debug.LogError("rewardVideoAd error");
            example.information.text = "rewardVideoAd error";
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
            Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount +
                       " name:" + rewardName);
            // The verification result is only reported; no reward is granted from here.
            example.information.text = "verify:" + rewardVerify + " amount:" + rewardAmount +
                       " name:" + rewardName;
        }
    }

    private sealed class AppDownloadListener : IAppDownloadListener
    {
        private Example example;

        public AppDownloadListener(Example example)
        {
            this.example = example;
        }

        public void OnIdle()
        {

        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {
            // Download callbacks only update the log and the status text; the byte counts and
            // names are not used.
            Debug.Log("下载中，点击下载区域暂停");
            example.information.text = "下载中，点击下载区域暂停";

        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载暂停，点击下载区域继续");
            example.information.text = "下载暂停，点击下载区域继续";
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.LogError("下载失败，点击下载区域重新下载");
            example.information.text = "下载失败，点击下载区域重新下载";

        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {
            Debug.Log("下载完成，点击下载区域重新下载");
            example.information.text = "下载完成，点击下载区域重新下载";
        }

        public void OnInstalled(string fileName, string appName)
        {
            Debug.Log("安装完成，点击下载区域打开");
            example.information.text = "安装完成，点击下载区域打开";
        }
    }
    #endregion
}
