/*
 * Computes ecpm tier values for one ad type from a JSON strategy and keeps per-type daily request
 * counters in SharedPreUtils. Subclasses pick the type by overriding getAdType, which selects both
 * the EcpmDataMgr text that getData parses and the suffix of the counter keys. getData parses once
 * and caches the result, so EcpmDataMgr must have finished downloading before the first call. The
 * tier methods clamp level to the configured list sizes, turn a start position, a request count or
 * elapsed time into a step count, and move that many positions through the level's ecpm list; they
 * return -1 when no strategy is loaded.
 */
using System;
using UnityEngine;

public class EcpmGroupBase{

    /// <summary>
    /// Cached parsed strategy; once set, getData never parses again, even if the downloaded text
    /// changes later.
    /// </summary>
    private EcpmGroupBean data;

    private static string REQUEST_NUM_KEY_PREFIX = "request_ad_num";

    private static string DIFF_DAY_KEY = "diff_day_key";

    /// <summary>
    /// Base value; subclasses return an AdType name, which both getData and the counter keys depend
    /// on.
    /// </summary>
    [HideInInspector]
    protected virtual string getAdType(){
        return "";
    }


    private string getLayerConfigKey() {
        return "ad_config_group_str_" + getAdType();
    }


    /// <summary>
    /// 广案类型控制分级数据模型
    /// </summary>
    /// <returns>The data.</returns>
    public EcpmGroupBean getData() {
        if (data == null) {
            JSONObject jsonObject = null;
            if (getAdType().Equals(AdType.reward.ToString())) {
                jsonObject = new JSONObject(EcpmDataMgr.instance.rewardJson);
            } else if (getAdType().Equals(AdType.instl.ToString())) {
                jsonObject = new JSONObject(EcpmDataMgr.instance.instlJson);
            } else if (getAdType().Equals(AdType.flow.ToString())) {
                jsonObject = new JSONObject(EcpmDataMgr.instance.flowJson);
            }

            data = JsonUtility.FromJson<EcpmGroupBean>(jsonObject.ToString());

        }

        if (data == null) {
            Debug.Log("配置文件没有找到:" + getAdType());
        }

        return data;
    }


    /// <summary>
    /// 更新请求广告的次数
    /// </summary>
    public void updateRequestNum()
    {
        // Keys look like request_ad_num_reward, and the same pattern is rebuilt in getRequestNum,
        // resetRequestNum and isFirstForDay, so all four must stay in step.
        string key = REQUEST_NUM_KEY_PREFIX + "_" + getAdType();

        int num = SharedPreUtils.GetInstance().getInt(key, 0);
        num++;
        SharedPreUtils.GetInstance().putInt(key, num);

        Debug.Log("RequestNum:" + num +"|"+ getAdType());
    }


    /// <summary>
    /// 获取请求广告的次数
    /// </summary>
    /// <returns></returns>
    public int getRequestNum()
    {
        string key = REQUEST_NUM_KEY_PREFIX + "_" + getAdType();
        return SharedPreUtils.GetInstance().getInt(key, 0);
    }

    /// <summary>
    /// 重置当前的请求的广告数据
    /// </summary>
    private void resetRequestNum() {
        // Concatenating the enum uses its name, so these keys match the getAdType values of the
        // subclasses; every listed type is zeroed, not only the current one.
        string key = REQUEST_NUM_KEY_PREFIX + "_" + AdType.reward;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + AdType.fullvideo;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + AdType.flow;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + AdType.splash;
        SharedPreUtils.GetInstance().putInt(key, 0);

        key = REQUEST_NUM_KEY_PREFIX + "_" + AdType.instl;
        SharedPreUtils.GetInstance().putInt(key, 0);
    }

    /// <summary>
    /// 所有的广告类型 每天重置数据
    /// </summary>
    public void checkDiffDate() {



        // Shared day stamp for all types; a stored 0 counts as first run, which only records the
        // current time and does not reset any counters.
        long time = Convert.ToInt64(SharedPreUtils.GetInstance().getstring(DIFF_DAY_KEY));
        if (time == 0)
        {
            //第一次默认为请求广告，进行更细请求次数，如果第一次打开应用也没进行更细请求次数，就会永久没有更细请求次数
            //更新一次旧的请求
            SharedPreUtils.GetInstance().putstring(DIFF_DAY_KEY, Constant.GetTimeStamp(true).ToString());

        }
        else {
            // On a new day every counter is zeroed and the stamp moves to now, so later calls on
            // the same day do nothing.
            if (Constant.IsDiffDate(Constant.GetTimeStamp(true), time)) {
                resetRequestNum();
                SharedPreUtils.GetInstance().putstring(DIFF_DAY_KEY, Constant.GetTimeStamp(true).ToString());
            }
        }
    }




