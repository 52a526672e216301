/*
 * SDKResult receives the AnyThink SDK's initialization callbacks and only logs success or failure.
 * UnionAdConfigs holds the app ID and key plus per-format ad placement IDs as compile-time
 * constants.
 */
using AnyThinkAds.Api;
using UnityEngine;

public class SDKResult : ATSDKInitListener {
    public void initFail(string message)
		{
			Debug.Log("初始化失败！");
		}

		public void initSuccess()
		{
			Debug.Log("初始化成功！");
		}
}

public class UnionAdConfigs {
    public const string td_id = "YOUR_TD_ID";
    public const string appId = "YOUR_APP_ID";
    public const string appKey = "YOUR_APP_KEY";
    public const string interAdId = "YOUR_INTER_AD_ID";
    public const string rewardAdId = "YOUR_REWARD_AD_ID";
    public const string flowAdId = "YOUR_FLOW_AD_ID";
    public const string fullScreenId = "YOUR_FULL_SCREEN_AD_ID";
}
