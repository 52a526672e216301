// Rule tests: the game's own code called in the test process, on the host's scene (Scene.Build)
// built once. The game keeps static singletons, so every in-process class is in one collection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AppFrameWork;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests call the game's own code inside the test process, on one scene that SceneFixture
/// builds once for the whole collection. Game is the shared helper. It steps the engine loop at 30
/// steps a second, and it drops GameData's static singleton so that a new instance reads the stored
/// save. It can also edit the stored JSON save, or the stored task lists, before they are read
/// back. All test classes share PlayerPrefs, GameData.Instance, App.UIManager and the static
/// GlobalConfig and GameConst flags. Parallel runs are therefore disabled, and every test that
/// flips a flag puts it back in a finally block.
/// </summary>
[CollectionDefinition("InProcessRules", DisableParallelization = true)]
public class InProcessRules : ICollectionFixture<SceneFixture> { }

/// <summary>The host's scene, started as a fresh market game and run until GameView shows.</summary>
public class SceneFixture
{
    /// <summary>
    /// Runs once for the collection. It first points UNITY_PLAYERPREFS at a new GUID-named JSON
    /// file under the temp folder and calls PlayerPrefs.Reload, so each run gets its own prefs
    /// path. Only after that does it build the scene.
    /// </summary>
    public SceneFixture()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N") + ".json"));
        PlayerPrefs.Reload();
        Scene.Build();
        // Four seconds is 120 steps of 1/30 s, which is the time the fixture gives the game to
        // reach GameView.
        Game.Frames(4);
    }
}

static class Game
{
    /// <summary>
    /// Steps the engine Math.Ceiling(seconds * 30) times at a fixed 1/30 s, so any fractional time
    /// rounds up to at least one step. For example, 0.1 gives 3 steps and 6 gives 180.
    /// </summary>
    public static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Ceiling(seconds * 30); i++) EngineLoop.Step(1 / 30f);
    }

    /// <summary>
    /// Reads the JSON stored under key. The default key is the one GameData saves to and loads
    /// from.
    /// </summary>
    public static JSONClass Stored(string key = "ForestData")
    {
        return LocalStorage.getItem(key);
    }

    /// <summary>A fresh GameData (its private singleton dropped) loading the stored save.</summary>
    public static GameData Reload()
    {
        // Clears the private static _instance through reflection, so the next GameData.Instance
        // access builds a new object instead of returning the cached one. If the field were
        // renamed, GetField would return null and this line would throw.
        typeof(GameData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameData.Instance.loadGameData();
        return GameData.Instance;
    }

    /// <summary>A fresh GameData on a fresh save, loaded again after edit changes the stored save.</summary>
    public static GameData Load(Action<JSONClass> edit = null)
    {
        // Removing the stored save makes Reload start a fresh game. The edit step below reads the
        // save that this first load leaves in storage; for example, the offline test takes
        // LastSaveTime from it.
        PlayerPrefs.DeleteKey("ForestData");
        GameData data = Reload();
        if (edit == null) return data;
        JSONClass save = Stored();
        edit(save);
        // The edited JSON is written back before the second Reload, so loadGameData reads the
        // edits rather than the fresh values.
        LocalStorage.setItem("ForestData", save);
        return Reload();
    }

    /// <summary>A new TaskManager restoring the stored task lists after edit changes them.</summary>
    public static TaskManager Tasks(Action<JSONClass> edit)
    {
        // Works in four steps. A first TaskManager builds its default lists and saves them. The
        // edit changes that stored copy. The copy is stored again. A second TaskManager restores
        // from it through onInitTaskList. Both GameObjects stay in the scene.
        PlayerPrefs.DeleteKey("TaskData");
        new GameObject("built").AddComponent<TaskManager>().saveTaskData();
        JSONClass data = Stored("TaskData");
        edit(data);
        LocalStorage.setItem("TaskData", data);
        TaskManager tasks = new GameObject("restored").AddComponent<TaskManager>();
        tasks.onInitTaskList();
        return tasks;
    }

    /// <summary>
    /// Stores the state as its int value in entry index of the named list.
    /// </summary>
    public static void SetState(JSONClass tasks, string list, int index, enTaskState state)
    {
        tasks[list][index]["state"] = new JSONData((int)state);
    }

    /// <summary>
    /// Day of the month, the same unit the save uses for SaveDay, Draw1Time and SignTime.
    /// </summary>
    public static int Today { get { return DateTime.Now.Day; } }
    /// <summary>
    /// Maps day d to d + 1 for days 1 to 27, and days 28 to 31 to 1 to 4, so the result is a valid
    /// day that differs from d. For example, 28 gives 1 and 31 gives 4.
    /// </summary>
    public static int OtherDay { get { return DateTime.Now.Day % 28 + 1; } }

    /// <summary>
    /// Casts the window registered under WI_Tips; the cast throws if that window is of another
    /// type.
    /// </summary>
    public static UITips Tips { get { return (UITips)App.UIManager.getWindow(enWinID.WI_Tips); } }

    /// <summary>
    /// Returns the text of the msgLabel child on the newest waiting tip, or null when no tip is
    /// waiting.
    /// </summary>
    public static string LastTip()
    {
        List<TipsItem> list = Tips.m_WaitingMsgList;
        return list.Count == 0 ? null : list[list.Count - 1].transform.Find("msgLabel").GetComponent<Text>().text;
    }
}

