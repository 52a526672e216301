// Stand-in for the AnyThink ad SDK's ATSDKAPI (not the SDK's code), and the shared part of the ad
// stand-ins: which placements hold a loaded ad, and the ad details they report (eCPM from the
// ANYTHINK_ECPM environment variable, default 40). Everything answers in a later engine frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        static bool logDebug;

        /// <summary>Starting the stand-in always succeeds; the listener hears so a frame later.</summary>
        public static void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            EngineLoop.Schedule(0f, () => { if (listener != null) listener.initSuccess(); });
        }

        public static void setLogDebug(bool isDebug)
        {
            logDebug = isDebug;
        }
    }

    /// <summary>The placements of one ad kind that hold a loaded ad.</summary>
    internal sealed class ATStandInSlots
    {
        readonly HashSet<string> ready = new HashSet<string>();

        internal bool IsReady(string placementId) { return ready.Contains(placementId); }

        /// <summary>The ad is ready a frame later, then onLoaded runs.</summary>
        internal void Load(string placementId, Action onLoaded)
        {
            EngineLoop.Schedule(0f, () => { ready.Add(placementId); onLoaded(); });
        }

        /// <summary>Takes the ready ad; false when there is none.</summary>
        internal bool Take(string placementId) { return ready.Remove(placementId); }

        /// <summary>The ad's details as the SDK's JSON text.</summary>
        internal static string AdInfo(string placementId)
        {
            double ecpm;
            string env = Environment.GetEnvironmentVariable("ANYTHINK_ECPM");
            if (string.IsNullOrEmpty(env) || !double.TryParse(env, NumberStyles.Float, CultureInfo.InvariantCulture, out ecpm))
                ecpm = 40;
            return JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "network_firm_id", 0 },
                { "adsource_price", ecpm },
                { "ecpm", ecpm },
                { "segment_id", 0 },
                { "network_placement_id", placementId },
                { "sub_channel", "" },
            });
        }

        internal static ATCallbackInfo Info(string placementId)
        {
            return new ATCallbackInfo(AdInfo(placementId));
        }
    }
}
