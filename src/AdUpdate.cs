/*
 * Chooses a revenue-based traffic group for each ad request and prepares the global ad manager.
 * AdLoaderBase keeps the last group, last load result, last real eCPM and last request time. These
 * sit in fields mirrored to local storage under keys that end with the ad type, and are combined
 * with an EcpmGroupBase to pick the group sent with a request. ADManager is a lazily created
 * singleton that starts the ad SDK, takes the server's ad settings, maps slot ids by ad type and
 * triggers the first load of every ad type through AdController.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdLoaderBase
{

    /// <summary>
    /// The four fields below cache stored values. Each getter re-reads storage only while its field
    /// still holds the default (0 or false), so a non-default value, once set, is not refreshed
    /// from storage.
    /// </summary>
    private double lastRealEcpm;

    private int lastEcpmGroupName;

    private bool isLoadSuccess = false;

    private long lastRequestTime;

    /// <summary>
    /// 保存 调用广告 时时间
    /// </summary>
    protected void setLastRequestTime()
    {
        // Stored as a string; getLastRequestTime parses it back to a long.
        lastRequestTime = Constant.GetTimeStamp(true);
        SharedPreUtils.GetInstance().putstring(getLocalLastRequestTimeKey(), lastRequestTime.ToString());
    }
    /// <summary>
    /// 上次请求时间key
    /// </summary>
    /// <returns></returns>
    private string getLocalLastRequestTimeKey()
    {
        // Every key ends with getAdType(), so loaders with different ad types keep separate local
        // state.
        return "last_request_time_key_" + getAdType();
    }
    /// <summary>
    /// 【流量分组】【按time条件判断】上次请求ecmp分组key
    /// </summary>
    /// <returns></returns>
    private string getLocalLastEcpmGroupNameKey()
    {
        return "ad_loader_last_group_" + getAdType();
    }
    /// <summary>
    /// 计算【流量分组】【本地】上次的广告加载结果 key
    /// </summary>
    /// <returns></returns>
    private string getLocalAdLoaderLoadSuccessKey()
    {
        return "ad_loader_load_success_" + getAdType();
    }
    /// <summary>
    /// 计算【流量分组】【本地】上次真实ecmp 广告加载结果
    /// </summary>
    /// <returns></returns>
    private string getLocalAdLoaderLastRealEcpmKey()
    {
        return "ad_loader_load_real_ecpm_" + getAdType();
    }
    /// <summary>
    /// 获取上次加载广告的时间
    /// </summary>
    /// <returns></returns>
    protected long getLastRequestTime()
    {
        lastRequestTime = System.Convert.ToInt64( SharedPreUtils.GetInstance().getstring(getLocalLastRequestTimeKey()));
        // A stored 0 means there was no earlier request, so the current time is returned instead.
        if (lastRequestTime == 0)
        {
            lastRequestTime = Constant.GetTimeStamp(true);
        }
        return lastRequestTime;
    }

    /// <summary>
    /// 【时间条件判断】【流量分组】保存上次ecmp分组
    /// </summary>
    /// <param name="groupName"></param>
    protected void setLastEcpmGroupName(int groupName)
    {
        lastEcpmGroupName = groupName;
        SharedPreUtils.GetInstance().putInt(getLocalLastEcpmGroupNameKey(), groupName);
    }

    /// <summary>
    /// 【time条件判断】【流量分组】获取上次分组
    /// </summary>
    /// <returns></returns>
    protected int getLastEcpmGroupName()
    {
        if ( lastEcpmGroupName <= 0 )
        {
            lastEcpmGroupName = SharedPreUtils.GetInstance().getInt(getLocalLastEcpmGroupNameKey(), 0);
        }
        return lastEcpmGroupName;
    }

    /// <summary>
    /// 上一次 本地 加载广告是否成功
    /// </summary>
    /// <param name="isLoadSuccess"></param>
    protected void setLoadSuccess(bool isLoadSuccess)
    {
        this.isLoadSuccess = isLoadSuccess;
        // Recording a load result also stamps the request time, so the time of the last result is
        // what the time-based group rule later reads.
        setLastRequestTime();
        SharedPreUtils.GetInstance().putInt(getLocalAdLoaderLoadSuccessKey(), System.Convert.ToInt32(isLoadSuccess));
    }

    /// <summary>
    /// 上一次 【流量分组】【本地】加载广告是否成功
    /// </summary>
    /// <returns></returns>
    protected bool isLastLoadSuccess()
    {
        if ( ! isLoadSuccess )
        {
            isLoadSuccess = SharedPreUtils.GetInstance().getBool(getLocalAdLoaderLoadSuccessKey(), false);
        }    
        return isLoadSuccess;
    }

    /// <summary>
    /// 保存【流量分组】【本地】真实 ecmp
    /// </summary>
    /// <param name="lastRealEcpm"></param>
    protected void setLastRealEcpm( double lastRealEcpm )
    {    
        // Persisted as a float, so a value reloaded after a restart has float precision, while the
        // field keeps the full double.
        SharedPreUtils.GetInstance().putFloat(getLocalAdLoaderLastRealEcpmKey(), (float)lastRealEcpm );
        this.lastRealEcpm = lastRealEcpm;
    }
    /// <summary>
    ///  计算【流量分组】【本地】上次真实ecmp 广告加载结果
    /// </summary>
    /// <returns></returns>
    protected double getLastRealEcpm()
    {
        if (lastRealEcpm <= 0)
        {
            lastRealEcpm = SharedPreUtils.GetInstance().getFloat(getLocalAdLoaderLastRealEcpmKey(), 0);
        }
        return lastRealEcpm;
    }

    /// <summary>
    /// 重置【流量分组】【本地】
    /// </summary>
    protected void resetLocalState()
    {
        // Clears all four stored values but not the in-memory fields, so cached non-default values
        // still apply to this object.
        SharedPreUtils.GetInstance().remove(getLocalAdLoaderLastRealEcpmKey());
        SharedPreUtils.GetInstance().remove(getLocalAdLoaderLoadSuccessKey());
        SharedPreUtils.GetInstance().remove(getLocalLastEcpmGroupNameKey());
        SharedPreUtils.GetInstance().remove(getLocalLastRequestTimeKey());
    }

    /// <summary>
    /// 广告类型
    /// </summary>
    /// <returns></returns>
    protected virtual string getAdType()
    {
        // A virtual default; an override changes every storage key above.
        return AdType.reward.ToString();
    }


    /// <summary>
    /// 获取 groupName
    /// </summary>
    /// <returns></returns>
    protected int getGroupName(EcpmGroupBase groupBase)
    {
        // Starts at -1, which getLocalParams treats as no group unless the time rule supplies one;
        // level is fixed at 1.
        int groupName = -1;
        int level = 1;
        // On the first request of the day, stored state is wiped and the start group for level 1
        // is used. Otherwise a failed last load steps down from the last group, and a successful
        // one steps up from the last real eCPM.
        if (groupBase.isFirstForDay())
        {
            Debug.Log("每天第一次加载前重置");
            resetLocalState();   
            return groupBase.getStartEcpmGroupName(level);
        }

        double lastRealEcpm = getLastRealEcpm();
        if (!isLastLoadSuccess())
        {
            double lastGroupName = getLastEcpmGroupName();
            groupName = groupBase.nextDownEcpmGroupName(level, lastGroupName);
        }
        else
        {
            groupName = groupBase.nextUpEcpmGroupName(level, lastRealEcpm);
        }
        return groupName;
    }


    /// <summary>
    /// 更新分组中个广告的 请求次数
    /// 实际上是 分组 处理中 的添加 level 计算次数（每请求一次，自动计算）
    /// </summary>
    /// <param name="groupBase"></param>
    protected void updateRequestNum(EcpmGroupBase groupBase)
    {
        groupBase.updateRequestNum();
    }

    /// <summary>
    /// 获取参数：分组或者级联
    /// </summary>
    /// <returns></returns>
    protected Dictionary<string, string> getLocalParams(EcpmGroupBase groupBase)
    {
        int groupName = getGroupName(groupBase);

        // A positive time-based group overrides the group picked from the load result. For
        // example, a computed group 2 with a time result 4 sends 4, while a time result 0 keeps 2.
        int timeGroupName = groupBase.nextEcpmGroupNameForTime(1, getLastRequestTime(), getLastEcpmGroupName());
        
        if (timeGroupName > 0)
        {
            groupName = timeGroupName;
        }
        //把groupName 转化 ecmp分组级别 
        Dictionary<string, string> reqParams = new Dictionary<string, string>();
        // With group 4 the params become {"1": "4"}, with the level as key and the group as value,
        // and 4 is saved as the last group. With no positive group the dictionary is returned
        // empty.
        if (groupName > 0)
        {
            int ecpmLevel = getEcpmLevel();
            
            reqParams.Add(ecpmLevel + "", "" + groupName);

            setLastEcpmGroupName(groupName);
            Debug.Log("本次流量分组：level=" + ecpmLevel + "类型=" + getAdType() + ",groupName=" + groupName + ",isLoadSuccess=" + isLastLoadSuccess());
        }
        else
        {
            Debug.Log("没有流量分组信息");
        }
        return reqParams;

    }

    /// <summary>
    /// 流量分组：按 ecmp 分 ， 级联分组： 按不同 level 分 
    /// </summary>
    /// <returns></returns>
    private int getEcpmLevel()
    {
        // Always 1, so every request uses the level-1 key.
        return 1;
    }
}

public class ADManager
{
    /// <summary>
    /// The SDK is initialized only once, when the instance is first created, and not at all in
    /// market builds. SDK debug logging is off when Constant.IsEncrypte() is true.
    /// </summary>
    public static ADManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ADManager();

            if (!GlobalConfig.isMarketAPK)
            {
                AnyThinkAds.Api.ATSDKAPI.initSDK("YOUR_ANYTHINK_APP_ID", "YOUR_ANYTHINK_APP_KEY", new SDKResult());

                if (Constant.IsEncrypte())
                {
                    AnyThinkAds.Api.ATSDKAPI.setLogDebug(false);
                }
                else
                {
                    AnyThinkAds.Api.ATSDKAPI.setLogDebug(true);
                }
            }
        }
        return instance;
    }

    private static ADManager instance;

    public string Trans_uuid { get => trans_uuid; set => trans_uuid = value; }
    public string Trans_uuid2 { get => trans_uuid2; set => trans_uuid2 = value; }
    public string Slot_id { get => slot_id; set => slot_id = value; }

    public int level;


    XZAdSlot adSlot;

    string trans_uuid;
    string trans_uuid2;

    string slot_id;

    private AdSettings adSettings;
    public EcpmGroupBean ecpmGroupBean;


    /// <summary>
    /// Settings must be stored before initAdSlots, which reads them through isSdkValid. Then each
    /// ad type is loaded once so ads are ready before the first show, except in market builds.
    /// </summary>
    public void SetAdSetting(AdSettings adSettings)
    {
        this.adSettings = adSettings;
        initAdSlots();

        if (!GlobalConfig.isMarketAPK)
        {
            AdController.GetInstance().flowAd.LoadFlowAd();
            AdController.GetInstance().rewardAd.loadRewardAd();
            AdController.GetInstance().fullScreenAd.LoadFullScreenAd();
            AdController.GetInstance().interAd.LoadInterAd();
        }
    }

    public AdSettings getAdSettings()
    {
        return adSettings;
    }

    /// <summary>
    /// 判断广告是否有效
    /// </summary>
    /// <returns></returns>
    public bool isSdkValid()
    {
        AdSettings adSetting = getAdSettings();
        // Settings not yet set count as invalid, as does any is_open other than 1.
        return adSetting != null && adSetting.is_open == 1;
    }


    void initAdSlots()
    {
        if (isSdkValid())
        {
            List<SlotInfo> adSlots = this.adSettings.slots;
            this.adSlot = new XZAdSlot();
            // Slots are matched by type string. When several slots share a type the last one wins,
            // and the slot with id reward_install_open is never taken as the reward slot.
            for (int i = 0; i < adSlots.Count; i++)
            {
                SlotInfo mSlot = adSlots[i];
                string mSlotId = mSlot.slot_id;
                if (mSlot.type.Equals(AdType.reward.ToString()))
                {
                    if (!mSlotId.Equals("reward_install_open"))
                    {
                        adSlot.reward_slot_id = mSlotId;
                    }
                }
                if (mSlot.type.Equals(AdType.splash.ToString()))
                {
                    adSlot.splash_slot_id = mSlotId;
                }
                if (mSlot.type.Equals(AdType.flow.ToString()))
                {
                    adSlot.flow_slot_id = mSlotId;
                }
                if (mSlot.type.Equals(AdType.fullvideo.ToString()))
                {
                    adSlot.full_slot_id = mSlotId;
                }
                if(mSlot.type.Equals(AdType.instl.ToString()))
                {
                    adSlot.inter_slot_id = mSlotId;
                }
            }
        }
    }
    public void SetTransUUID(string uuid)
    {
        trans_uuid = uuid;
    }
    public void ChangeUUID()
    {
        // Copies the current trans_uuid into trans_uuid2; later SetTransUUID calls leave the copy
        // unchanged.
        trans_uuid2 = trans_uuid;
    }
    public void SetSoltId(string id)
    {
        slot_id = id;
    }

}