[Collection("InProcessRules")]
public class GameDataRuleTests
{
    [Fact]
    public void SaveIsReadBackWhole()
    {
        // With no edit, this is a fresh game's data.
        GameData data = Game.Load();
        data.MoneyNum = 123.5f;
        data.addRedBag(0.7f);
        data.addIngots(0.3f);
        data.BagData[1].onUnlock();
        data.BagData[1].add(4);
        data.onUnlockOrchardTree(3);
        data.OpenTreePlantID = 0;
        data.onOrchardPlantFruit(2);
        // Kept so the reload below can be compared with the time set when the fruit was planted.
        int planted = data.OrchardDataList[0].plantingTime;
        data.Sign.SignCount = 3;
        data.Sign.SignTime = 9;
        data.onWithDraw(1);
        // Everything above must be written before Reload drops this instance; otherwise the
        // read-back would only see the fresh save.
        data.saveGameData();

        GameData read = Game.Reload();

        // Proves the values come from storage through a new object, not from the cached singleton.
        Assert.NotSame(data, read);
        Assert.Equal(123.5f, read.MoneyNum);
        Assert.Equal(0.7f, read.RedBagNum);
        Assert.Equal(0.3f, read.IngotsNum);
        // A save holds 12 bag entries and 6 orchard trees. Unlocking tree 3 leaves tree 4 locked,
        // and only the planted tree 0 has a fruitID other than -1.
        Assert.Equal(12, read.BagData.Count);
        Assert.True(read.BagData[1].Unlock);
        Assert.Equal(4, read.BagData[1].Number);
        Assert.False(read.BagData[2].Unlock);
        Assert.Equal(6, read.OrchardDataList.Count);
        Assert.False(read.OrchardDataList[3].locked);
        Assert.Equal(1, read.OrchardDataList[3].level);
        Assert.True(read.OrchardDataList[4].locked);
        Assert.Equal(2, read.OrchardDataList[0].fruitID);
        Assert.Equal(planted, read.OrchardDataList[0].plantingTime);
        Assert.Equal(-1, read.OrchardDataList[1].fruitID);
        Assert.Equal(3, read.Sign.SignCount);
        Assert.Equal(9, read.Sign.SignTime);
        Assert.True(read.RedBagWithDrawData.Draw1);
        Assert.Equal(Game.Today, read.RedBagWithDrawData.Draw1Time);
        Assert.False(read.RedBagWithDrawData.Draw2);
    }

    /// <summary>
    /// Puts the same counter values into the save under a chosen SaveDay. Loading on a SaveDay
    /// equal to today keeps them, and any other day refills them.
    /// </summary>
    static void Counters(JSONClass save, int day)
    {
        save["SaveDay"] = new JSONData(day);
        save["SpeedUpCount"] = new JSONData(7);
        save["TurnCount"] = new JSONData(4);
        save["EverydayTurnCount"] = new JSONData(2);
        save["EverydayVideoCount"] = new JSONData(9);
        save["EverydayTreeLevelUpCount"] = new JSONData(3);
        save["IngotsWithDrawCount"] = new JSONData(1);
        save["ClickAwardDrawCount"] = new JSONData(2);
        save["WithDrawCount"] = new JSONData(1);
        save["IngotsWithDrawVideoCount"] = new JSONData(6);
    }

    [Fact]
    public void DailyCountersKeptOnTheSameDayAndRefilledOnAnother()
    {
        // On the same day, all eight counters come back exactly as written.
        GameData same = Game.Load(s => Counters(s, Game.Today));
        Assert.Equal(new[] { 7, 4, 2, 9, 3, 2, 1, 6 }, new[] { same.SpeedUpCount, same.TurnCount, same.EverydayTurnCount,
            same.EverydayVideoCount, same.EverydayTreeLevelUpCount, same.ClickAwardDrawCount, same.WithDrawCount, same.IngotsWithDrawVideoCount });
        same.saveGameData();
        // IngotsWithDrawCount is not exposed among the compared fields, so it is checked through
        // the save written by saveGameData. It is still 1.
        Assert.Equal(1, Game.Stored()["IngotsWithDrawCount"].AsInt);

        // On another day, SpeedUpCount and TurnCount return to their GameConst values and the five
        // daily counts drop to 0. IngotsWithDrawVideoCount keeps its 6.
        GameData other = Game.Load(s => Counters(s, Game.OtherDay));
        Assert.Equal(new[] { GameConst.SpeedUpCount, GameConst.TurnCount, 0, 0, 0, 0, 0, 6 }, new[] { other.SpeedUpCount, other.TurnCount,
            other.EverydayTurnCount, other.EverydayVideoCount, other.EverydayTreeLevelUpCount, other.ClickAwardDrawCount, other.WithDrawCount,
            other.IngotsWithDrawVideoCount });
        other.saveGameData();
        // The refill also sets IngotsWithDrawCount to GameConst.IngotsWithDrawCount.
        Assert.Equal(GameConst.IngotsWithDrawCount, Game.Stored()["IngotsWithDrawCount"].AsInt);

        // The next save records today, so a later start on this day keeps the new counts.
        other.EverydayTurnCount = 2;
        other.TurnCount = 5;
        Assert.Equal(Game.Today, Game.Stored()["SaveDay"].AsInt);
        // Nothing calls saveGameData between the two property sets and this Reload. The values 5
        // and 2 therefore come back only because those setters store the save themselves.
        GameData later = Game.Reload();
        Assert.Equal(5, later.TurnCount);
        Assert.Equal(2, later.EverydayTurnCount);
    }

