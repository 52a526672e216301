// Stand-ins for the AnyThink ad SDK's ATInterstitialAd and ATFullVideoAd (not the SDK's code): a
// load makes the ad ready a frame later; showing takes it and, a second of game time later, reports
// it shown and closed.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATInterstitialAd
    {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();

        readonly ATStandInSlots slots = new ATStandInSlots();
        ATInterstitialAdListener listener;

        public void setListener(ATInterstitialAdListener listener)
        {
            this.listener = listener;
        }

        public void loadInterstitialAd(string placementId, IDictionary<string, object> extra)
        {
            slots.Load(placementId, () => { if (listener != null) listener.onInterstitialAdLoad(placementId); });
        }

        public bool hasInterstitialAdReady(string placementId)
        {
            return slots.IsReady(placementId);
        }

        public void showInterstitialAd(string placementId)
        {
            ShowAndClose(slots, placementId, () => listener);
        }

        /// <summary>Shared with ATFullVideoAd: show, then close, a second later.</summary>
        internal static void ShowAndClose(ATStandInSlots slots, string placementId, System.Func<ATInterstitialAdListener> listener)
        {
            if (!slots.Take(placementId))
            {
                EngineLoop.Schedule(0f, () => { if (listener() != null) listener().onInterstitialAdFailedToShow(placementId); });
                return;
            }
            ATCallbackInfo info = ATStandInSlots.Info(placementId);
            EngineLoop.Schedule(1f, () =>
            {
                ATInterstitialAdListener l = listener();
                if (l == null) return;
                l.onInterstitialAdShow(placementId, info);
                l.onInterstitialAdClose(placementId, info);
            });
        }
    }

    public class ATFullVideoAd
    {
        public static readonly ATFullVideoAd Instance = new ATFullVideoAd();

        readonly ATStandInSlots slots = new ATStandInSlots();
        ATInterstitialAdListener listener;

        public void setListener(ATInterstitialAdListener listener)
        {
            this.listener = listener;
        }

        public void loadFullVideoAd(string placementId, IDictionary<string, object> extra)
        {
            slots.Load(placementId, () => { if (listener != null) listener.onInterstitialAdLoad(placementId); });
        }

        public bool hasInterstitialAdReady(string placementId)
        {
            return slots.IsReady(placementId);
        }

        public void showFullVideoAd(string placementId)
        {
            ATInterstitialAd.ShowAndClose(slots, placementId, () => listener);
        }
    }
}
