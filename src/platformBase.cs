/*
 * Default platform layer that the rest of the game calls for ads, event reporting, login and
 * purchase. onInit starts the AnyThink SDK and preloads every ad kind through AdController. The
 * show methods forward to AdController, and a rewarded view also bumps the daily video counters
 * and raises a task update. Reports are only logged. Login, bind and purchase hooks are empty or
 * return fixed values, so a subclass overriding these virtual methods supplies the real behaviour.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using SimpleJSON;
using AnyThinkAds.Api;
using UnityEngine;
using AppFrameWork;

public class platformBase
{
    protected virtual string adunitid{
        get{
            return "YOUR_AD_UNIT_ID";
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void onInit()
    {
        // The SDK is initialised first, and then each ad kind (reward, flow, interstitial, full
        // screen) is loaded once so it is ready to show.
        ATSDKAPI.initSDK("YOUR_APP_ID", "YOUR_APP_KEY", new SDKResult());
        AdController.GetInstance().rewardAd.loadRewardAd();
        AdController.GetInstance().flowAd.LoadFlowAd();
        AdController.GetInstance().interAd.LoadInterAd();
       AdController.GetInstance().fullScreenAd.LoadFullScreenAd();
    }
    /// <summary>
    /// 显示广告
    /// </summary>
    /// <param name="cb"></param>
    /// <param name="type"></param>
    /// <param name="position"></param>
    public virtual void onShowRewardAd(Action<bool, JSONObject> cb, string type, string position)
    {
        // cb gets false plus the callback data on the first path, which also counts the view
        // toward the daily and withdrawal video totals. It gets true with null data on the second
        // path, so callers must test the flag before using the data.
        AdController.GetInstance().ShowRewardAd((data) =>
        {
            GameData.Instance.EverydayVideoCount += 1;
            GameData.Instance.IngotsWithDrawVideoCount += 1;
            // The "video" argument tells task listeners which counter changed.
            App.UIManager.emit(EventConst.UPDATE_TASK, "video");
            cb(false, data);
            

        }, (error) =>
            {
                cb(true, null);
            });
    }

    public virtual void ShowFlowAd()
    {
       AdController.GetInstance().ShowFlowAd(0);
    }

    public virtual void ShowInterAD()
    {
       AdController.GetInstance().ShowInterAd(null);
    }

    public virtual void ShowFullSceneAD()
    {
        AdController.GetInstance().ShowFullScreenAd(null);
    }

    /// <summary>
    /// 自定义事件上报
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="properties"></param>
    public virtual void onEventReport(string eventName, string properties){
        GameUtility.Log("自定义事件上报: " + eventName + " : " + properties);
    }

    /// <summary>
    /// ad_position joins type and position with an underscore. For example, type "3" and position
    /// "home" give "3_home".
    /// </summary>
    public virtual void onEventAwardAdShow(string type, string position){
        JSONClass dic = new JSONClass();
        dic["ad_type"] = new JSONString("激励视频");
        dic["rit_id"] = new JSONString(adunitid);
        dic["ad_position"] = new JSONString(type+"_"+position);
        dic["ad_position_type"] = new JSONString(type);
        onEventReport("melravan_game_button_show", dic.ToString());
    }

    public virtual void onEventClick(string buttonname){
        JSONClass dic = new JSONClass();
        dic["buttonname"] = new JSONString(buttonname);
        // buttonresult is always reported as 1.
        dic["buttonresult"] = new JSONData(1);
        onEventReport("melravan_game_buttonclick", dic.ToString());
    }
    public virtual void LogUserInfoUpdate(string serverId, string userId, string userName, string userLevel, string userVipLevel, bool isPaidUser){

    }
    /// <summary>
    /// 接包设置，true-接入ios没有注销系统，注销按钮需要隐藏;false-接入ios有注销系统，注销按钮需要显示，接入android注销按钮需要隐藏)
    /// </summary>
    /// <returns></returns>
    public virtual bool IsSigninAppleAvailable(){
        return true;
    }
    /// <summary>
    /// 账号登录
    /// </summary>
    public virtual void onCacheAccount(){

    }
    public virtual void onGuestLogin()
    {

    }
    public virtual void onWXLogin()
    {

    }
    public virtual void onFacebookLogin()
    {

    }

    public virtual void onGameCenterLogin()
    {

    }

    public virtual void onAppleLogin()
    {

    }

    public virtual void onFacebookBind()
    {

    }

    public virtual void onAppleBind()
    {

    }

    public virtual void checkAccountBind(Action<List<string>> callback){
        // By default no bound accounts are reported: the callback gets an empty list at once.
        callback(new List<string>());
    }

    public virtual void onLogout()
    {
        
    }
    /// <summary>
    /// 直购
    /// </summary>
    /// <param name="productId"></param>
    /// <param name="orderId"></param>
    /// <returns></returns>
    public virtual bool Buy(string productId, string orderId)
    {
        // Always returns true without making a purchase.
        return true;
    }

    public virtual void startGameServer()
    {
    }
}