    [Fact]
    public void UseMoneyRefusesWithATipAndSpendsNothing()
    {
        GameData data = Game.Load(s => s["MoneyNum"] = new JSONData(100));
        // 101 is more than the 100 held. The call is refused, the money in memory and in storage
        // stays at 100, and a tip is queued.
        Assert.False(data.useMoney(101));
        Assert.Equal(100f, data.MoneyNum);
        Assert.Equal(100f, Game.Stored()["MoneyNum"].AsFloat);
        Assert.Equal("钞票不足", Game.LastTip());
        // Spending exactly the whole balance is allowed, and the stored 0 shows that useMoney
        // saves at once.
        Assert.True(data.useMoney(100));
        Assert.Equal(0f, Game.Stored()["MoneyNum"].AsFloat);
    }

    [Fact]
    public void OrchardLevelsUpOnlyWhenFruitAndTreeLevelAreBothMet()
    {
        // Level 2 asks for 2 of fruit 1 and a summed tree level of 3 (a fresh orchard has 3).
        JSONNode demand = App.GlobalTable.getTableData("StaticOrchardDemand", 2)[0];
        // Row for level 2. Its level field is the summed tree level required, and award is the
        // red-bag amount paid on level-up.
        JSONNode levelUp = App.GlobalTable.getTableData("StaticOrchardLevelUp", 2);
        Assert.Equal(1, demand["fruitID"].AsInt);
        int need = demand["num"].AsInt;

        GameData data = Game.Load();
        // One fruit short of the demand, so the orchard stays at level 1.
        data.BagData[0].add(need - 1);
        data.checkOrchardLevel();
        Assert.Equal(1, data.OrchardLevel);

        // The bag now holds need + 1 fruits, but setting tree 0 to level 0 drops the summed tree
        // level from 3 to 2. Both conditions must hold, so neither the level nor the fruit count
        // changes.
        data.BagData[0].add(2);
        data.OrchardDataList[0].level = 0;
        data.checkOrchardLevel();
        Assert.Equal(1, data.OrchardLevel);
        Assert.Equal(need + 1, data.BagData[0].Number);

        // Back at a summed level of 3, the level-up takes need fruits and leaves 1 of the need +
        // 1. It adds the award to a red-bag total that starts at 0 on a fresh game, and saves both
        // the new level and the new bag count.
        data.OrchardDataList[0].level = 1;
        Assert.Equal(levelUp["level"].AsInt, data.getOrchardTreeALlLevel());
        data.checkOrchardLevel();
        Assert.Equal(2, data.OrchardLevel);
        Assert.Equal(1, data.BagData[0].Number);
        Assert.Equal(levelUp["award"].AsFloat, data.RedBagNum);
        Assert.Equal(2, Game.Stored()["OrchardData"]["level"].AsInt);
        Assert.Equal(1, Game.Stored()["BagData"][0]["Number"].AsInt);
    }

    [Fact]
    public void WithdrawGearsOneAndTwoAreSaved()
    {
        GameData data = Game.Load();
        // Gear 1 writes Draw1 and today's day to storage at once, and leaves Draw2 unset.
        Assert.True(data.onWithDraw(1));
        JSONNode drawn = Game.Stored()["RedBagWithDrawData"];
        Assert.True(drawn["Draw1"].AsBool);
        Assert.Equal(Game.Today, drawn["Draw1Time"].AsInt);
        Assert.False(drawn["Draw2"].AsBool);
        // Gear 2 is still allowed on the same day after gear 1.
        Assert.True(data.onWithDraw(2));
        Assert.True(Game.Stored()["RedBagWithDrawData"]["Draw2"].AsBool);
    }

