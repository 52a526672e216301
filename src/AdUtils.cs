/*
 * Looks up ad configuration held in ADManager's ad settings: slots by slot_id, ad entries inside a
 * slot by ad_slot_id, app entries by platform, and the first ad_slot_id configured for an ad type.
 * Every lookup is a linear scan that returns the first match, with null (or an empty string in
 * GetAdSlotId) when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 广告位ID ,与后台保持一致
/// </summary>
[Serializable]
public class XZAdSlot {
    /// <summary>
    /// Slot ids filled from serialized data; the reward_install_open default is the same slot_id
    /// that GetAdSlotId skips.
    /// </summary>
    public string reward_slot_id;
    public string splash_slot_id;
    public string flow_slot_id;
    public string inter_slot_id;
    public string full_slot_id;
    //不需要设置,用来做下载应用完成以后,马上播放广告
    public string reward_install_open = "reward_install_open";

    public string reward_topon_slot_id = "reward_topon";


}


public class AdUtils {

    private static List<AppInfo> getApps() {
        return ADManager.GetInstance().getAdSettings().ad_app_ids;
    }

    private static AppInfo getAppInfo(string platform) {
        List<AppInfo> apps = getApps();
        for (int i = 0; i < apps.Count; i++) {
            AppInfo appInfo = apps[i];
            if (appInfo.platform.Equals(platform)) {
                return appInfo;
            }
        }
        return null;
    }



    /// <summary>
    /// 通过广告位id,广告适配ID获取广告适配的实体
    /// </summary>
    /// <returns>The ad info by identifier.</returns>
    /// <param name="slot_id">Slot id.</param>
    /// <param name="ad_slot_id">Ad slot id.</param>
    public static AdInfo getAdInfoById(string slot_id, string ad_slot_id) {
        // Null is returned for an empty ad_slot_id, an unknown slot, a slot with no ads list, or
        // no matching ad.
        SlotInfo slotInfo = GetSlotInfo(slot_id);
        if (Constant.IsNullStr(ad_slot_id)) {
            return null;
        }
        if (slotInfo == null) {
            return null;
        }
        if (slotInfo.ads == null) {
            return null;
        }
        for (int i = 0; i < slotInfo.ads.Count; i++) {
            AdInfo adInfo = slotInfo.ads[i];
            if (adInfo.ad_slot_id.Equals(ad_slot_id)) {
                return adInfo;
            }
        }
        return null;
    }




    public static SlotInfo GetSlotInfo(string slot_id) {
        List<SlotInfo> list = ADManager.GetInstance().getAdSettings().slots;
        for (int i = 0; i < list.Count; i++) {
            SlotInfo info = list[i];
            if (info.slot_id.Equals(slot_id)) {
                return info;
            }
        }
        return null;
    }

    public static string GetAdSlotId(AdType adType) {
        string value = "";
        List<SlotInfo> list = ADManager.GetInstance().getAdSettings().slots;
        for (int i = 0; i < list.Count; i++) {
            // The reward_install_open slot is skipped, and the first other slot of this type
            // supplies ads[0], so that slot needs at least one ad entry.
            if (list[i].type.Equals(adType.ToString()) && !list[i].slot_id.Equals("reward_install_open")) {
                value = list[i].ads[0].ad_slot_id;
                break;
            }
        }
        return value;
    }
}