    /// <summary>
    /// 判断是否是今天第一次请求广告
    /// </summary>
    /// <returns></returns>
    public bool isFirstForDay()
    {
        // Per-type stamp, separate from the shared one in checkDiffDate; returns true on first use
        // or on the first call of a new day, and on a day change zeroes only this type's counter.
        string key = DIFF_DAY_KEY + "_" + getAdType();

        long time = Convert.ToInt64(SharedPreUtils.GetInstance().getstring(key));
        if (time == 0)
        {
            //第一次默认为请求广告，进行更细请求次数，如果第一次打开应用也没进行更细请求次数，就会永久没有更细请求次数
            //更新一次旧的请求
            SharedPreUtils.GetInstance().putstring(key, Constant.GetTimeStamp(true).ToString());
            return true;
        }
        else {
            if (Constant.IsDiffDate(Constant.GetTimeStamp(true), time)) {
                //重置对应的请求次数
                SharedPreUtils.GetInstance().putInt(REQUEST_NUM_KEY_PREFIX + "_" + getAdType(), 0);
                SharedPreUtils.GetInstance().putstring(key, Constant.GetTimeStamp(true).ToString());
                return true;
            }
        }

        return false;
    }



    /// <summary>
    /// Gives the starting ecpm for a level: start_ecpm supplies a 1-based position (default 1),
    /// which is then looked up in that level's list. Example: start_ecpm [2,3] with level 5 clamps
    /// to the last entry, 3; with two level lists, the second is used, and in [100,80,50,20]
    /// position 3 gives 50. Returns 500 when levels is empty and -1 when no strategy is loaded.
    /// </summary>
    public int getStartEcpmGroupName(int level)
    {
        //没有命中分级，默认策略最低级广告
        if (level <= 0)
        {
            level = 1;
        }
        data = getData();
        if (data != null)
        {

            int startIndex = getStartEcpmGroupNameIndex(level);
            if (this.data.levels == null || this.data.levels.Count <= 0)
            {
                Debug.Log("ecpm group empty for level, this.data.levels is null|" + getAdType());
                return 500;
            }
            else
            {
                return getEcpmGroupName(level, startIndex);
            }
        }

        return -1;
    }

    private int getStartEcpmGroupNameIndex(int level)
    {

        // Default start position when start_ecpm is missing or empty.
        int startIndex = 1;
        if (this.data.start_ecpm == null || this.data.start_ecpm.Count <= 0)
        {
            Debug.Log("this.data.start_ecpm  is null，  没有配置|" + getAdType());
        }
        else
        {
            int temp_level = level;
            // Levels beyond the list reuse its last entry; level is already at least 1 here.
            if (temp_level > this.data.start_ecpm.Count)
            {
                temp_level = this.data.start_ecpm.Count;
            }
            temp_level = temp_level - 1;
            startIndex = this.data.start_ecpm[temp_level];
        }
        return startIndex;
    }


    /// <summary>
    /// 获取当前级别的权重内容
    /// </summary>
    /// <param name="level"></param>
    /// <param name="startEcpmGroupIndex"></param>
    /// <returns></returns>
    private int getEcpmGroupName(int level, int startEcpmGroupIndex)
    {
        Level levelData = getLevelData(level);
        // The 1-based position is capped at the list length, so an oversized start picks the last
        // ecpm.
        if (startEcpmGroupIndex >= levelData.level.Count)
        {
            startEcpmGroupIndex = levelData.level.Count;
        }
        return levelData.level[startEcpmGroupIndex - 1];
    }


    /// <summary>
    /// Levels past the end map to the last list; a level of 0 or less maps to the first.
    /// </summary>
    private Level getLevelData(int level)
    {
        int temp_level = level;
        //没有命中分级，默认策略最低级广告
        if (temp_level <= 0)
        {
            temp_level = 1;
        }
        if (level >= this.data.levels.Count)
        {
            temp_level = this.data.levels.Count;
        }
        return this.data.levels[temp_level - 1];
    }


    ///
    // 获取向上跳转层级
    ///
    public int upLayerNum(int level)
    {
        if (level <= 0)
        {
            level = 1;
        }
        data = getData();
        if (data != null)
        {

            int requestNum = getRequestNum();



            int temp_level = level;
            if (temp_level >= this.data.up_layers.Count)
            {
                temp_level = this.data.up_layers.Count;
            }
            UpLayer upLayer = this.data.up_layers[temp_level - 1];
            // Each Layer is a pair [request limit, step], and the first pair whose limit is at
            // least today's request count gives the step. Example: pairs [3,1],[10,2] with 5
            // requests give 2; above every limit, the default 2 is returned.
            for (int j = 0; j < upLayer.up_layer.Count; j++)
            {
                Layer layer = upLayer.up_layer[j];


                if (requestNum <= layer.layer[0])
                {

                    return layer.layer[1];
                }
            }

        }

        // Reached when no strategy is loaded or the request count exceeds every limit.
        Debug.Log("获取向上跳转层级 走默认 =2");
        return 2;//默认2层
    }