    [Fact]
    public void IngotsWithdrawNeedsACountLeftAndEnoughIngots()
    {
        // A fresh game's first day has no withdrawal left: the tip shows and nothing is spent.
        GameData data = Game.Load(s => s["IngotsNum"] = new JSONData(20000));
        // The refusal spends nothing: the 20000 ingots are untouched.
        Assert.False(data.onIngotsWithDraw(0.3f));
        Assert.Equal("提现次数不足", Game.LastTip());
        Assert.Equal(20000f, data.IngotsNum);

        // Choosing another SaveDay refills IngotsWithDrawCount on load. IngotsWithDrawVideoCount
        // keeps the 8 written here.
        data = Game.Load(s => { s["SaveDay"] = new JSONData(Game.OtherDay); s["IngotsNum"] = new JSONData(4000); s["IngotsWithDrawVideoCount"] = new JSONData(8); });
        // The 0.5 gear is refused with 4000 ingots, and the video count stays at 8.
        Assert.False(data.onIngotsWithDraw(0.5f));
        Assert.Equal(4000f, data.IngotsNum);
        Assert.Equal(8, data.IngotsWithDrawVideoCount);
        // The 0.3 gear costs 3000 ingots: 4000 becomes 1000. It also zeroes the video count and
        // uses one withdrawal, and all three values are saved.
        Assert.True(data.onIngotsWithDraw(0.3f));
        Assert.Equal(1000f, Game.Stored()["IngotsNum"].AsFloat);
        Assert.Equal(0, Game.Stored()["IngotsWithDrawVideoCount"].AsInt);
        Assert.Equal(GameConst.IngotsWithDrawCount - 1, Game.Stored()["IngotsWithDrawCount"].AsInt);
    }

    /// <summary>
    /// Builds a fresh game whose save has the given orchard level, sign count and last sign day.
    /// </summary>
    static GameData SignGame(int level, int count, int time)
    {
        return Game.Load(s =>
        {
            s["OrchardData"]["level"] = new JSONData(level);
            s["SignData"]["SignCount"] = new JSONData(count);
            s["SignData"]["SignTime"] = new JSONData(time);
        });
    }

    [Fact]
    public void SignInFollowsTheVideoCountFromLevelTwentyOnceADayUpToFifteen()
    {
        // These constants are the thresholds the cases below cross: 5 videos a day for a sign-in,
        // and 50 for the fifteenth.
        Assert.Equal(5, GameConst.SignEveryDayVideoCount);
        Assert.Equal(50, GameConst.Sign15DayVideoCount);

        // Level 19 is below the sign-in level, so even 5 videos add nothing.
        GameData data = SignGame(19, 0, Game.OtherDay);
        data.EverydayVideoCount = 5;
        Assert.Equal(0, data.Sign.SignCount);

        data = SignGame(20, 0, Game.OtherDay);
        // At level 20, 4 videos are not enough and 5 sign once. SignTime becomes today, so setting
        // 5 again on the same day adds nothing.
        data.EverydayVideoCount = 4;
        Assert.Equal(0, data.Sign.SignCount);
        data.EverydayVideoCount = 5;
        Assert.Equal(1, data.Sign.SignCount);
        Assert.Equal(Game.Today, data.Sign.SignTime);
        data.EverydayVideoCount = 5;
        Assert.Equal(1, data.Sign.SignCount);

        // With 14 days signed, 5 videos do not give the fifteenth; only 50 do.
        data = SignGame(25, 14, Game.OtherDay);
        data.EverydayVideoCount = 5;
        Assert.Equal(14, data.Sign.SignCount);
        data.EverydayVideoCount = 50;
        Assert.Equal(15, data.Sign.SignCount);

        // 15 is the cap: neither threshold adds a sixteenth day.
        data = SignGame(25, 15, Game.OtherDay);
        data.EverydayVideoCount = 5;
        data.EverydayVideoCount = 50;
        Assert.Equal(15, data.Sign.SignCount);
    }

    [Fact]
    public void OfflineTimeIsMeasuredFromTheLastSaveAndItsCountCappedAtThree()
    {
        // Seconds as saveGameData writes them, so the span is exact.
        GameData data = Game.Load(s => s["LastSaveTime"] = new JSONData(s["LastSaveTime"].AsInt - 7500));
        // 7500 seconds is 2 h 5 min (7200 + 300). The count is 3 here.
        Assert.Equal(new[] { 2, 5, 3 }, new[] { data.OfflineTime.hour, data.OfflineTime.min, data.OfflineTime.count });

        data = Game.Load(s => s["LastSaveTime"] = new JSONData(s["LastSaveTime"].AsInt - 25));
        // 25 seconds shows as 0 h 0 min, with a count of 2.
        Assert.Equal(new[] { 0, 0, 2 }, new[] { data.OfflineTime.hour, data.OfflineTime.min, data.OfflineTime.count });
    }
}

