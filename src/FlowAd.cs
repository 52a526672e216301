/*
 * Loads and shows a native feed ad through the AnyThink SDK and reports its impression to the UI
 * event bus. LoadFlowAd requests an ad only when none is ready and registers the listener on first
 * use. ShowFlowAd renders a ready ad inside a panel laid out from the screen size, or starts a
 * load instead so that a later call can show it. The listener class only logs, except that an
 * impression emits AD_CLOSE with adType flow.
 */
using System.Collections;
using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;

public class FlowAd : IPlatfromFeed
{

    /// <summary>
    /// Created once and kept, so setListener is called a single time per FlowAd.
    /// </summary>
    ATNativeCallbackListener callbackListener;
    /// <summary>
    /// View from the last ShowFlowAd; DestroyFlowAd passes it back to cleanAdView.
    /// </summary>
    ATNativeAdView anyThinkNativeAdView;
    public bool AdvPlaIsRead()
    {
        return ATNativeAd.Instance.hasAdReady("YOUR_NATIVE_PLACEMENT_ID");
    }

    public void DestroyFlowAd()
    {
        Debug.Log("Developer cleanView native....");
        ATNativeAd.Instance.cleanAdView("YOUR_NATIVE_PLACEMENT_ID", anyThinkNativeAdView);
    }

    public AdvPlatfrom GetAdvPlatfrom()
    {
        return AdvPlatfrom.Topon;
    }

