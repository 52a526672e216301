/*
 * Loads and shows rewarded video through the AnyThink SDK and turns a granted reward into an
 * AD_CLOSE event. Each load first stores a fresh transaction id in ADManager and sends it as
 * UserExtraData. Before showing, checkAdStatus reads the SDK's ad status so that the network
 * placement id of the ad about to play is recorded in ADManager. The nested listener reports load
 * success or failure to AdController's rewardAd and builds the reward payload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AnyThinkAds.Api;

/// <summary>
/// Reward.
/// </summary>
public class RewardAd : AdLoaderBase, IPlatfromFeed{

    /// <summary>
    /// Created on the first loadRewardAd and reused.
    /// </summary>
    private ATCallbackListener callbackListener;

    public ATCallbackInfo checkAdStatus() {

        ATCallbackInfo status = null;

        // The status JSON's adInfo holds an object encoded as a quoted string; stripping the
        // quote-brace pairs and the backslashes turns it back into plain JSON for ATCallbackInfo.
        // Null is returned when adInfo is absent.
        JSONObject jsonObject = new JSONObject(ATRewardedVideo.Instance.checkAdStatus("YOUR_REWARD_PLACEMENT_ID"));
        if (jsonObject.HasField("adInfo")) {
            string adInfoJson = jsonObject["adInfo"].ToString().Replace("\"{", "{");
            adInfoJson = adInfoJson.Replace("}\"", "}");
            adInfoJson = adInfoJson.Replace("\\", "");
            JSONObject jsonObject1 = new JSONObject(adInfoJson);
            status = new ATCallbackInfo(adInfoJson);
        }
        return status;
    }


	#region 广告方法
	/// <summary>
	/// Determines whether a rewarded ad is ready.
	/// </summary>
	/// <returns><c>true</c> if an ad is ready; otherwise, <c>false</c>.</returns>
	public bool AdvPlaIsRead()
	{
        return ATRewardedVideo.Instance.hasAdReady("YOUR_REWARD_PLACEMENT_ID");
    }

    public AdvPlatfrom GetAdvPlatfrom()
    {
        return AdvPlatfrom.Topon;
    }

    protected override string getAdType()
    {
        return AdType.reward.ToString();
    }

    public void loadRewardAd() {
        if (callbackListener == null)
        {
            callbackListener = new ATCallbackListener();
            Debug.Log("Developer init video....placementId:YOUR_REWARD_PLACEMENT_ID");
            ATRewardedVideo.Instance.setListener(callbackListener);
        }
        IDictionary<string, string> localMap = new Dictionary<string, string>();
        // A new transaction id for each load, read back from Trans_uuid so the SDK request carries
        // the same value ADManager holds.
        ADManager.GetInstance().SetTransUUID(Constant.GetTransId());
        localMap.Add("UserExtraData", ADManager.GetInstance().Trans_uuid);
        ATRewardedVideo.Instance.loadVideoAd("YOUR_REWARD_PLACEMENT_ID", localMap);
    }
    public void showRewardAd()
    {

        if (AdvPlaIsRead())
        {
            Debug.Log("Developer show video....");

            if (!Constant.IsEncrypte())
            {
                ATCallbackInfo callbackInfo = checkAdStatus();
                if (callbackInfo != null)
                {
                    string statusText = AdController.GetInstance().GetAdvPlatfrom(callbackInfo.network_firm_id) + ":ecpm=" + callbackInfo.adsource_price + ",level=" + callbackInfo.segment_id;
                }
            }
            // ADManager is updated before showAd is called; SetSoltId is skipped when the status
            // has no adInfo.
            ADManager.GetInstance().ChangeUUID();
            ATCallbackInfo adStatus = checkAdStatus();
            if (adStatus != null)
            {
                ADManager.GetInstance().SetSoltId(adStatus.network_placement_id);
            }

            ATRewardedVideo.Instance.showAd("YOUR_REWARD_PLACEMENT_ID");
        }
        else
        {
            // Nothing is ready, so a load is started instead of showing.
            loadRewardAd();
        }
	} 

	#endregion

    private class ATCallbackListener : ATRewardedVideoListener
    {
        public void onRewardedVideoAdLoaded(string placementId)
        {
            Debug.Log("Developer onRewardedVideoAdLoaded------");
            // Load outcome is reported to AdController.GetInstance().rewardAd through
            // setLoadSuccess.
            AdController.GetInstance().rewardAd.setLoadSuccess(true);
        }

        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {
            Debug.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
            AdController.GetInstance().rewardAd.setLoadSuccess(false);
        }

        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardedVideoAdPlayStart------");
        }

        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardedVideoAdPlayEnd------");
        }

        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {
            Debug.Log("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
        }

        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            // Closing only logs isReward; the event for the game is sent from onReward.
            Debug.Log("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward);
        }

        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardVideoAdPlayClicked------");
        }

        /// <summary>
        /// The reward, not the close callback, emits AD_CLOSE; the payload names the platform, the
        /// mediated network mapped from network_firm_id, the price as a float and adType reward.
        /// </summary>
        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {

            Debug.Log("Developer onReward------");
            JSONObject jsonObject = new JSONObject();
            jsonObject.AddField("ad_platform", "topon");
            jsonObject.AddField("sub_ad_platform", AdController.GetInstance().GetAdvPlatfrom(callbackInfo.network_firm_id).ToString());
            // adsource_price is narrowed to float for AddField.
            jsonObject.AddField("ecpm", (float)(callbackInfo.adsource_price));
            jsonObject.AddField("is_complete", true);
            jsonObject.AddField("adType", AdType.reward.ToString());
            Debug.Log(jsonObject);
            AppFrameWork.App.UIManager.emit("AD_CLOSE", jsonObject);
        }

    }
}
