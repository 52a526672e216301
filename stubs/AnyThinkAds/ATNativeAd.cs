// Stand-ins for the AnyThink ad SDK's native (feed) ad types (not the SDK's code): ATNativeAd, the
// view description it renders (ATNativeAdView, ATNativeItemProperty), ATSize and the load extra
// key. A load makes the ad ready a frame later; rendering takes it and reports an impression a
// second of game time later. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATNativeAd
    {
        public static readonly ATNativeAd Instance = new ATNativeAd();

        readonly ATStandInSlots slots = new ATStandInSlots();
        ATNativeAdListener listener;

        public void setListener(ATNativeAdListener listener)
        {
            this.listener = listener;
        }

        public void loadNativeAd(string placementId, IDictionary<string, object> extra)
        {
            slots.Load(placementId, () => { if (listener != null) listener.onAdLoaded(placementId); });
        }

        public bool hasAdReady(string placementId)
        {
            return slots.IsReady(placementId);
        }

        public void renderAdToScene(string placementId, ATNativeAdView view)
        {
            if (!slots.Take(placementId)) return;
            ATCallbackInfo info = ATStandInSlots.Info(placementId);
            EngineLoop.Schedule(1f, () => { if (listener != null) listener.onAdImpressed(placementId, info); });
        }

        /// <summary>Removes the ad's view; the stand-in draws none, so there is nothing to remove.</summary>
        public void cleanAdView(string placementId, ATNativeAdView view)
        {
        }
    }

    public class ATNativeAdView
    {
        readonly ATNativeConfig config;

        public ATNativeAdView(ATNativeConfig config)
        {
            this.config = config;
        }
    }

    /// <summary>Place, size and colours of one part of a native ad's view, in screen pixels.</summary>
    public class ATNativeItemProperty
    {
        readonly int x, y, width, height, textSize;
        readonly string backgroundColor, textColor;
        readonly bool isCustomClick;

        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize, bool isCustomClick = false)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.backgroundColor = backgroundColor;
            this.textColor = textColor;
            this.textSize = textSize;
            this.isCustomClick = isCustomClick;
        }
    }

    public struct ATSize
    {
        public int width;
        public int height;

        public ATSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class ATNativeAdLoadingExtra
    {
        public const string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size";
    }
}
