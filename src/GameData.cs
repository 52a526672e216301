/*
 * Holds the player's whole save as a singleton created on first use: currencies, daily counters,
 * sign-in and withdraw state, the fruit bag and the orchard trees. loadGameData reads the stored
 * JSON, and initPlayerInfo restores each field, keeping the daily counters only when the saved day
 * matches today; with no save, saveGameData writes fresh defaults. Most mutators change a field,
 * emit a UI event and save at once. saveGameData also seeds an empty bag and orchard and saves
 * task data. Bag entries are found by fruit ID minus one, orchard trees by their index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using AppFrameWork;

public class GameData
{

    static GameData _instance;

    private string m_playerIamge = "icon";
    private int m_playerId;
    private bool m_firstGame = true;
    private float m_redBagNum;
    /// <summary>
    /// Starting money for a fresh save; a loaded save replaces it.
    /// </summary>
    private float m_moneyNum = 20000;
    private float m_ingotsNum;
    private int m_IngotsWithDrawCount;
    private int m_taskID;
    private int m_lastSaveDataTime;
    /// <summary>
    /// Day of the month used for the daily reset. saveGameData sets it to the day of each save.
    /// </summary>
    private int SaveDay;

    public BagData m_bagData = new BagData();
    private OrchardData m_orchardData = new OrchardData();
    /// <summary>
    /// Speed-ups here and turns below start at the day's GameConst allowance for a fresh save, as a
    /// day reset sets them.
    /// </summary>
    private int m_speedUpCount = GameConst.SpeedUpCount;
    public OfflineTime OfflineTime = new OfflineTime();
    public int m_turnCount = GameConst.TurnCount;
    private int m_everydayTurnCount;
    private int m_everydayVideoCount;
    private int m_everydayTreeLevelUpCount;
    private int m_openTreePlantID;
    private int m_ingotsWithDrawVideoCount;
    private int m_withDrawCount;
    private int m_clickAwardDrawCount;

    private SignData m_sign = new SignData();
    private RedBagWithDrawData m_redBagWithDrawData = new RedBagWithDrawData();
    private bool m_AdCompetence;
    private int m_popRedBagVideoCount;

    public static GameData Instance
    {
        get
        {
            // Created on first access with field defaults; the stored values are in place only
            // after loadGameData runs.
            if (_instance == null)
            {
                _instance = new GameData();
            }
            return _instance;
        }

    }

    public bool FirstGame
    {
        get
        {
            return m_firstGame;
        }
    }

    public float RedBagNum
    {
        get
        {
            return m_redBagNum;
        }
    }

    public float MoneyNum
    {
        get
        {
            return m_moneyNum;
        }
        set
        {
            m_moneyNum = value;
        }
    }

    public float IngotsNum
    {
        get
        {
            return m_ingotsNum;
        }
    }

    public float IngotsWithDrawNum
    {
        get
        {
            // Ingots expressed in withdraw units, e.g. 5000 ingots at an exchange rate of 1000
            // give 5.
            return m_ingotsNum / GameConst.IngotsExchange;
        }
    }

    public List<BagItemData> BagData
    {
        get
        {
            // Returns the live list, so edits through it change the saved bag directly; index it
            // by fruitID - 1.
            return m_bagData.BagItemAry;
        }
    }

    public List<OrchardTreeData> OrchardDataList
    {
        get
        {
            return m_orchardData.TreeAry;
        }
    }

    public int OrchardLevel
    {
        get
        {
            return m_orchardData.orchardLevel;
        }
    }


    public int SpeedUpCount
    {
        get
        {
            return m_speedUpCount;
        }
        set
        {
            m_speedUpCount = value;
            saveGameData();
        }
    }

    public int LastSaveGameTime
    {
        get
        {
            return m_lastSaveDataTime;
        }
    }

    public int EverydayTurnCount
    {
        get
        {
            return m_everydayTurnCount;
        }
        set
        {
            m_everydayTurnCount = value;
        }
    }

    public int EverydayVideoCount
    {
        get
        {
            return m_everydayVideoCount;
        }
        set
        {
            m_everydayVideoCount = value;
            // Each change can advance the sign-in streak; see onCheckSign.
            onCheckSign();
        }
    }

    public int EverydayTreeLevelUpCount
    {
        get
        {
            return m_everydayTreeLevelUpCount;
        }
        set
        {
            m_everydayTreeLevelUpCount = value;
        }
    }

    public int TurnCount
    {
        get
        {
            return m_turnCount;
        }
        set
        {
            m_turnCount = value;
            saveGameData();
        }
    }

    public int OpenTreePlantID
    {
        get
        {
            return m_openTreePlantID;
        }
        set
        {
            m_openTreePlantID = value;
        }
    }

    public SignData Sign
    {
        get
        {
            return m_sign;
        }
    }

    public int OnlineCoefficient
    {
        get
        {
            // Grows with the summed tree levels, e.g. levels 1, 1, 1, 0, 0, 0 give the base plus
            // 3.
            return GameConst.OnlineBaseCoefficient + getOrchardTreeALlLevel();
        }
    }

    public int IngotsWithDrawVideoCount
    {
        get
        {
            return m_ingotsWithDrawVideoCount;
        }
        set
        {
            // This setter saves at once, like the others that call saveGameData; the plain setters
            // rely on a later save to be stored.
            m_ingotsWithDrawVideoCount = value;
            saveGameData();
        }
    }

    public int WithDrawCount
    {
        get
        {
            return m_withDrawCount;
        }
        set
        {
            m_withDrawCount = value;
        }
    }

    public int ClickAwardDrawCount
    {
        get
        {
            return m_clickAwardDrawCount;
        }
        set
        {
            m_clickAwardDrawCount = value;
            saveGameData();
        }
    }

    public RedBagWithDrawData RedBagWithDrawData
    {
        get
        {
            return m_redBagWithDrawData;
        }
    }

    public bool AdCompetence
    {
        get
        {
            return m_AdCompetence;
        }
    }

    public int PopRedBagVideoCount
    {
        get
        {
            return m_popRedBagVideoCount;
        }
        set
        {
            m_popRedBagVideoCount = value;
            saveGameData();
        }
    }


    public void loadGameData()
    {
        // With no stored save, the defaults are written out instead, including the seeded bag and
        // orchard.
        JSONClass playerData = LocalStorage.getItem(GlobalConfig.AppSaveData);
        if (playerData != null)
        {
            initPlayerInfo(playerData);
        }
        else
        {
            saveGameData();
        }
    }

    public void initPlayerInfo(JSONClass playerData)
    {
        // SaveDay must be read before checkDay, which compares it with today.
        SaveDay = playerData["SaveDay"].AsInt;
        // True when the saved day equals today's day. In that case the stored daily counters are
        // kept; otherwise they reset to GameConst defaults or zero.
        bool isSameDay = checkDay();

        m_playerId = playerData["PLayerID"].AsInt;
        m_firstGame = playerData["FirstGame"].AsBool;
        // A negative stored balance is clamped to zero.
        m_redBagNum = Math.Max(playerData["RedBagNum"].AsFloat, 0);
        m_moneyNum = Math.Max(playerData["MoneyNum"].AsFloat, 0);
        m_ingotsNum = Math.Max(playerData["IngotsNum"].AsFloat, 0);
        m_taskID = Math.Max(playerData["TaskID"].AsInt, 0);
        m_lastSaveDataTime = playerData["LastSaveTime"].AsInt;
        m_speedUpCount = isSameDay ? playerData["SpeedUpCount"].AsInt : GameConst.SpeedUpCount;
        m_everydayTreeLevelUpCount = isSameDay ? playerData["EverydayTreeLevelUpCount"].AsInt : 0;
        m_everydayTurnCount = isSameDay ? playerData["EverydayTurnCount"].AsInt : 0;
        m_everydayVideoCount = isSameDay ? playerData["EverydayVideoCount"].AsInt : 0;
        m_turnCount = isSameDay ? playerData["TurnCount"].AsInt : GameConst.TurnCount;
        m_IngotsWithDrawCount = isSameDay ? playerData["IngotsWithDrawCount"].AsInt : GameConst.IngotsWithDrawCount;
        // This counter is outside the day check, as are sign-in, red-bag withdraw and the pop
        // video count, so they carry over across days.
        m_ingotsWithDrawVideoCount = Math.Max(playerData["IngotsWithDrawVideoCount"].AsInt, 0);
        m_clickAwardDrawCount = isSameDay ? playerData["ClickAwardDrawCount"].AsInt : 0;
        m_sign.parseData(playerData["SignData"] as JSONClass);
        m_redBagWithDrawData.parseData(playerData["RedBagWithDrawData"] as JSONClass);
        m_popRedBagVideoCount = playerData["PopRedBagVideoCount"].AsInt;
        m_AdCompetence = playerData["AdCompetence"].AsBool;
        m_withDrawCount = isSameDay ? playerData["WithDrawCount"].AsInt : 0;
        // The bag and orchard parses append to their lists, so this runs once on the fresh
        // instance.
        m_bagData.parseData(playerData["BagData"] as JSONArray);
        m_orchardData.parseData(playerData["OrchardData"] as JSONClass);

        // Must come after LastSaveTime is loaded, because the offline span is measured from it.
        CompleteOfflineAward();
    }

    public void saveGameData()
    {
        JSONClass playerData = new JSONClass();

        playerData.Add("PLayerID", new JSONData(m_playerId));
        playerData.Add("FirstGame", new JSONData(m_firstGame));
        playerData.Add("RedBagNum", new JSONData(m_redBagNum));
        playerData.Add("MoneyNum", new JSONData(m_moneyNum));
        playerData.Add("IngotsNum", new JSONData(m_ingotsNum));

        playerData.Add("TaskID", new JSONData(m_taskID));
        // Stored with the same divide-by-1000 and floor that CompleteOfflineAward uses, so the two
        // values subtract in the same unit.
        playerData.Add("LastSaveTime", new JSONData((int)System.Math.Floor(GameUtility.ConvertDateTimeInt(DateTime.Now) / 1000d)));
        playerData.Add("SpeedUpCount", new JSONData(m_speedUpCount));
        SaveDay = DateTime.Now.Day;
        playerData.Add("SaveDay", new JSONData(SaveDay));

        playerData.Add("EverydayTurnCount", new JSONData(m_everydayTurnCount));
        playerData.Add("EverydayVideoCount", new JSONData(m_everydayVideoCount));
        playerData.Add("EverydayTreeLevelUpCount", new JSONData(m_everydayTreeLevelUpCount));
        playerData.Add("TurnCount", new JSONData(m_turnCount));
        playerData.Add("SignData", m_sign.toJson());
        playerData.Add("RedBagWithDrawData", m_redBagWithDrawData.toJson());
        playerData.Add("IngotsWithDrawCount", new JSONData(m_IngotsWithDrawCount));
        playerData.Add("IngotsWithDrawVideoCount", new JSONData(m_ingotsWithDrawVideoCount));
        playerData.Add("ClickAwardDrawCount", new JSONData(m_clickAwardDrawCount));
        playerData.Add("PopRedBagVideoCount", new JSONData(m_popRedBagVideoCount));
        playerData.Add("AdCompetence", new JSONData(m_AdCompetence));
        playerData.Add("WithDrawCount", new JSONData(m_withDrawCount));

        // 背包数据
        if (this.BagData.Count <= 0)
        {
            // Seeds twelve fruit slots with IDs 1 to 12, so a slot's index equals its ID minus
            // one; only fruit 1 starts unlocked.
            for (int i = 0; i < 12; i++)
            {
                BagItemData bagItemData = new BagItemData();
                bagItemData.ItemID = i + 1;
                bagItemData.Number = 0;
                bagItemData.Unlock = i == 0;
                this.BagData.Add(bagItemData);
            }
        }
        playerData.Add("BagData", m_bagData.toJson());

        // 果园数据
        if (m_orchardData.TreeAry.Count <= 0)
        {
            // Seeds six trees indexed 0 to 5. The first three get locked false and level 1, the
            // other three locked true and level 0, so the level sum starts at 3. A fruitID of -1
            // and a plantingTime of 0 mark a tree with nothing planted.
            for (int i = 0; i < 6; i++)
            {
                OrchardTreeData planInfo = new OrchardTreeData();
                planInfo.ItemID = i;
                planInfo.locked = i >= 3;
                planInfo.level = planInfo.locked ? 0 : 1;

                planInfo.fruitID = -1;
                planInfo.plantingTime = 0;

                m_orchardData.TreeAry.Add(planInfo);
            }
        }

        playerData.Add("OrchardData", m_orchardData.toJson());

        LocalStorage.setItem(GlobalConfig.AppSaveData, playerData);
        // Every save also writes the task data.
        TaskManager.Instance.saveTaskData();
    }

    private bool checkDay()
    {
        // Only DateTime.Day is compared, not the month or the year.
        if (SaveDay != DateTime.Now.Day)
        {
            return false;
        }

        return true;
    }

    private void onCheckSign()
    {
        // Sign-in progresses only once the orchard reaches level 20.
        if (m_orchardData.orchardLevel < 20)
        {
            return;
        }
        // Allows at most one sign per calendar day and never goes past 15. The fifteenth sign
        // needs Sign15DayVideoCount videos and the others need SignEveryDayVideoCount. The
        // equality test signs only when the count hits the threshold exactly, e.g. a count of 3
        // becomes 4, with today's day stored.
        if (m_sign.SignTime != DateTime.Now.Day && m_sign.SignCount != 15)
        {
            if (m_sign.SignCount == 14)
            {
                if (m_everydayVideoCount == GameConst.Sign15DayVideoCount)
                {
                    m_sign.SignTime = DateTime.Now.Day;
                    m_sign.SignCount = m_sign.SignCount + 1;
                }
            }
            else
            {
                if (m_everydayVideoCount == GameConst.SignEveryDayVideoCount)
                {
                    m_sign.SignTime = DateTime.Now.Day;
                    m_sign.SignCount = m_sign.SignCount + 1;
                }
            }
        }
    }

    public void addMoney(float value)
    {
        m_moneyNum = m_moneyNum + value;
        // Emits the added amount so listeners can show it; the spending methods emit null.
        App.UIManager.emit(EventConst.UPDATE_MONEY, value);
        saveGameData();

        GameLogic.Instance.GameTips.onMoneyAni();
    }

    /// <summary>
    /// Refuses and shows a tip when the cost exceeds the balance; on success the new balance is
    /// already saved.
    /// </summary>
    public bool useMoney(int value)
    {
        if (value > m_moneyNum)
        {
            App.UIManager.addTips("钞票不足");
            return false;
        }
        m_moneyNum = m_moneyNum - value;
        App.UIManager.emit(EventConst.UPDATE_MONEY, null);
        saveGameData();
        return true;
    }

    public void addRedBag(float value)
    {
        m_redBagNum = m_redBagNum + value;
        App.UIManager.emit(EventConst.UPDATE_REDBAG, value);
        saveGameData();

        GameLogic.Instance.GameTips.onRedBagAni();
    }

    public void useRedBag(int value)
    {
        m_redBagNum = m_redBagNum - value;
        App.UIManager.emit(EventConst.UPDATE_REDBAG, null);
        saveGameData();
    }

    public void addIngots(float value)
    {
        m_ingotsNum = m_ingotsNum + value;
        App.UIManager.emit(EventConst.UPDATE_INGOTS, null);
        saveGameData();

        GameLogic.Instance.GameTips.onIngotsAni();
    }

    public void useIngots(int value)
    {
        m_ingotsNum = m_ingotsNum - value;
        App.UIManager.emit(EventConst.UPDATE_INGOTS, null);
        saveGameData();
    }

    public void onOrchardSpeedUp()
    {
        m_speedUpCount--;
        App.UIManager.emit(EventConst.ORCHARD_SPEEDUP, null);
        saveGameData();
    }

    public void onOrchardPlantFruit(int fruitID)
    {
        // Plants in the tree chosen by OpenTreePlantID, which must be set before this call.
        OrchardDataList[OpenTreePlantID].plantFruit(fruitID);
        saveGameData();
    }

    public void onOrhcardRewardFruit(int treeID, int fruitID)
    {
        // Both table rows must exist; if either is missing, the error is logged and nothing is
        // harvested or shown.
        JSONNode fruitInfo = App.GlobalTable.getTableData("StaticFruit", fruitID);
        if (fruitInfo == null)
        {
            Debug.LogError("Error Table => StaticFruit" + fruitID + " Is Not Have");
            return;
        }

        JSONNode redPackensInfo = App.GlobalTable.getTableData("StaticFruitPlantAward", (string)fruitInfo["plantRedBagAwardID"]);
        if (redPackensInfo == null)
        {
            Debug.LogError("Error Table => StaticFruit" + fruitInfo["plantRedBagAwardID"] + " Is Not Have");
            return;
        }

        // The money and red-bag amounts are only passed to the award window here; this method does
        // not add them to the balances.
        List<AwardData> awardDatas = new List<AwardData>();

        int money = fruitInfo["plantMoneyAward"].AsInt;
        awardDatas.Add(new AwardData() { type = AwardDataType.money, num = money });
        // limitInteger picks the red-bag amount from the row's min and max.
        int redPackens = App.RandomUtils.limitInteger(redPackensInfo["min"].AsInt, redPackensInfo["max"].AsInt);
        awardDatas.Add(new AwardData() { type = AwardDataType.redbag, num = redPackens });
        App.UIManager.showWindow(enWinID.WI_AwardView).onUpdateView(awardDatas);

        // Clears the harvested tree and adds one of that fruit to bag slot fruitID - 1.
        OrchardDataList[treeID].takeFruit();
        BagData[fruitID - 1].add(1);
        App.UIManager.emit(EventConst.UPDATE_BAGITEM, null);
        App.UIManager.emit(EventConst.UPDATE_TASK, "main");
        saveGameData();
    }

    public bool useFruit(int fruitID, int num)
    {
        // Succeeds when the stock covers num, e.g. 5 in stock allows using 5 but not 6.
        if (BagData[fruitID - 1].Number >= num)
        {
            BagData[fruitID - 1].use(num);

            App.UIManager.emit(EventConst.UPDATE_BAGITEM, null);

            saveGameData();
            return true;
        }
        return false;

    }

    public BagItemData GetBagItem(int fruitID)
    {
        return BagData[fruitID - 1];
    }

    public bool UnlockFruit(int itemID, int spend)
    {
        // useMoney already shows the shortfall tip and saves on success, so this part only unlocks
        // the slot and notifies.
        if (useMoney(spend))
        {
            BagData[itemID - 1].onUnlock();
            App.UIManager.emit(EventConst.UPDATE_PLANTVIEW, null);
            saveGameData();
            App.UIManager.emit(EventConst.UPDATE_TASK, "fruit");
            return true;
        }

        return false;
    }

    // 果园树木等级
    public int getOrchardTreeALlLevel()
    {
        // This sum also feeds OnlineCoefficient and the orchard level-up check.
        int num = 0;
        foreach (OrchardTreeData item in OrchardDataList)
        {
            num += item.level;
        }
        return num;
    }

    public void onUnlockOrchardTree(int itemID)
    {
        OrchardDataList[itemID].onUnlockTree();
        saveGameData();
        App.UIManager.emit(EventConst.UPDATE_TASK, "tree");
    }

    public void onOrchardTreeLevelUp(int itemID)
    {
        OrchardDataList[itemID].onLevelUp();
        EverydayTreeLevelUpCount += 1;
        saveGameData();
        App.UIManager.emit(EventConst.UPDATE_TASK, "levelUp");
    }

    public void checkOrchardLevel()
    {
        // Reads the rows for the next level; the demand row is a list of fruitID and num pairs.
        JSONNode levelDemandInfo = App.GlobalTable.getTableData("StaticOrchardDemand", Instance.OrchardLevel + 1);
        if (levelDemandInfo == null)
        {
            Debug.LogError("Error Table => StaticOrchardDemand" + Instance.OrchardLevel + " Is Not Have");
            return;
        }

        JSONNode levelUpInfo = App.GlobalTable.getTableData("StaticOrchardLevelUp", Instance.OrchardLevel + 1);
        if (levelUpInfo == null)
        {
            Debug.LogError("Error Table => StaticOrchardLevelUp" + Instance.OrchardLevel + " Is Not Have");
            return;
        }

        bool fruitDemandMet = true;
        int fruitId = 0;
        // Stops at the first fruit the bag cannot cover.
        for (var i = 0; i < levelDemandInfo.Count; i++)
        {
            fruitId = levelDemandInfo[i]["fruitID"].AsInt;
            if (BagData[fruitId - 1].Number < levelDemandInfo[i]["num"].AsInt)
            {
                fruitDemandMet = false;
                break;
            }
        }

        bool treeLevelMet = true;
        if (getOrchardTreeALlLevel() < levelUpInfo["level"].AsInt)
        {
            treeLevelMet = false;
        }

        // Both the fruit demand and the summed tree level must be met. For example, a demand of 5
        // of fruit 2 with 6 in slot 1 passes and leaves 1 after the level-up.
        if (fruitDemandMet)
        {
            if (treeLevelMet)
            {
                m_orchardData.onLevelUp();
                for (var i = 0; i < levelDemandInfo.Count; i++)
                {
                    fruitId = levelDemandInfo[i]["fruitID"].AsInt;
                    BagData[fruitId - 1].use(levelDemandInfo[i]["num"].AsInt);
                }
                // addRedBag also saves, and it runs after the fruits are taken, so the consumption
                // is stored together with the award.
                addRedBag(levelUpInfo["award"].AsInt);
                App.UIManager.getWindow(enWinID.WI_GameView).onUpdateView(null);
                // The level-up tips window is skipped in market builds.
                if (!GlobalConfig.isMarketAPK)
                {
                    App.UIManager.showWindow(enWinID.WI_OrchardLevelUpTipsView).onUpdateView(null);
                }
                saveGameData();
            }
        }
    }

    public void onFinishGuide()
    {
        m_firstGame = false;
        saveGameData();
    }

    public void getTaskAward()
    {
        // Pays 15 times the online coefficient.
        addMoney(OnlineCoefficient * 15);
    }

    private void CompleteOfflineAward()
    {
        // Seconds since the last save, in the same unit as LastSaveTime.
        int time = (int)System.Math.Floor(GameUtility.ConvertDateTimeInt(DateTime.Now) / 1000d) - Instance.LastSaveGameTime;

        int hour = Mathf.FloorToInt((float)time / 3600);

        // The remainder minutes use integer division before the float cast, e.g. 7500 seconds give
        // hour 2 and min 5.
        int min = Mathf.FloorToInt((float)(time % 3600 / 60));

        int totalCount = Mathf.FloorToInt((float)time / 10);

        // One count per 10 seconds away, capped at 3.
        int count = totalCount >= 3 ? 3 : totalCount;

        OfflineTime.hour = hour;
        OfflineTime.min = min;
        OfflineTime.count = count;
    }

    public void onDrawOnlineAward()
    {
        List<AwardData> awardDatas = new List<AwardData>();
        // Fixed amounts that are only shown in the award window; the balances are not changed
        // here.
        awardDatas.Add(new AwardData() { type = AwardDataType.redbag, num = 100 });
        awardDatas.Add(new AwardData() { type = AwardDataType.ingots, num = 0.3f });
        App.UIManager.showWindow(enWinID.WI_AwardView).onUpdateView(awardDatas);
    }

    public bool onWithDraw(float num)
    {
        // Withdraw 1 records the day it was taken, and withdraw 2 only sets its flag. Any other
        // amount saves nothing, and the result is always true.
        if (num == 1)
        {
            RedBagWithDrawData.Draw1 = true;
            RedBagWithDrawData.Draw1Time = DateTime.Now.Day;
            saveGameData();
        }
        if (num == 2)
        {
            RedBagWithDrawData.Draw2 = true;
            saveGameData();
        }
        return true;
    }

    public bool onIngotsWithDraw(float num)
    {
        // Requires a remaining withdraw count, then enough ingots for num times the exchange rate,
        // e.g. 0.5 at a rate of 1000 spends 500.
        if (m_IngotsWithDrawCount <= 0)
        {
            App.UIManager.addTips("提现次数不足");
            return false;
        }
        if (num * GameConst.IngotsExchange <= m_ingotsNum)
        {
            // The video count's setter saves; useIngots saves again after spending, with the day's
            // withdrawal count raised and the withdrawals left lowered.
            IngotsWithDrawVideoCount = 0;
            WithDrawCount++;
            m_IngotsWithDrawCount--;
            useIngots(Mathf.FloorToInt(num * GameConst.IngotsExchange));
            return true;
        }
        return false;
    }

    public List<ClickDataItem> ClickData = new List<ClickDataItem>();
    public void onInitClickData()
    {
        JSONNode awardData = App.GlobalTable.getTable("StaticClickConfig");
        if (awardData == null)
        {
            Debug.LogError("Error Table => StaticClickConfig Is Not Have");
            return;
        }

        // Appends one item per table row, so each call adds another full set to ClickData.
        for (int i = 0; i < awardData.Count; i++)
        {
            ClickDataItem dataItem = new ClickDataItem();
            string view = awardData[i]["view"];
            // A random row becomes award or none with even odds, decided by whether the draw is
            // below 500.
            if (view == "randon")
            {
                if (App.RandomUtils.limitInteger(0, 1000) < 500)
                {
                    view = "award";
                }
                else
                {
                    view = "none";
                }
            }

            dataItem.type = view;

            // The first four rows pay 30 and the rest pay 20.
            if (i <= 3)
            {
                dataItem.awrad = 30;
            }
            else
            {
                dataItem.awrad = 20;
            }

            // A none row waits 8 clicks, award and nodo rows draw between 3 and 8, and any other
            // view keeps the default clickNum.
            if (view == "none")
            {
                dataItem.clickNum = 8;
            }
            else if (view == "award")
            {
                dataItem.clickNum = App.RandomUtils.limitInteger(3, 8);
            }
            else if (view == "nodo")
            {
                dataItem.clickNum = App.RandomUtils.limitInteger(3, 8);
            }

            ClickData.Add(dataItem);
        }

        Debug.Log(ClickData);
    }

    public void setAdCompetence()
    {
        m_AdCompetence = true;
        // addIngots saves, so the flag is stored together with the award.
        addIngots(GameConst.AdCompetenceAward);
    }
}