[Collection("InProcessRules")]
public class TaskRuleTests
{
    [Fact]
    public void TaskStateOnlyMovesForward()
    {
        // Needs 5. Claiming before completion does not change the state.
        TaskItem item = new TaskItem { taskNeedNum = 5 };
        item.getAward();
        item.getFinshExtent(4);
        Assert.Equal(enTaskState.NotComplete, item.taskState);
        // Reaching 5 completes the task, and a later lower progress of 0 does not take it back.
        item.getFinshExtent(5);
        Assert.Equal(enTaskState.CompleteNotAward, item.taskState);
        item.getFinshExtent(0);
        Assert.Equal(enTaskState.CompleteNotAward, item.taskState);
        // Only a claim on a completed task gives DoneAward. After that, neither progress nor
        // another claim moves it.
        item.getAward();
        item.getFinshExtent(0);
        item.getAward();
        Assert.Equal(enTaskState.DoneAward, item.taskState);
    }

    [Fact]
    public void MainTaskWalk()
    {
        // The first main tasks need 2, 3 and 3 of fruit 1, then 2 of fruit 2.
        GameData data = Game.Load();
        data.BagData[0].add(2);
        // The stored first main task is marked claimed. With 2 of fruit 1 held, the task shown
        // needs 3 of fruit 1 and is not complete.
        TaskManager tasks = Game.Tasks(t => Game.SetState(t, "MainList", 0, enTaskState.DoneAward));
        TaskItem shown = tasks.checkMainTask();
        Assert.Equal(1, shown.taskNeedID);
        Assert.Equal(3f, shown.taskNeedNum);
        Assert.Equal(enTaskState.NotComplete, shown.taskState);

        // Once 2 of fruit 2 are held, the task shown is the one for fruit 2, and it is complete.
        data.BagData[1].add(2);
        shown = tasks.checkMainTask();
        Assert.Equal(2, shown.taskNeedID);
        Assert.Equal(enTaskState.CompleteNotAward, shown.taskState);

        // When every main task is claimed, the result is a task with taskNeedID 0, not null.
        tasks = Game.Tasks(t => { for (int i = 0; i < t["MainList"].Count; i++) Game.SetState(t, "MainList", i, enTaskState.DoneAward); });
        Assert.Equal(0, tasks.checkMainTask().taskNeedID);
    }

    [Fact]
    public void FruitTaskWalkJudgesUnlockedKinds()
    {
        GameData data = Game.Load();
        // The task lists are rebuilt after Game.Load, so the walk reads the fresh
        // GameData.Instance held in data.
        TaskManager tasks = Game.Tasks(t => { });
        TaskItem shown = tasks.checkFruitTask();
        Assert.Equal(2, shown.taskNeedID);
        Assert.Equal(enTaskState.NotComplete, shown.taskState);

        // The walk reads unlock state live: unlocking bag entry 2 turns the next check to fruit 3,
        // complete, without rebuilding the tasks.
        data.BagData[2].onUnlock();
        shown = tasks.checkFruitTask();
        Assert.Equal(3, shown.taskNeedID);
        Assert.Equal(enTaskState.CompleteNotAward, shown.taskState);

        data.BagData[1].onUnlock();
        // With the first unlock task claimed, the walk moves on to fruit 3.
        tasks = Game.Tasks(t => Game.SetState(t, "UnlockFruit", 0, enTaskState.DoneAward));
        Assert.Equal(3, tasks.checkFruitTask().taskNeedID);

        foreach (BagItemData item in data.BagData) item.onUnlock();
        // After all 11 unlock tasks are claimed, the walk returns null, unlike the main walk.
        tasks = Game.Tasks(t => { for (int i = 0; i < 11; i++) Game.SetState(t, "UnlockFruit", i, enTaskState.DoneAward); });
        Assert.Null(tasks.checkFruitTask());
    }

    [Fact]
    public void TreeTaskWalkJudgesTreesThreeToFive()
    {
        GameData data = Game.Load();
        TaskManager tasks = Game.Tasks(t => { });
        TaskItem shown = tasks.checkTreeTask();
        // A fresh orchard has trees 0 to 2 open, so the first tree task is tree 3, not yet
        // complete.
        Assert.Equal(3, shown.taskNeedID);
        Assert.Equal(enTaskState.NotComplete, shown.taskState);

        // Unlocking tree 3 completes the same task object's check without rebuilding the tasks.
        data.OrchardDataList[3].unlockTree();
        Assert.Equal(enTaskState.CompleteNotAward, tasks.checkTreeTask().taskState);

        data.OrchardDataList[4].unlockTree();
        tasks = Game.Tasks(t => Game.SetState(t, "UnlockTree", 0, enTaskState.DoneAward));
        shown = tasks.checkTreeTask();
        Assert.Equal(4, shown.taskNeedID);
        Assert.Equal(enTaskState.CompleteNotAward, shown.taskState);

        data.OrchardDataList[5].unlockTree();
        // All three tree tasks (trees 3 to 5) are claimed, so the walk returns null.
        tasks = Game.Tasks(t => { for (int i = 0; i < 3; i++) Game.SetState(t, "UnlockTree", i, enTaskState.DoneAward); });
        Assert.Null(tasks.checkTreeTask());
    }

