/*
 * Loads and shows a full-screen video ad through the AnyThink SDK's ATFullVideoAd and reports its
 * close to the UI. ShowFullScreenAd shows a ready ad or, if none is ready, starts a load.
 * LoadFullScreenAd does nothing while an ad is ready and registers FullVideoCallBack once. Only
 * the close callback emits an event; the rest log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;

public  class FullScreenAd : IPlatfromFeed
{

    /// <summary>
    /// Created on the first load that runs and reused afterwards.
    /// </summary>
    FullVideoCallBack callback;
    public bool AdvPlaIsRead()
    {
        // Readiness is checked with hasInterstitialAdReady on the full-video API for this
        // placement.
        return ATFullVideoAd.Instance.hasInterstitialAdReady("YOUR_FULLSCREEN_PLACEMENT_ID");
    }

    public AdvPlatfrom GetAdvPlatfrom()
    {
        return AdvPlatfrom.Topon;
    }

    public void LoadFullScreenAd()
    {
        if (AdvPlaIsRead())
        {
            return;
        }

        if (callback == null)
        {
            callback = new FullVideoCallBack();
            ATFullVideoAd.Instance.setListener(callback);
        }
        IDictionary<string, object> localMap = new Dictionary<string, object>();
        // Set to 0 in the load options, as in InterAd.
        localMap.Add("UseRewardedVideoAsInterstitial", "0");
        ATFullVideoAd.Instance.loadFullVideoAd("YOUR_FULLSCREEN_PLACEMENT_ID", localMap);
    }

    public void ShowFullScreenAd()
    {
        if (AdvPlaIsRead())
        {
            Debug.Log("显示插屏,预加载插屏");
            ATFullVideoAd.Instance.showFullVideoAd("YOUR_FULLSCREEN_PLACEMENT_ID");
        }
        else
        {
            // No ad is ready, so the load runs now and a later call is needed to show it.
            Debug.Log("没有插屏，加载插屏");
            LoadFullScreenAd();
        }
    }
}

class FullVideoCallBack : ATInterstitialAdListener
{
    public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdClick :" + placementId);
    }

    public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
    {
        // Emits AD_CLOSE with adType fullvideo and is_complete true; the flag is set the same way
        // on every close.
        Debug.Log("Developer callback onFullVideoAdClose :" + placementId);
        JSONObject jsonObject = new JSONObject();
        jsonObject.AddField("adType", AdType.fullvideo.ToString());
        jsonObject.AddField("is_complete", true);
        AppFrameWork.App.UIManager.emit("AD_CLOSE", jsonObject);
    }

    public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdEndPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onFullVideoAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdLoad(string placementId)
    {
        Debug.Log("Developer callback onFullVideoAdLoad :" + placementId);
    }

    public void onInterstitialAdLoadFail(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onFullVideoAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdShow :" + placementId);
        // Logs the mediated network channel and its price from the callback info.
        Debug.Log("广告展示成功：当前广告平台：" + callbackInfo.sub_channel + "当前ecpm：" + callbackInfo.adsource_price);
    }

    public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdStartPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToShow(string placementId)
    {
        Debug.Log("Developer callback onFullVideoAdFailedToShow :" + placementId);
    }
}
