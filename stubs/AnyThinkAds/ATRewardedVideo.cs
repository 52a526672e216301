// Stand-in for the AnyThink ad SDK's ATRewardedVideo (not the SDK's code): a load makes the ad ready
// a frame later; showing takes it and, a second of game time later, plays it through to the reward.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();

        readonly ATStandInSlots slots = new ATStandInSlots();
        ATRewardedVideoListener listener;

        public void setListener(ATRewardedVideoListener listener)
        {
            this.listener = listener;
        }

        public void loadVideoAd(string placementId, IDictionary<string, string> extra)
        {
            slots.Load(placementId, () => { if (listener != null) listener.onRewardedVideoAdLoaded(placementId); });
        }

        public bool hasAdReady(string placementId)
        {
            return slots.IsReady(placementId);
        }

        /// <summary>JSON text: isReady, and adInfo (the ad's details) only while an ad is ready.</summary>
        public string checkAdStatus(string placementId)
        {
            if (!slots.IsReady(placementId)) return "{\"isReady\":false}";
            return "{\"isReady\":true,\"adInfo\":" + ATStandInSlots.AdInfo(placementId) + "}";
        }

        public void showAd(string placementId)
        {
            if (!slots.Take(placementId))
            {
                EngineLoop.Schedule(0f, () => { if (listener != null) listener.onRewardedVideoAdPlayFail(placementId, "-1", "no ad ready"); });
                return;
            }
            ATCallbackInfo info = ATStandInSlots.Info(placementId);
            EngineLoop.Schedule(1f, () =>
            {
                ATRewardedVideoListener l = listener;
                if (l == null) return;
                l.onRewardedVideoAdPlayStart(placementId, info);
                l.onReward(placementId, info);
                l.onRewardedVideoAdPlayEnd(placementId, info);
                l.onRewardedVideoAdPlayClosed(placementId, true, info);
            });
        }
    }
}