    [Fact]
    public void DailyTaskWalksFollowTheirCounters()
    {
        // Turn tiers 1, 3, 5, 10, 20: with 5 turns and tier 1 claimed, tier 3 is shown complete.
        GameData data = Game.Load();
        // The three daily walks read these counters: 5 turns, 3 videos and 9 tree level-ups.
        data.EverydayTurnCount = 5;
        data.EverydayVideoCount = 3;
        data.EverydayTreeLevelUpCount = 9;
        TaskManager tasks = Game.Tasks(t => Game.SetState(t, "EveryDayTurn", 0, enTaskState.DoneAward));
        TaskItem shown = tasks.checkTurnTask();
        Assert.Equal(3f, shown.taskNeedNum);
        Assert.Equal(enTaskState.CompleteNotAward, shown.taskState);

        // The first video tier needs 1, and 3 videos meet it.
        TaskItem video = tasks.checkVideoTask();
        Assert.Equal(1f, video.taskNeedNum);
        Assert.Equal(enTaskState.CompleteNotAward, video.taskState);
        // The level-up tier shown needs 10, and 9 falls short.
        TaskItem levelUp = tasks.checkLevelUpTask();
        Assert.Equal(10f, levelUp.taskNeedNum);
        Assert.Equal(enTaskState.NotComplete, levelUp.taskState);

        tasks = Game.Tasks(t =>
        {
            foreach (string list in new[] { "EveryDayTurn", "EveryDayVideo", "EveryDayLevelUp" })
                for (int i = 0; i < t[list].Count; i++) Game.SetState(t, list, i, enTaskState.DoneAward);
        });
        // When every tier of all three lists is claimed, each walk returns null.
        Assert.Null(tasks.checkTurnTask());
        Assert.Null(tasks.checkVideoTask());
        Assert.Null(tasks.checkLevelUpTask());
    }

    [Fact]
    public void TaskListsAreRestoredNotDoubled()
    {
        Game.Load();
        JSONNode demand = App.GlobalTable.getTable("StaticOrchardDemand");
        int main = 0;
        // Row 0 of the demand table is skipped; each later row adds its count of main tasks.
        for (int i = 1; i < demand.Count; i++) main += demand[i].Count;

        // Built, then restored on top: the stored lists keep their counts and the claimed state.
        TaskManager tasks = Game.Tasks(t => Game.SetState(t, "MainList", 0, enTaskState.DoneAward));
        // Runs the restore a second time on the already restored manager. The saved counts below
        // show that nothing was appended twice, and the claimed state survives.
        tasks.onInitTaskList();
        tasks.saveTaskData();
        JSONClass stored = Game.Stored("TaskData");
        Assert.Equal(main, stored["MainList"].Count);
        Assert.Equal((int)enTaskState.DoneAward, stored["MainList"][0]["state"].AsInt);
        Assert.Equal(11, stored["UnlockFruit"].Count);
        Assert.Equal(3, stored["UnlockTree"].Count);
        Assert.Equal(GameConst.EverydayTurnCount.Length, stored["EveryDayTurn"].Count);
        Assert.Equal(GameConst.EverydayVideoCount.Length, stored["EveryDayVideo"].Count);
        Assert.Equal(GameConst.EverydayTreeLevelUpCount.Length, stored["EveryDayLevelUp"].Count);
    }
}

[Collection("InProcessRules")]
public class FrameworkRuleTests
{
    /// <summary>
    /// Builds the AD_CLOSE payload for a reward ad, with is_complete set as given.
    /// </summary>
    static JSONObject Close(bool complete)
    {
        JSONObject close = new JSONObject();
        close.AddField("adType", "reward");
        close.AddField("is_complete", complete);
        return close;
    }

    [Fact]
    public void RewardAdCloseRunsTheMatchingCallbackAndReloads()
    {
        // A few steps give the reward ad time to report ready.
        Game.Frames(0.1f);
        AdController ads = AdController.GetInstance();
        Assert.True(ads.rewardAd.AdvPlaIsRead());
        int ok = 0, fail = 0;
        // Showing marks the ad not ready until it reloads.
        ads.ShowRewardAd(j => ok++, e => fail++);
        Assert.False(ads.rewardAd.AdvPlaIsRead());

        // An incomplete close runs only the failure callback, and a few steps later the ad reports
        // ready again.
        App.UIManager.emit("AD_CLOSE", Close(false));
        Assert.Equal(new[] { 0, 1 }, new[] { ok, fail });
        Game.Frames(0.1f);
        Assert.True(ads.rewardAd.AdvPlaIsRead());

        // The stand-in plays the shown ad to its reward a second later.
        Game.Frames(1.1f);
        // The success callback of the show that was closed still runs once, so each callback has
        // run once.
        Assert.Equal(new[] { 1, 1 }, new[] { ok, fail });
    }

