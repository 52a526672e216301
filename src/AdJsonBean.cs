/*
 * Serializable shape of the server's ad configuration: whether ads are on, aggregation app ids,
 * slots with their weighted platform entries, preload settings and the install-reward setup. Field
 * initializers give the defaults: ads on (is_open 1), a permission request after 5 plays, and per
 * app a 6 × 3600 = 21600-second period, a 600-second wait after a click finds no ad, and at most
 * 10 videos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AdSettings
{

    public int is_open = 1;
    public string app_id;
    public List<AppInfo> ad_app_ids;
    public List<SlotInfo> slots;
    public Preload pre_load;
    public int request_permission_playcount = 5;
    public RewardInstallOpen reward_install_open;
}
[Serializable]
public class Preload
{
    public string flow;
    public string inter;
    public string reward;
}

[Serializable]
public class RewardInstallOpen
{
    public List<AppInfo> ids;
    public string slot_id;
}


[Serializable]
public class AppInfo
{
    public long video_step_time = 0;
    public string app_id;//对于聚合来说是（聚合）应用ID
    public string app_key;//对于聚合来说是（聚合）应用key
    public string platform;//渠道
    public string pid="";//代码位
    public int video_max_count = 10;//可展示的视频次数
    public long period_time = 60 * 60 * 6;//间隔时间  单位（秒）
    public long no_ad_time_out = 600;//点击没有广告的等待时间 单位（秒）
}


[Serializable]
public class SlotInfo
{
    public string slot_id;
    public string type;
    public List<AdInfo> ads;
}

[Serializable]
public class AdInfo
{
    public string platform;
    public string ad_slot_id;
    public int weight;
    public string pid;
    public string ad_type;
    public string is_video;
    public string layout_type = "1";
}