    public void LoadFlowAd()
    {
        if (AdvPlaIsRead())
        {
            return;
        }

        if (callbackListener == null)
        {
            callbackListener = new ATNativeCallbackListener();
            ATNativeAd.Instance.setListener(callbackListener);
        }
        IDictionary<string, object> localMap = new Dictionary<string, object>();
        // Load request size is the screen width by 100.
        ATSize atSize = new ATSize(Screen.width, 100);
        localMap.Add("AdaptiveHeight", "1");
        localMap.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct,atSize);
        ATNativeAd.Instance.loadNativeAd("YOUR_NATIVE_PLACEMENT_ID", localMap);
    }

    public void ShowFlowAd(int  posVirtical = 0)
    {
        if (AdvPlaIsRead())
        {

            Debug.Log("信息流的 位置  是  :" + posVirtical);

            Debug.Log("Developer show native....");
            ATNativeConfig config = new ATNativeConfig();

            string bgColor = "#ffffff";
            string titleColor = "#000000";

            int pwidth = Screen.width;
            int pheight = Screen.height;

            int width = Screen.width;

            int height = 0;
            int textSize = 20;
            // Always 0, since width equals the screen width.
            int tx = pwidth - width;
            //相对父View的位置
            int ty = 0;

            //默认 
            if (posVirtical == 0 )
            {

                // The panel is 38% of the screen height and sits on the bottom edge. Example: on a
                // 1920-high screen the height is 729 and ty is 1191.
                height = (int)(Screen.height * 0.38f);
                ty = pheight - height;
            }
            else
            {
                //位置不为0则 说明需要偏移 
                height = (int)(Screen.height * 0.38f);
                // A non-zero posVirtical raises the panel by that amount less 20; on a 1920-high
                // screen with posVirtical 200, ty is 1011.
                ty = pheight - height- posVirtical  + 20;
            }

            config.parentProperty = new ATNativeItemProperty(tx, ty, width, height, bgColor, titleColor, textSize);



            // Child positions from here on are relative to the panel, not the screen.
            tx = 0;
            ty = 0;
            int itemWidth = Screen.width / 10;
            int itemHeight = height / 10;
            textSize = 20;
            config.adLogoProperty = new ATNativeItemProperty(tx, ty, itemWidth, itemHeight, bgColor, titleColor, textSize);

            tx = 0;
            // The call-to-action button fills the bottom quarter: it starts at three quarters of
            // the panel height and is a quarter tall.
            ty = (int)(height / 1.3333334f);
            itemWidth = width;
            itemHeight = (int)(height / 4f);
            textSize = 20;
            config.ctaButtonProperty = new ATNativeItemProperty(tx, ty, itemWidth, itemHeight, "#ff21bcab", "#ffffff", textSize);



            // Description and main image share a left edge at one fifth of the width, beside the
            // icon and title column, which is one fifth wide.
            tx = (int)(width / 5f);
            ty = (int)(height / 2f);
            itemWidth = (int)(width / 1.2857143f);
            itemHeight = (int)(height / 4.285714f);
            textSize = 15;
            config.descProperty = new ATNativeItemProperty(tx, ty, itemWidth, itemHeight, bgColor, "#777777", textSize);

            tx = (int)(width / 5f);
            ty = 0;
            itemWidth = (int)(width / 1.2857143f);
            itemHeight = (int)(height / 2.0689654f);
            textSize = 20;
            config.mainImageProperty = new ATNativeItemProperty(tx, ty, itemWidth, itemHeight, bgColor, titleColor, textSize);


            tx = 0;
            ty = (int)(height / 6f);
            itemWidth = (int)(width / 5f);
            itemHeight = (int)(height / 4f);
            textSize = 20;
            config.appIconProperty = new ATNativeItemProperty(tx, ty, itemWidth, itemHeight, bgColor, titleColor, textSize);


            tx = 0;
            ty = (int)(height / 3f);
            itemWidth = (int)(width / 5f);
            itemHeight = (int)(height / 4f);
            textSize = 17;
            config.titleProperty = new ATNativeItemProperty(tx, ty, itemWidth, itemHeight, bgColor, titleColor, textSize);


            // Dislike button is a 75 by 75 transparent square in the panel's top-right corner; the
            // final true argument is passed only for this item.
            tx = Screen.width - 75;
            ty = 0;
            itemWidth = 75;
            itemHeight = 75;

            config.dislikeButtonProperty = new ATNativeItemProperty(tx, ty, itemWidth, itemHeight, "#00000000", titleColor, textSize, true);
            anyThinkNativeAdView = new ATNativeAdView(config);
            IDictionary<string, string> localMap = new Dictionary<string, string>();
            localMap.Add("AdaptiveHeight", "1");
            localMap.Add("Position", "Bottom");

            Debug.Log("Developer renderAdToScene--->");
            ATNativeAd.Instance.renderAdToScene("YOUR_NATIVE_PLACEMENT_ID", anyThinkNativeAdView);
        }
        else
        {
            // Nothing is ready, so a load is requested and a later ShowFlowAd can render the ad.
            LoadFlowAd();
        }
    }
}



class ATNativeCallbackListener : ATNativeAdListener
{
    public void onAdLoaded(string placementId)
    {
        Debug.Log("Topon--------信息流加载成功------:" + placementId);

    }

    public void onAdLoadFail(string placementId, string code, string message)
    {

        Debug.Log("Topon--------信息流加载失败------:" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
    {

        // Listeners of AD_CLOSE tell ad types apart by the adType field; the other events here
        // only log.
        Debug.Log("Topon--------信息流展示成功------:" + placementId);
        JSONObject jsonObject = new JSONObject();
        jsonObject.AddField("adType", AdType.flow.ToString());
        AppFrameWork.App.UIManager.emit("AD_CLOSE", jsonObject);
    }

    public void onAdClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Topon--------信息流被点击------:" + placementId);
    }

    public void onAdVideoStart(string placementId)
    {
        Debug.Log("Topon--------信息流开始播放------:" + placementId);
    }

    public void onAdVideoEnd(string placementId)
    {
        Debug.Log("Topon--------信息流播放结束------:" + placementId);
    }

    public void onAdVideoProgress(string placementId, int progress)
    {
        Debug.Log("Developer onAdVideoProgress------:" + placementId);

    }

    public void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Topon--------信息流关闭按钮被点击------:" + placementId);

    }

}