    [Fact]
    public void AWatchedRewardVideoIsCounted()
    {
        // The video handler counts into GameData.Instance, so the fresh instance must exist before
        // the ad is shown.
        GameData data = Game.Load();
        Game.Frames(0.1f);
        var answers = new List<KeyValuePair<bool, JSONObject>>();
        Action<bool, JSONObject> answer = (failed, json) => answers.Add(new KeyValuePair<bool, JSONObject>(failed, json));
        platformMgr.Instance.onShowRewardAd(answer, "1", "test");
        // After 1.2 s there is exactly one answer, not failed and complete. Both video counters
        // rise to 1, and the ingot one is already saved.
        Game.Frames(1.2f);
        Assert.Single(answers);
        Assert.False(answers[0].Key);
        Assert.True((bool)answers[0].Value["is_complete"]);
        Assert.Equal(1, data.EverydayVideoCount);
        Assert.Equal(1, data.IngotsWithDrawVideoCount);
        Assert.Equal(1, Game.Stored()["IngotsWithDrawVideoCount"].AsInt);

        platformMgr.Instance.onShowRewardAd(answer, "1", "test");
        // An incomplete close answers failed with null data and leaves both counters at 1.
        App.UIManager.emit("AD_CLOSE", Close(false));
        Assert.True(answers[1].Key);
        Assert.Null(answers[1].Value);
        Assert.Equal(1, data.EverydayVideoCount);
        Assert.Equal(1, data.IngotsWithDrawVideoCount);
        Game.Frames(1.2f);
    }

    [Fact]
    public void LimitIntegerDrawsEachIntegerOfTheRangeAlike()
    {
        // The indices 0 to 2 all occur, so the upper bound is inclusive; a draw of 2 outside the
        // array would throw. An even spread gives about 1000 per value.
        int[] counts = new int[3];
        for (int i = 0; i < 3000; i++)
        {
            counts[App.RandomUtils.limitInteger(0, 2)]++;
        }
        // About 1000 each; rounding a draw gave the two ends about 750.
        Assert.All(counts, c => Assert.InRange(c, 880, 1120));
    }

    [Fact]
    public void RemoteTablesStillCompleteTheInit()
    {
        // The boolean argument lets Activator use a non-public constructor, which gives a table
        // separate from App.GlobalTable.
        GlobalTable table = (GlobalTable)Activator.CreateInstance(typeof(GlobalTable), true);
        int done = 0;
        // The callback is registered before the init runs, so a completed init can be counted.
        table.checkInit(() => done++);
        GlobalConfig.isRemoteJson = true;
        try
        {
            table.initGameTable();
        }
        finally
        {
            // The flag is static, so it is reset even if the init throws, and later tests see
            // local tables again.
            GlobalConfig.isRemoteJson = false;
        }
        // The callback runs exactly once, and the StaticFruit table still loads.
        Assert.Equal(1, done);
        Assert.NotNull(table.getTable("StaticFruit"));
    }

    [Fact]
    public void NativeRepliesReachTheirHandlerOnce()
    {
        MySentManager sent = MySentManager.Instance;
        JSONObject got = null;
        string error = null;
        // The returned key is what a reply must carry in its handler field to reach these
        // callbacks.
        string key = sent.AddMessageHandler(d => got = d, e => error = e);
        string reply = "{\"handler\":\"" + key + "\",\"data\":{\"openid\":\"abc\"}}";
        sent.OnMessageReceive(reply);
        Assert.Equal("abc", got["openid"].str);
        Assert.Null(error);
        // Delivering the same reply again throws, so a handler is removed after its first reply.
        Assert.ThrowsAny<Exception>(() => sent.OnMessageReceive(reply));

        got = null;
        key = sent.AddMessageHandler(d => got = d, e => error = e);
        // A reply with an error field goes to the error callback only, even though it has data.
        sent.OnMessageReceive("{\"handler\":\"" + key + "\",\"error\":\"denied\",\"data\":{}}");
        Assert.Equal("denied", error);
        Assert.Null(got);

        // A reply for a key that was never registered throws.
        Assert.ThrowsAny<Exception>(() => sent.OnMessageReceive("{\"handler\":\"unknown\",\"data\":{}}"));
    }

    [Fact]
    public void ShowWindowClonesTheRegisteredPrefabOnceAndHideWindowHidesIt()
    {
        UIManager ui = App.UIManager;
        // Loaded only so the clone can be told apart from the prefab asset.
        GameObject prefab = Resources.Load<GameObject>(UIResourceDefine.UIPrefabPath + "Common/Await");
        Assert.Null(ui.getWindow(enWinID.WI_Await));

        // Nothing is registered before the first show. showWindow clones the prefab, registers the
        // clone as both created and shown, and returns that same instance on a second show.
        UIWindow window = ui.showWindow(enWinID.WI_Await);
        Assert.IsType<UIAwait>(window);
        Assert.NotSame(prefab, window.gameObject);
        Assert.Same(window, ui.getWindow(enWinID.WI_Await));
        Assert.Same(window, ui.getShowWindow(enWinID.WI_Await));
        Assert.True(window.gameObject.activeSelf);
        Assert.Same(window, ui.showWindow(enWinID.WI_Await));

        // Hiding deactivates the window and takes it off the shown list, but keeps it registered
        // for reuse.
        ui.hideWindow(enWinID.WI_Await);
        Assert.Null(ui.getShowWindow(enWinID.WI_Await));
        Assert.False(window.gameObject.activeSelf);
        Assert.Same(window, ui.getWindow(enWinID.WI_Await));
    }

