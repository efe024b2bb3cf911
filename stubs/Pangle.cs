// Stand-in for the Pangle ad SDK (ByteDance.Union): no ad network here. A load answers its listener
// with an ad at once; a shown video runs its listener on the next frame, as a viewer who watches to the
// end would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// No load here ever reaches OnError, online or offline, while the SDK reports failed ad
    /// requests through it.
    /// </summary>
    public enum AdSlotType { Banner, InteractionAd, Splash, CachedSplash, Feed, RewardVideo, FullScreenVideo, DrawFeed }
    public enum AdOrientation { Vertical, Horizontal }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
    }
    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
        void OnFullScreenVideoCached();
    }
    public interface INativeAdListener
    {
        void OnError(int code, string message);
        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }
    public interface IInteractionAdInteractionListener
    {
        void OnAdShow();
        void OnAdClicked();
        void OnAdDismiss();
    }
    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }
    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnSkippedVideo();
    }
    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }
    public interface IDislikeInteractionListener { }

    public sealed class DislikeInteractionCallback
    {
        public DislikeInteractionCallback(IDislikeInteractionListener listener) { }
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();
    }

    public sealed class AdSlot
    {
        internal string codeId, rewardName;
        internal int rewardAmount;
        internal AdSlotType type;

        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();
            public Builder SetCodeId(string codeId) { slot.codeId = codeId; return this; }
            /// <summary>
            /// These setters drop their argument and only return the builder, so the slot never
            /// holds deep link, image size, ad count, user, extra or orientation; the SDK's builder
            /// keeps them for the ad request.
            /// </summary>
            public Builder SetSupportDeepLink(bool support) => this;
            public Builder SetImageAcceptedSize(int width, int height) => this;
            public Builder SetNativeAdType(AdSlotType type) { slot.type = type; return this; }
            public Builder SetAdCount(int count) => this;
            public Builder SetRewardName(string name) { slot.rewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.rewardAmount = amount; return this; }
            public Builder SetUserID(string id) => this;
            public Builder SetMediaExtra(string extra) => this;
            public Builder SetOrientation(AdOrientation orientation) => this;
            public AdSlot Build() => slot;
        }
    }

    public sealed class AdNative
    {
        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            listener.OnRewardVideoAdLoad(new RewardVideoAd { slot = slot });
            listener.OnRewardVideoCached();
        }
        public void LoadFullScreenVideoAd(AdSlot slot, IFullScreenVideoAdListener listener)
        {
            listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd { slot = slot });
            listener.OnFullScreenVideoCached();
        }
        public void LoadNativeAd(AdSlot slot, INativeAdListener listener)
        {
            var ad = new AndroidJavaObject($"{slot.type}Ad({slot.codeId})");
            listener.OnNativeAdLoad(new AndroidJavaObject(new List<object> { ad }), new NativeAd());
        }
    }

    public sealed class NativeAd { }

    public sealed class RewardVideoAd
    {
        internal AdSlot slot;
        IRewardAdInteractionListener listener;
        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => this.listener = listener;
        /// <summary>
        /// The listener is dropped, so no download callback ever runs here, while the SDK reports
        /// app download progress through it.
        /// </summary>
        public void SetDownloadListener(IAppDownloadListener listener) { }
        public void ShowRewardVideoAd()
        {
            Engine.After(0, () =>
            {
                Console.WriteLine($"[pangle] reward video {slot.codeId}: watched to the end");
                listener.OnAdShow();
                listener.OnVideoComplete();
                listener.OnRewardVerify(true, slot.rewardAmount, slot.rewardName);
                listener.OnAdClose();
            });
        }
    }

    public sealed class FullScreenVideoAd
    {
        internal AdSlot slot;
        IFullScreenVideoAdInteractionListener listener;
        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener) => this.listener = listener;
        public void SetDownloadListener(IAppDownloadListener listener) { }
        public void ShowFullScreenVideoAd()
        {
            Engine.After(0, () =>
            {
                Console.WriteLine($"[pangle] full-screen video {slot.codeId}: watched to the end");
                listener.OnAdShow();
                listener.OnVideoComplete();
                listener.OnAdClose();
            });
        }
    }
}
