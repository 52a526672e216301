/*
 * Holds the save models for bag items and orchard trees. Each class fills itself from a SimpleJSON
 * node in parseData and writes the same keys back in toJson, so a save round-trips. BagItemData
 * tracks a held count and a lifetime count. OrchardData owns the orchard level and the list of
 * trees. OrchardTreeData changes its own level, lock flag and planted fruit, and raises UI events
 * through App.UIManager so open views refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using AppFrameWork;

public class BagItemData
{
    public int ItemID;      //道具id == 背包实例化位置
    public bool Unlock;     //道具是否解锁
    public int Number;      //道具拥有数量
    public int GrandTotal;  //道具累计获取数量
    public bool UnlockAward;//道具解锁奖励是否领取
    public bool TaskAward;  //成就道具是否领取
    public void parseData(JSONNode data){
        ItemID = data["ItemID"].AsInt;
        Unlock = data["Unlock"].AsBool;
        Number = data["Number"].AsInt;
        GrandTotal = data["GrandTotal"].AsInt;
        UnlockAward = data["UnlockAward"].AsBool;
        TaskAward = data["TaskAward"].AsBool;
    }

    public JSONClass toJson()
    {
        JSONClass pdata = new JSONClass();
        pdata["ItemID"] = new JSONData(this.ItemID);
        pdata["Unlock"] = new JSONData(this.Unlock);
        pdata["Number"] = new JSONData(this.Number);
        pdata["GrandTotal"] = new JSONData(this.GrandTotal);
        pdata["UnlockAward"] = new JSONData(this.UnlockAward);
        pdata["TaskAward"] = new JSONData(this.TaskAward);
        return pdata;
    }

    public void onUnlock()
    {
        Unlock = true;
    }

    /// <summary>
    /// Raises both the held count and the lifetime total, so GrandTotal only grows and is never
    /// reduced by spending.
    /// </summary>
    public void add(int num){
        this.Number += num;
        this.GrandTotal += num;
    }

    /// <summary>
    /// Lowers only Number, with no check, so callers must not pass more than is held. GrandTotal is
    /// left as it is.
    /// </summary>
    public void use(int num){
        this.Number -= num;
    }
}

public class OrchardData
{
    public int orchardLevel = 1; //果园等级
    public List<OrchardTreeData> TreeAry = new List<OrchardTreeData>();//树信息列表
    /**
	 * 解析数据
     * @param data
	 */
    public void parseData(JSONClass data)
    {
        // data = {level:24,array:[{},{}]}
        this.orchardLevel = data["level"].AsInt;
        // Trees are appended to TreeAry, so parsing into an object that already holds trees keeps
        // the old entries as well.
        var arr = data["array"].AsArray;
        foreach (JSONClass cdata in arr)
        {
            OrchardTreeData newData = new OrchardTreeData();
            newData.parseData(cdata);
            TreeAry.Add(newData);
        }
    }
    public JSONClass toJson()
    {
        JSONClass pdata = new JSONClass();
        pdata["level"] = new JSONData(orchardLevel);
        pdata["array"] = new JSONArray ();
        for (int i=0; i<TreeAry.Count; i++) {
            pdata["array"].Add(TreeAry[i].toJson());
        }
        return pdata;
    }

    /// <summary>
    /// Sums every tree's level. For example, three trees at levels 1, 2 and 4 give 7.
    /// </summary>
    public int getTreeAllLevel(){
        int countLeve = 0;
        for (int i = 0; i < TreeAry.Count; i++)
        {
            countLeve += TreeAry[i].level;
        }
        return countLeve;
    }

    public void onLevelUp(){
        orchardLevel++;
    }
}


public class OrchardTreeData
{
    public int ItemID; //果园树开放等级
    public int level = 1; //果园树等级
    public bool locked = true;//树是否上锁
    public int fruitID = 1;//当前的果实种类   果树一旦解锁，即种下第一个种子，随机产出一个果实
    public int plantingTime;     //种树时间戳 == 倒计时
    public bool UnlockAward;//成就种子是否领取
    public bool TaskAward;  //成就树是否领取


    /**
    * 解析数据
    * @param data
    */
    public void parseData(JSONClass data)
    {
        // These keys start in lower case ("itemID", "level", ...), unlike BagItemData's keys, so
        // saved tree JSON must use exactly these names.
        ItemID = data["itemID"].AsInt;
        this.level = data["level"].AsInt;
        this.locked = data["unlock"].AsBool;
        this.fruitID = data["fruitID"].AsInt;
        this.plantingTime = data["plantingTime"].AsInt;
        this.UnlockAward = data["UnlockAward"].AsBool;
        this.TaskAward = data["TaskAward"].AsBool;
    }

    public JSONClass toJson()
    {
        JSONClass pdata = new JSONClass();
        pdata["itemID"] = new JSONData(this.ItemID);
        pdata["level"] = new JSONData(this.level);
        pdata["unlock"] = new JSONData(this.locked);
        pdata["fruitID"] = new JSONData(this.fruitID);
        pdata["plantingTime"] = new JSONData(this.plantingTime);
        pdata["UnlockAward"] = new JSONData(this.UnlockAward);
        pdata["TaskAward"] = new JSONData(this.TaskAward);
        return pdata;
    }

    //树解锁升级
    public void onUnlockTree()
    {
        // A false locked flag is what marks a tree as open. The tree also gains a level here, so
        // ORCHARD_TREE_LEVELUP is raised before UPDATE_TREEARY.
        locked = false;
        onLevelUp();
        App.UIManager.emit(EventConst.UPDATE_TREEARY, null);
    }

    //树升级
    public void onLevelUp(){
        this.level++;
        App.UIManager.emit(EventConst.ORCHARD_TREE_LEVELUP, null);
    }

    //果子种植，同时倒计时种子出图
    public void plantFruit(int id)
    {
        fruitID = id;
        // The value from ConvertDateTimeInt is divided by 1000 and floored to an int. Countdowns
        // compare against this stored value.
        plantingTime = (int)System.Math.Floor(GameUtility.ConvertDateTimeInt(System.DateTime.Now) / 1000d);
        App.UIManager.emit(EventConst.UPDATE_TREEARY, null);
    }

    //果子收取，清空
    public void takeFruit()
    {
        // A fruitID of -1 and a time of 0 mark the tree as holding no fruit.
        fruitID = -1;
        plantingTime = 0;
    }

    //果子加速，种植时间提前 600 秒
    public void speedUpFruit()
    {
        if (fruitID != -1)
        {
            plantingTime -= 600;
        }
    }

    public void unlockTree(){
        // Clears the lock flag only, without the level gain or the UI event that onUnlockTree
        // adds.
        locked = false;
    }
}