    [Fact]
    public void HideAllShownWindowKeepsFixedWindowsUnlessIncluded()
    {
        UIManager ui = App.UIManager;
        // The fixture left GameView shown, and later tests look it up the same way.
        UIWindow game = ui.getShowWindow(enWinID.WI_GameView);
        Assert.NotNull(game);
        UIWindow task = ui.showWindow(enWinID.WI_TaskView);

        // false keeps GameView shown and active while TaskView is hidden.
        ui.hideAllShownWindow(false);
        Assert.Same(game, ui.getShowWindow(enWinID.WI_GameView));
        Assert.True(game.gameObject.activeSelf);
        Assert.Null(ui.getShowWindow(enWinID.WI_TaskView));
        Assert.False(task.gameObject.activeSelf);

        // true hides GameView too.
        ui.hideAllShownWindow(true);
        Assert.Null(ui.getShowWindow(enWinID.WI_GameView));
        Assert.False(game.gameObject.activeSelf);

        // Puts GameView back for the tests that follow.
        ui.showWindow(enWinID.WI_GameView);
    }

    [Fact]
    public void TipsArePooledAndReleased()
    {
        UIManager ui = App.UIManager;
        // Removing the tips and then stepping 3 s clears anything queued by earlier tests.
        ui.removeTips();
        Game.Frames(3);

        ui.addTips("one");
        TipsItem item = Game.Tips.m_WaitingMsgList[0];
        Assert.Single(Game.Tips.m_WaitingMsgList);
        Assert.True(item.gameObject.activeSelf);
        Assert.Equal("one", Game.LastTip());

        // After 2.2 s the tip leaves the waiting list and its object is deactivated.
        Game.Frames(2.2f);
        Assert.Empty(Game.Tips.m_WaitingMsgList);
        Assert.False(item.gameObject.activeSelf);

        ui.addTips("two");
        // The next tip reuses the same pooled object, and removeTips releases it at once.
        Assert.Same(item, Game.Tips.m_WaitingMsgList[0]);
        Assert.True(item.gameObject.activeSelf);
        ui.removeTips();
        Assert.Empty(Game.Tips.m_WaitingMsgList);
        Assert.False(item.gameObject.activeSelf);
    }
}

/// <summary>Views run in process on the no-market build's paths, restored to the market build after.</summary>
[Collection("InProcessRules")]
public class ViewRuleTests
{
    [Fact]
    public void TheWheelStopsInTheSectorItDrew()
    {
        Game.Load();
        // Both the flag and the open wheel are restored in the finally block even if an assertion
        // fails.
        GlobalConfig.isMarketAPK = false;
        UIWindow wheel = App.UIManager.showWindow(enWinID.WI_TurnView);
        try
        {
            Game.Frames(0.1f);
            for (int i = 0; i < 10; i++)
            {
                // Invokes the start button's onClick directly, then steps 6 s for the spin to
                // stop.
                wheel.transform.Find("m_startTurnBtn").GetComponent<Button>().onClick.Invoke();
                Game.Frames(6);
                // The stand-in's eCPM (40) draws the first sector, 30 to 90 degrees.
                Assert.InRange(wheel.transform.Find("m_turn").localEulerAngles.z, 29.9f, 90.1f);
                // Hides WI_AwardView so that every round begins the same way.
                App.UIManager.hideWindow(enWinID.WI_AwardView);
            }
        }
        finally
        {
            GlobalConfig.isMarketAPK = true;
            App.UIManager.hideWindow(enWinID.WI_TurnView);
        }
    }

    [Fact]
    public void TheClickDrawNodeStaysHiddenWhenTheServerTurnsItOff()
    {
        // Acts on a copy, so the live GameView node keeps its state.
        GameObject node = App.UIManager.getShowWindow(enWinID.WI_GameView).transform.Find("ClickDrawNode").gameObject;
        GameObject copy = UnityEngine.Object.Instantiate(node);
        GlobalConfig.isMarketAPK = false;
        GameConst.ServerClickAwardState = false;
        try
        {
            // Set active, then one pass of frames; with ServerClickAwardState off, the copy has
            // turned itself off again.
            copy.SetActive(true);
            Game.Frames(0.1f);
            Assert.False(copy.activeSelf);
        }
        finally
        {
            GlobalConfig.isMarketAPK = true;
            GameConst.ServerClickAwardState = true;
            // Restores both static flags and destroys the copy so that later tests see the market
            // build.
            UnityEngine.Object.Destroy(copy);
        }
    }
}
