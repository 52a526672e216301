/*
 * Routes show requests to four ad objects held by one lazily created instance, and keeps the
 * game's callbacks for each ad type. When the UI manager raises AD_CLOSE, CloseAd reads the ad
 * type from the JSON payload, runs the stored callback for that type and starts loading the next
 * ad. A Show call must therefore come before its close event. Its callbacks stay in place until
 * the next Show call of that type replaces them.
 */
using System;
using AppFrameWork;
using UnityEngine;

public class AdController
{ 
    public FlowAd flowAd;
    public FullScreenAd fullScreenAd;
    public RewardAd rewardAd;
    public InterAd interAd;

    /// <summary>
    /// Set only by the Show methods; calling one without callbacks stores null, so the next close
    /// of that type runs nothing.
    /// </summary>
    System.Action<JSONObject> interCallBack, rewardSuccessCallBack;

    System.Action<string> rewardFailCallBack;

    System.Action<JSONObject> fullScreenCallBack;

    static AdController instance;

    /// <summary>
    /// Private so the single instance comes from GetInstance; the AD_CLOSE subscription is made
    /// once here, so one instance means one handler per close event.
    /// </summary>
    private AdController()
    {
        flowAd = new FlowAd();
        rewardAd = new RewardAd();
        interAd = new InterAd();
        fullScreenAd = new FullScreenAd();

        App.UIManager.on("AD_CLOSE", CloseAd);
    }



    void CloseAd(object obj)
    {
        JSONObject jsonData = (JSONObject)obj;
        if (jsonData.HasField("adType"))
        {
            
            // Quotes are removed from the field text before comparing; the next interstitial loads
            // even when no callback was set.
            if (jsonData["adType"].ToString().Replace("\"","") == "instl")
            {
                Debug.Log(interCallBack+"  "+fullScreenCallBack);
                
                if (interCallBack != null)
                {
                    Debug.Log("Inter");
                    interCallBack(jsonData);
                }
                interAd.LoadInterAd();
            }
            if (jsonData["adType"].ToString().Replace("\"","") == "fullvideo")
            {
                if (fullScreenCallBack != null)
                {
                    fullScreenCallBack(jsonData);
                }
                fullScreenAd.LoadFullScreenAd();
            }
            if (jsonData["adType"].ToString().Replace("\"","") == "reward")
            {
                // A completed reward with a success callback runs that callback; in every other
                // case, even a completed one with no success callback, the fail callback gets
                // null.
                if (jsonData.HasField("is_complete") && (bool)jsonData["is_complete"] && rewardSuccessCallBack != null)
                {
                    rewardSuccessCallBack(jsonData);
                }
                else if (rewardFailCallBack != null)
                {
                    rewardFailCallBack(null);
                }
                if (rewardAd.checkAdStatus() == null)
                {
                    rewardAd.loadRewardAd();
                }
            }
            if (jsonData["adType"].ToString().Replace("\"", "") == "flow")
            {
                if (!flowAd.AdvPlaIsRead())
                {
                    flowAd.LoadFlowAd();
                }
            }
        }
    }


    public static AdController GetInstance()
    {
        if (instance == null)
        {
            instance = new AdController();
        }
        return instance;
    }

    public void ShowInterAd(System.Action<JSONObject> cbSuccess = null)
    {
        interAd.ShowInterAd();
        interCallBack = cbSuccess;
    }

    public void ShowRewardAd(System.Action<JSONObject> cbComplete = null, System.Action<string> cbFail = null)
    {
        rewardAd.showRewardAd();
        rewardSuccessCallBack = cbComplete;
        rewardFailCallBack = cbFail;
    }

    /// <summary>
    /// When the feed ad isn't ready, this only starts a load and shows nothing; a later call can
    /// then show it.
    /// </summary>
    public void ShowFlowAd(int posVirtical = 0)
    {
        if (flowAd.AdvPlaIsRead())
        {
            flowAd.ShowFlowAd(posVirtical);
        }
        else
        {
            flowAd.LoadFlowAd();
        }
    }

    public void CloseFlowAd()
    {
        flowAd.DestroyFlowAd();
    }

    public void ShowFullScreenAd(System.Action<JSONObject> cbSuccess = null)
    {
        fullScreenCallBack = cbSuccess;
        fullScreenAd.ShowFullScreenAd();
    }

    public AdvPlatfrom GetAdvPlatfrom(int enumIndex)
    {
        return (AdvPlatfrom)enumIndex;
    }
}