    ///
    // 获取向下跳转层级
    ///
    public int downLayerNum(int level)
    {
        if (level <= 0)
        {
            level = 1;
        }
        data = getData();
        if (data != null)
        {
            int temp_level = level;
            // One step count per level, clamped like the other lists; 1 is returned when no
            // strategy is loaded.
            if (temp_level >= this.data.down_layer.Count)
            {
                temp_level = this.data.down_layer.Count;
            }
            return this.data.down_layer[temp_level - 1];
        }

        Debug.Log("获取向下跳转层级 走默认 =2|"+getAdType());
        return 1;//默认1层
    }


    /// <summary>
    /// 通过策略计算下一个级别的组内容
    /// </summary>
    /// <returns>The ecpm group name.</returns>
    /// <param name="level">Level.</param>
    /// <param name="real_ecpm">Last ecpm group name.</param>
    public int nextUpEcpmGroupName(int level, double real_ecpm)
    {

        // Moves toward the front of the level's list by the up step, stopping at index 0. Example:
        // in list [100,80,50,20], real_ecpm 50 is index 2; a step of 2 gives index 0, so 100.
        int iNextNum = upLayerNum(level);

        data = getData();

        if (data != null)
        {
            int realEcpmIndex = getRealEcpmIndexForLevel(level, real_ecpm);

            int nextIndex = realEcpmIndex - iNextNum;
            if (nextIndex < 0)
            {
                nextIndex = 0;
            }
            return getLevelData(level).level[nextIndex];
        }
        Debug.Log("配置没到找到：level="+level+",real_ecpm="+real_ecpm+"|"+getAdType());
        return -1;
    }


    /// <summary>
    /// 通过策略计算下一个级别的组内容
    /// </summary>
    /// <returns>The ecpm group name.</returns>
    /// <param name="level">Level.</param>
    /// <param name="group_ecpm">Last ecpm group name.</param>
    public int nextDownEcpmGroupName(int level, double group_ecpm)
    {

        // Moves toward the end of the list by the down step, capped at the last index. Example: in
        // [100,80,50,20], group_ecpm 80 is index 1; a step of 1 gives 50.
        int iNextNum = downLayerNum(level);

        data = getData();

        if (data != null)
        {
            int realEcpmIndex = getRealEcpmIndexForLevel(level, group_ecpm);

            int nextIndex = realEcpmIndex + iNextNum;
            Level levelData = getLevelData(level);
            if (nextIndex >= levelData.level.Count)
            {
                nextIndex = levelData.level.Count - 1;
            }
            return levelData.level[nextIndex];
        }
        Debug.LogError("配置没到找到：level="+level+",group_ecpm="+group_ecpm+"|"+getAdType());
        return -1;
    }



    /// <summary>
    /// Finds where real_ecpm sits in the level's list, reading the list as sorted high to low: an
    /// exact match gives its index, otherwise the index just before the first smaller entry.
    /// Example with [100,80,50,20]: 60 gives 1, 150 gives -1, and 10, smaller than every entry,
    /// gives the last index 3.
    /// </summary>
    public int getRealEcpmIndexForLevel(int level, double real_ecpm)
    {
        Level levelData = getLevelData(level);
        int realEcpmIndex = levelData.level.Count - 1;
        for (int i = 0; i < levelData.level.Count; i++)
        {
            int ecpm = levelData.level[i];
            if (ecpm == real_ecpm)
            {
                realEcpmIndex = i;
                break;
            }
            else if (ecpm < real_ecpm)
            {
                realEcpmIndex = i - 1;
                break;
            }
        }
        return realEcpmIndex;
    }

    /// <summary>
    /// 计算广告内容
    /// </summary>
    /// <returns>The ecpm group name for time.</returns>
    /// <param name="level">Level.</param>
    /// <param name="last_time">Last time.</param>
    /// <param name="last_group_name">Last ecpm group name.</param>
    public int nextEcpmGroupNameForTime(int level, long last_time, int last_group_name)
    {
        //没有命中分级，默认策略最低级广告
        if (level <= 0)
        {
            level = 1;
        }
        data = getData();
        if (data != null)
        {
            if (level > data.step_times.Count)
            {
                level = data.step_times.Count;
            }
            // step_time is a pair [threshold, step], and the timestamp difference divided by 1000
            // must reach the threshold before the group steps up. Example: [30,1] with a
            // difference of 45000 gives 45, so last_group_name moves one index toward the front; a
            // difference of 20000 returns -1.
            StepTime steptime = data.step_times[level - 1];

            long currentTime = Constant.GetTimeStamp(true);

            long betweenTime = (currentTime - last_time) / 1000;

            if (betweenTime >= steptime.step_time[0])
            {
                int nextNum = steptime.step_time[1];
                int realEcpmIndex = getRealEcpmIndexForLevel(level, last_group_name);
                realEcpmIndex = realEcpmIndex - nextNum;
                if (realEcpmIndex < 0)
                {
                    realEcpmIndex = 0;
                }
                return getLevelData(level).level[realEcpmIndex];
            }
            return -1;
        }
        return -1;
    }
}
