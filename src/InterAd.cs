/*
 * Loads and shows an interstitial ad through the AnyThink SDK and broadcasts its close. InterAd
 * derives from AdLoaderBase and reports the instl ad type, the same type InterAdEcpmGroupMgr uses.
 * Loading is skipped while an ad is ready, and the listener is registered once. Showing falls back
 * to loading when nothing is ready, and on close the listener emits two events with one payload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using AnyThinkAds.Api;

/// <summary>
/// 应手插屏广告
/// </summary>
public class InterAd : AdLoaderBase, IPlatfromFeed
{
    /// <summary>
    /// Kept after first creation, so setListener runs only once for this instance.
    /// </summary>
    InterstitalCallback callback;
    public bool AdvPlaIsRead()
    {
        // Ready check for this interstitial placement; both load and show branch on it.
        return ATInterstitialAd.Instance.hasInterstitialAdReady("YOUR_INTERSTITIAL_PLACEMENT_ID");
    }

    public AdvPlatfrom GetAdvPlatfrom()
    {
       return AdvPlatfrom.Topon;
    }

    /// <summary>
    /// Reports the instl type name to AdLoaderBase.
    /// </summary>
    protected override string getAdType()
    {
        return AdType.instl.ToString();
    }

    public void LoadInterAd()
    {
        if (AdvPlaIsRead()) {
            return;
        }

        if (callback == null)
        {
            callback = new InterstitalCallback();
            ATInterstitialAd.Instance.setListener(callback);
        }
        IDictionary<string, object> localMap = new Dictionary<string, object>();
        localMap.Add("UseRewardedVideoAsInterstitial", "0");
        ATInterstitialAd.Instance.loadInterstitialAd("YOUR_INTERSTITIAL_PLACEMENT_ID", localMap);
    }

    public void ShowInterAd()
    {
        if (AdvPlaIsRead())
        {
            Debug.Log("显示插屏");
            ATInterstitialAd.Instance.showInterstitialAd("YOUR_INTERSTITIAL_PLACEMENT_ID");
        }
        else
        {
            Debug.Log("没有插屏，加载插屏");
            // This only requests the ad; showing it needs another ShowInterAd call after the load
            // finishes.
            LoadInterAd();
        }
    }
}

class InterstitalCallback : ATInterstitialAdListener
{
    public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdClick :" + placementId);
    }

    public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdClose :" + placementId);
        JSONObject jsonObject = new JSONObject();
        jsonObject.AddField("adType", AdType.instl.ToString());
        jsonObject.AddField("is_complete", true);
        // INTER_AD_CLOSE is emitted first, then the generic AD_CLOSE, both with adType instl and
        // is_complete true; listeners of either event get the same object.
        AppFrameWork.App.UIManager.emit(EventConst.INTER_AD_CLOSE, jsonObject);
        AppFrameWork.App.UIManager.emit("AD_CLOSE", jsonObject);
    }

    public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdEndPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onInterstitialAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdLoad(string placementId)
    {
        Debug.Log("Developer callback onInterstitialAdLoad :" + placementId);
    }

    public void onInterstitialAdLoadFail(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onInterstitialAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdShow :" + placementId);
        // Logs the mediated network and its price for the shown ad.
        Debug.Log("广告展示成功：当前广告平台：" + callbackInfo.sub_channel + "当前ecpm：" + callbackInfo.adsource_price);
    }

    public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdStartPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToShow(string placementId)
    {
        Debug.Log("Developer callback onInterstitialAdFailedToShow :" + placementId);
    }
}
