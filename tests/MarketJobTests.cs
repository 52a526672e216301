// One test a job of the default (market) build, run through the console host from a fresh save
// and read from its screen and its save; the refusals are grouped in one test.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Runs the console host through Host on scripts of clicks, waits and screen dumps, then checks the
/// printed screens and the saved PlayerPrefs JSON. Each test owns one Host, so its prefs file
/// carries over only between runs inside that test. When a test needs a particular state, it runs
/// once, edits the save through the Host.Save setter and runs again with "wait 4", so loading ends
/// before any click. Screens cuts one run's output into dumps, Get and Num read a "path: value"
/// line from a dump, and LastTip reads the newest tip.
/// </summary>
public class MarketJobTests
{
    /// <summary>
    /// Head opens the withdrawal window (the dump after it shows WithDrawView), Draw asks to
    /// withdraw the selected gear, and LevelUp0 pays money to raise tree 0 by one level.
    /// </summary>
    const string Head = "click GameView/m_headNode/m_clickBtn";
    const string Draw = "click WithDrawView/m_redBagWithDrawBtn";
    const string LevelUp0 = "click GameView/TreeAry0/m_unlockNode/m_moneyLevelUpBtn";

    // Runs the script and splits its output into screens (each starts with the first shown window).
    static string[] Screens(Host host, string script, bool strict = true)
    {
        // Run appends "quit", so the host exits after the last command and all of its output is
        // returned.
        string output = host.Run(script);
        if (strict)
        {
            // A click on a button that is not active prints "no such active button" instead of
            // stopping the host, so strict runs fail on any such line; tests that expect a refused
            // click pass false.
            Assert.DoesNotContain("no such active button", output);
        }
        // The lookahead keeps each "[LoadingView]" or "[GameView]" header at the start of its
        // piece, and text before the first header is dropped. Lines printed by commands after a
        // dump stay on that dump's piece, so a failed click after the last "screen" ends the last
        // screen.
        return Regex.Split(output, @"(?m)^(?=\[(?:LoadingView|GameView)\]\r?$)").Where(s => s.StartsWith("[")).ToArray();
    }

    static string Get(string screen, string path)
    {
        // The path is matched from the line start and must be followed directly by ": ", so
        // "GameView/m_orchardLevel" does not match "GameView/m_orchardLevelUpNode/..."; any
        // trailing \r is left out of the value.
        Match m = Regex.Match(screen, "(?m)^" + Regex.Escape(path) + @": (.*?)\r?$");
        // The failure message carries the whole screen, so a missing path shows what was printed
        // instead.
        Assert.True(m.Success, path + " is not on the screen:\n" + screen);
        return m.Groups[1].Value;
    }

    static float Num(string screen, string path)
    {
        // Invariant culture, so "0.50" parses as 0.5 whatever the machine's locale.
        return float.Parse(Get(screen, path), CultureInfo.InvariantCulture);
    }

    static float Money(string screen) => Num(screen, "GameView/m_moneyNum");
    static float Red(string screen) => Num(screen, "GameView/m_redBagNode/m_redNum");

    // The newest tip: tips are added last under the tips window.
    static string LastTip(string screen)
    {
        // Last() throws on a screen with no tip line, which fails the calling test.
        return Regex.Matches(screen, @"(?m)^UITips/.*msgLabel: (.*?)\r?$").Last().Groups[1].Value;
    }

    /// <summary>
    /// Index i of the saved tree array is the tree shown as GameView/TreeAry{i}; for example,
    /// planting on TreeAry1 sets Tree(save, 1)["fruitID"].
    /// </summary>
    static JsonNode Tree(JsonObject save, int i) => save["OrchardData"]["array"][i];

    [Fact]
    public void Start_LoadsGameViewAndTheGuideHarvestsIntoTheAwardWindow()
    {
        using (var host = new Host())
        {
            // Five dumps: loading at 1 s, the game with the guide at 4 s, after two guide steps,
            // after the fifth step, and after drawing the award.
            string[] s = Screens(host, "wait 1\nscreen\nwait 3\nscreen\n"
                + "click GuideView/m_guideView0/GuideBtn\nclick GuideView/m_guideView1/GuideBtn\nscreen\n"
                + "click GuideView/m_guideView2/GuideBtn\nclick GuideView/m_guideView3/GuideBtn\nclick GuideView/m_guideView4/GuideBtn\nscreen\n"
                + "click AwardView/m_drawBtn\nwait 1\nscreen");
            // One second in, loading is part way, so the bar lies strictly between empty and full.
            Assert.InRange(Num(s[0], "LoadingView/m_progressBar"), 0.1f, 0.9f);
            Assert.DoesNotContain("[LoadingView]", s[1]);
            Assert.Contains("GameView/m_moneyNum: 20000\n", s[1]);
            Assert.Contains("GameView/m_redBagNode/m_redNum: 0\n", s[1]);
            Assert.Contains("GameView/m_orchardLevelUpNode/m_orchardLevel: <size=50>2</size>级果园", s[1]);
            Assert.Contains("GameView/m_orchardLevelUpNode/m_fruitItems0/m_progress: 0/2", s[1]);
            // m_orchardLevel is the sum of tree levels: three open trees at level 1 give 3.
            Assert.Contains("GameView/m_orchardLevel: 3\n", s[1]);
            for (int i = 0; i < 6; i++)
            {
                // Only trees 0 to 2 are open on a fresh game; their buttons show 2, the level the
                // next upgrade reaches.
                Assert.Equal(i < 3, s[1].Contains("GameView/TreeAry" + i + "/m_unlockNode/m_moneyBtnLevel: 2"));
            }
            Assert.Contains("[GuideView]", s[1]);
            Assert.Contains("[PlantTerrView]", s[2]);
            // The fifth step harvests the strawberry: the guide closes on the award window.
            Assert.DoesNotContain("[GuideView]", s[3]);
            // The strawberry pays a fixed 50 money and a red bag that varies within 10 to 20, so
            // the red bag is read back rather than fixed.
            Assert.Equal("50", Get(s[3], "AwardView/m_awardItemAry0/m_awardNum"));
            float red = Num(s[3], "AwardView/m_awardItemAry1/m_awardNum");
            Assert.InRange(red, 10, 20);
            // 20000 + 50 once the award is drawn.
            Assert.Equal(20050, Money(s[4]));
            Assert.Equal(red, Red(s[4]));
            Assert.Contains("GameView/n_taskNode/m_undoneNode/m_undoneContent: 草莓1/2", s[4]);
            // The guide counts as done in the save, so a later start skips it.
            Assert.False((bool)host.Save["FirstGame"]);
        }
    }

    [Fact]
    public void Plant_ShowsTheCountdownAndOnceRipeTheHarvestPaysOnDraw()
    {
        using (var host = new Host())
        {
            // The first run only builds a save past the guide, which the test then edits.
            host.Run(Host.Guide);
            JsonObject save = host.Save;
            // Marks cherry (bag entry 1, list item_1) as already unlocked, so it can be planted
            // without buying it.
            save["BagData"][1]["Unlock"] = true;
            host.Save = save;
            // wait 12: the next save (the 10 s money) stores the planted tree.
            string[] s = Screens(host, "wait 4\nclick GameView/TreeAry1/m_unlockNode/m_addFruitBtn\nscreen\n"
                + "click PlantTerrView/m_listView/content/item_1/m_plantBtn\nscreen\nwait 12");
            for (int i = 0; i < 12; i++)
            {
                // The plant list shows 12 items, item_0 to item_11.
                Get(s[0], "PlantTerrView/m_listView/content/item_" + i + "/m_name");
            }
            Assert.Equal("樱桃树", Get(s[0], "PlantTerrView/m_listView/content/item_1/m_name"));
            Assert.DoesNotContain("[PlantTerrView]", s[1]);
            // Cherries grow 2 minutes (the saved time is in whole seconds of a float, hence the slack).
            string[] left = Get(s[1], "GameView/TreeAry1/m_unlockNode/m_progressValue").Split(':');
            // The countdown is "m:ss"; 2 minutes is 120 s, and 1 to 200 leaves room for the saved
            // time's rounding.
            Assert.InRange(int.Parse(left[0]) * 60 + int.Parse(left[1]), 1, 200);

            save = host.Save;
            // The tree stores fruitID = list index + 1: item_1 is 2 and item_0 (strawberry) is 1.
            Assert.Equal(2, (int)Tree(save, 1)["fruitID"]);
            // Back-dating the planting by 600 s, well past cherry's 2 minutes, makes the fruit
            // ripe on the next start.
            Tree(save, 1)["plantingTime"] = (int)Tree(save, 1)["plantingTime"] - 600;
            host.Save = save;
            s = Screens(host, "wait 4\nscreen\nclick GameView/TreeAry1/m_unlockNode/m_takeBtn\nscreen\nclick AwardView/m_drawBtn\nwait 1\nscreen");
            Assert.DoesNotContain("TreeAry1/m_unlockNode/m_progressValue", s[0]);
            Assert.Equal("80", Get(s[1], "AwardView/m_awardItemAry0/m_awardNum"));
            float red = Num(s[1], "AwardView/m_awardItemAry1/m_awardNum");
            Assert.InRange(red, 15, 30);
            // s[1] is the award window before the draw, so the draw adds exactly 80 to the money
            // shown there.
            Assert.Equal(Money(s[1]) + 80, Money(s[2]));
            Assert.Equal(Red(s[1]) + red, Red(s[2]));
            save = host.Save;
            // A harvested tree is emptied (fruitID -1) and the cherry moves into the bag.
            Assert.Equal(-1, (int)Tree(save, 1)["fruitID"]);
            Assert.Equal(1, (int)save["BagData"][1]["Number"]);
        }
    }

    [Fact]
    public void UnlockFruit_WithMoneySpendsItsPriceAndPaysItsRedBag()
    {
        using (var host = new Host())
        {
            // Non-strict, as the final click is expected to find cherry's unlock button gone.
            string[] s = Screens(host, Host.Guide + "\nscreen\nclick GameView/TreeAry1/m_unlockNode/m_addFruitBtn\n"
                + "click PlantTerrView/m_listView/content/item_1/m_unlockBtn\nscreen\nclick UnlockTreeView/m_moneyBtn\nwait 1\nscreen\n"
                + "click PlantTerrView/m_listView/content/item_1/m_unlockBtn", false);
            Assert.Equal("樱桃", Get(s[1], "UnlockTreeView/m_treeName"));
            Assert.Equal("2分钟", Get(s[1], "UnlockTreeView/m_growTime"));
            Assert.Equal("80", Get(s[1], "UnlockTreeView/m_moneyAward"));
            Assert.Equal("20", Get(s[1], "UnlockTreeView/m_redBagAward"));
            Assert.Equal("1000解锁", Get(s[1], "UnlockTreeView/m_moneySpend"));
            Assert.DoesNotContain("[UnlockTreeView]", s[2]);
            // 20050 after the guide, minus cherry's 1000 price.
            Assert.Equal(19050, Money(s[2]));
            Assert.Equal(Red(s[0]) + 20, Red(s[2]));
            // The list refreshed: cherry's unlock button is gone.
            Assert.EndsWith("no such active button: PlantTerrView/m_listView/content/item_1/m_unlockBtn\n", s[2]);
            Assert.True((bool)host.Save["BagData"][1]["Unlock"]);
        }
    }

    [Fact]
    public void UnlockTree_WithMoneyOpensTheTreeAtLevelOne()
    {
        using (var host = new Host())
        {
            string[] s = Screens(host, Host.Guide + "\nclick GameView/TreeAry3/m_lockNode/m_UnlockBtn\nscreen\nclick UnlockOrchardView/m_moneyBtn\nscreen");
            Assert.Equal("2000解锁", Get(s[0], "UnlockOrchardView/m_moneySpend"));
            Assert.DoesNotContain("[UnlockOrchardView]", s[1]);
            // 20050 minus the 2000 shown on the unlock window.
            Assert.Equal(18050, Money(s[1]));
            Assert.Equal("2", Get(s[1], "GameView/TreeAry3/m_unlockNode/m_moneyBtnLevel"));
            // The new tree starts at level 1, raising the level sum from 3 to 4.
            Assert.Equal("4", Get(s[1], "GameView/m_orchardLevel"));
            // The saved "unlock" flag is true while a tree is locked, so opening tree 3 clears it.
            Assert.False((bool)Tree(host.Save, 3)["unlock"]);
        }
    }

    [Fact]
    public void TreeLevelUp_WithMoneySpendsLevelPlus100()
    {
        using (var host = new Host())
        {
            string[] s = Screens(host, Host.Guide + "\n" + LevelUp0 + "\nscreen");
            // A tree at level L costs L + 100 to raise: level 1 costs 101, and the button then
            // asks 102 for level 2.
            Assert.Equal(20050 - 101, Money(s[0]));
            Assert.Equal("3", Get(s[0], "GameView/TreeAry0/m_unlockNode/m_moneyBtnLevel"));
            Assert.Equal("102", Get(s[0], "GameView/TreeAry0/m_unlockNode/m_moneyBtnSpend"));
            Assert.Equal("4", Get(s[0], "GameView/m_orchardLevel"));
            // The day's level-up task counts this upgrade as 1 of 10.
            Assert.Equal("升级1/10次果树", Get(s[0], "GameView/n_taskNode/m_undoneNode/m_undoneContent"));
            // The save keeps the real level 2, one below the button's 3.
            Assert.Equal(2, (int)Tree(host.Save, 0)["level"]);
        }
    }

    [Fact]
    public void OrchardLevelUp_ShowsTheDemandAndLevelsByItselfWhenMet()
    {
        using (var host = new Host())
        {
            string[] s = Screens(host, Host.Guide + "\nclick GameView/m_orchardLevelUpNode/m_orchardLevelBtn\nscreen");
            // The guide's one strawberry against a demand of 2 gives 1/2 and a bar of 0.50.
            Assert.Equal("1/2", Get(s[0], "GameView/m_orchardLevelUpNode/m_fruitItems0/m_progress"));
            Assert.Equal("草莓*2", Get(s[0], "OrchardLevelUpView/fruitArry0/m_fruitName"));
            Assert.Equal("0.50", Get(s[0], "OrchardLevelUpView/fruitArry0/m_progressBar"));
            Assert.Equal("土地等级*3", Get(s[0], "OrchardLevelUpView/fruitArry3/m_fruitName"));
            Assert.Equal("100", Get(s[0], "OrchardLevelUpView/m_redBtnTExt"));

            JsonObject save = host.Save;
            // Meeting the strawberry demand in the save lets the next start raise the orchard
            // without a click.
            save["BagData"][0]["Number"] = 2;
            host.Save = save;
            s = Screens(host, "wait 4\nscreen");
            // The saved level goes 1 to 2 while the header shows one more, 3.
            Assert.Contains("GameView/m_orchardLevelUpNode/m_orchardLevel: <size=50>3</size>级果园", s[0]);
            Assert.Equal("0/3", Get(s[0], "GameView/m_orchardLevelUpNode/m_fruitItems0/m_progress"));
            // The level-up pays the 100 red bag shown on the window, on top of the edited save's
            // amount.
            Assert.Equal((float)save["RedBagNum"] + 100, Red(s[0]));
            save = host.Save;
            Assert.Equal(2, (int)save["OrchardData"]["level"]);
            // The demanded strawberries are taken out of the bag.
            Assert.Equal(0, (int)save["BagData"][0]["Number"]);
        }
    }

    [Fact]
    public void TaskNode_ShowsTheDoneTaskAndItsClaimPaysOnlineCoefficientTimes15Once()
    {
        using (var host = new Host())
        {
            // Non-strict: the second claim click is expected to find the done button gone.
            string[] s = Screens(host, Host.Guide + "\nclick GameView/TreeAry3/m_lockNode/m_UnlockBtn\nclick UnlockOrchardView/m_moneyBtn\nscreen\n"
                + "click GameView/n_taskNode/m_doneNode/m_doneBtn\nscreen\nclick GameView/n_taskNode/m_doneNode/m_doneBtn", false);
            // Tree 3 open: the task 解锁3级果树 is done; the coefficient is 30 + summed levels 4.
            Assert.Equal("+510", Get(s[0], "GameView/n_taskNode/m_doneNode/m_doneContnet"));
            Assert.Equal(18050, Money(s[0]));
            // 18050 + 510; the claim pays once, as the next task replaces the done one.
            Assert.Equal(18560, Money(s[1]));
            Assert.Equal("解锁4级果树", Get(s[1], "GameView/n_taskNode/m_undoneNode/m_undoneContent"));
            Assert.DoesNotContain("m_doneContnet", s[1]);
            Assert.EndsWith("no such active button: GameView/n_taskNode/m_doneNode/m_doneBtn\n", s[1]);
        }
    }

    [Fact]
    public void WithDraw_GearsConditionsRefusalsWithdrawalsAndRecordList()
    {
        using (var host = new Host())
        {
            // Six dumps: the game, the withdrawal window, a refused draw at level 1, selecting
            // gear 2 too early, selecting gear 5 after 2.1 s, and the record list.
            string[] s = Screens(host, Host.Guide + "\nscreen\n" + Head + "\nscreen\n" + Draw + "\nscreen\n"
                + "click WithDrawView/m_gearAry/m_gear2\nscreen\nwait 2.1\nclick WithDrawView/m_gearAry/m_gear5\nscreen\n"
                + "click WithDrawView/m_recordBtn\nscreen");
            Assert.Equal(Get(s[0], "GameView/m_redBagNode/m_redNum"), Get(s[1], "WithDrawView/m_redBagNum"));
            // Gear 1 needs orchard level 2 against the saved level 1: 1/2, bar 0.50.
            Assert.Equal("1/2", Get(s[1], "WithDrawView/m_conAry/m_con1/Slider/Text"));
            Assert.Equal("0.50", Get(s[1], "WithDrawView/m_conAry/m_con1/Slider"));
            Assert.Equal("条件不足,无法提现", LastTip(s[2]));
            Assert.Equal("请先提现前一档位", LastTip(s[3]));
            // After the 2.1 s wait only one line with this tip is on the screen.
            Assert.Single(Regex.Matches(s[4], "msgLabel: 请先提现前一档位"));
            Assert.Contains("[WithDrawRecordView]", s[5]);
            Assert.False((bool)host.Save["RedBagWithDrawData"]["Draw1"]);

            // Orchard level 3 (past gear 1's 2): gear 1 is withdrawn, greyed (its count tip hidden)
            // and gear 2 selected, which still refuses below level 5.
            JsonObject save = host.Save;
            save["OrchardData"]["level"] = 3;
            host.Save = save;
            // Four dumps: the window with gear 1 met, after withdrawing gear 1, selecting gear 1
            // again, and drawing gear 2 at level 3.
            s = Screens(host, "wait 4\n" + Head + "\nscreen\n" + Draw + "\nscreen\nclick WithDrawView/m_gearAry/m_gear1\nscreen\n" + Draw + "\nscreen");
            // The saved level, not the header's, is measured: 3 against 2 gives 3/2 and a bar
            // clamped to 1.00.
            Assert.Equal("3/2", Get(s[0], "WithDrawView/m_conAry/m_con1/Slider/Text"));
            Assert.Equal("1.00", Get(s[0], "WithDrawView/m_conAry/m_con1/Slider"));
            Assert.DoesNotContain("m_gear1/countTip", s[1]);
            Assert.Contains("m_gear2/countTip", s[1]);
            Assert.DoesNotContain("m_con1/", s[1]);
            Assert.Equal("3/5", Get(s[1], "WithDrawView/m_conAry/m_con2/Slider/Text"));
            // Gear 2 needs level 5: 3/5 = 0.60.
            Assert.Equal("0.60", Get(s[1], "WithDrawView/m_conAry/m_con2/Slider"));
            Assert.Equal("该金额已经提现", LastTip(s[2]));
            Assert.Equal("条件不足,无法提现", LastTip(s[3]));
            save = host.Save;
            Assert.True((bool)save["RedBagWithDrawData"]["Draw1"]);
            // The withdrawal stores the day of the month, which the next gear compares against.
            Assert.Equal(DateTime.Now.Day, (int)save["RedBagWithDrawData"]["Draw1Time"]);

            // Level 6 (past gear 2's 5): gear 2 waits for the next day after gear 1, then is withdrawn
            // and gear 3 shows.
            save["OrchardData"]["level"] = 6;
            host.Save = save;
            s = Screens(host, "wait 4\n" + Head + "\n" + Draw + "\nscreen");
            Assert.Equal("请于次日提现", LastTip(s[0]));
            save = host.Save;
            // Game.OtherDay makes the stored day differ from today's, so gear 2 is allowed on this
            // run.
            save["RedBagWithDrawData"]["Draw1Time"] = Game.OtherDay;
            host.Save = save;
            s = Screens(host, "wait 4\n" + Head + "\n" + Draw + "\nscreen");
            // Gear 3 needs level 20: 6/20 = 0.30.
            Assert.Equal("6/20", Get(s[0], "WithDrawView/m_conAry/m_con3/Slider/Text"));
            Assert.Equal("0.30", Get(s[0], "WithDrawView/m_conAry/m_con3/Slider"));
            Assert.True((bool)host.Save["RedBagWithDrawData"]["Draw2"]);
        }
    }

    [Fact]
    public void Money_GrowsByOnlineCoefficientAfter10SecondsAndEvery30()
    {
        using (var host = new Host())
        {
            // GameView opens at about 3.4 s; the coefficient is 30 + summed tree levels 3.
            string[] s = Screens(host, "wait 13\nscreen\nwait 1.5\nscreen\nwait 28\nscreen\nwait 2\nscreen");
            // 30 + 3 = 33 a count; the first count comes about 10 s after the 3.4 s open (between
            // the 13 s and 14.5 s dumps), and the next about 30 s later (between 42.5 s and 44.5
            // s).
            Assert.Equal(new float[] { 20000, 20033, 20033, 20066 }, s.Select(Money));
        }
    }

    [Fact]
    public void OfflineAward_OpensAfter20MinutesOnALaterStartWithTheTimeAwayAndPaysOnDraw()
    {
        using (var host = new Host())
        {
            host.Run(Host.Guide);
            JsonObject save = host.Save;
            // 8400 s is 2 h 20 min away.
            save["LastSaveTime"] = (int)save["LastSaveTime"] - 8400;
            host.Save = save;
            // The window must be absent at 1199 s and present at 1205 s, pinning its opening to
            // about 20 minutes after start.
            string[] s = Screens(host, "wait 1199\nscreen\nwait 6\nscreen\nclick OffLineAwardView/m_drawBtn\nwait 1\nscreen");
            Assert.DoesNotContain("[OffLineAwardView]", s[0]);
            // Away 2 h 20 min (saved times are whole seconds of a float: up to two minutes more).
            Match away = Regex.Match(Get(s[1], "OffLineAwardView/m_offlineTime"), @"^您已离线2小时(\d+)分钟$");
            Assert.True(away.Success);
            Assert.InRange(int.Parse(away.Groups[1].Value), 20, 23);
            // Three counts of the coefficient 33.
            Assert.Equal("+99", Get(s[1], "OffLineAwardView/m_offlineAward"));
            Assert.DoesNotContain("[OffLineAwardView]", s[2]);
            Assert.Equal(Money(s[1]) + 99, Money(s[2]));
        }
    }

    [Fact]
    public void Restart_KeepsProgressAndAnotherDayResetsTheDailyCounters()
    {
        using (var host = new Host())
        {
            // Each later start raises tree 0 once, so the screen shows the day's level-up count.
            const string Level = "wait 4\n" + LevelUp0 + "\nscreen";
            string[] s = Screens(host, Host.Guide + "\n" + LevelUp0 + "\nclick GameView/TreeAry1/m_unlockNode/m_addFruitBtn\n"
                + "click PlantTerrView/m_listView/content/item_0/m_plantBtn\nscreen");
            // A second start in the same day: progress is compared with the last dump of the first
            // run.
            string[] after = Screens(host, "wait 4\nscreen\n" + LevelUp0 + "\nscreen");
            Assert.DoesNotContain("[GuideView]", after[0]);
            foreach (string path in new[] { "GameView/m_moneyNum", "GameView/m_redBagNode/m_redNum", "GameView/m_orchardLevel",
                "GameView/TreeAry0/m_unlockNode/m_moneyBtnLevel", "GameView/m_orchardLevelUpNode/m_fruitItems0/m_progress" })
            {
                Assert.Equal(Get(s[0], path), Get(after[0], path));
            }
            Assert.Equal("草莓1/2", Get(after[0], "GameView/n_taskNode/m_undoneNode/m_undoneContent"));
            // The day's level-up count goes on from the first start on the same day.
            Assert.Equal("升级2/10次果树", Get(after[1], "GameView/n_taskNode/m_undoneNode/m_undoneContent"));

            JsonObject save = host.Save;
            // A different saved day makes the next start reset the daily counters, so the count
            // restarts at 1.
            save["SaveDay"] = Game.OtherDay;
            host.Save = save;
            s = Screens(host, Level);
            Assert.Equal("升级1/10次果树", Get(s[0], "GameView/n_taskNode/m_undoneNode/m_undoneContent"));
            // The start writes today's day of the month back as SaveDay, so the following start on
            // the same day goes on counting.
            Assert.Equal(DateTime.Now.Day, (int)host.Save["SaveDay"]);
            s = Screens(host, Level);
            Assert.Equal("升级2/10次果树", Get(s[0], "GameView/n_taskNode/m_undoneNode/m_undoneContent"));

            // The strawberry planted just before quitting is still on tree 1.
            Assert.Equal(1, (int)Tree(host.Save, 1)["fruitID"]);
        }
    }

    [Fact]
    public void Refusals_ShowTheirTipsAndSpendNothing()
    {
        using (var host = new Host())
        {
            host.Run(Host.Guide);
            JsonObject save = host.Save;
            // 100 money is below the 101 of tree 0's upgrade and every price on these screens, so
            // each money step is refused.
            save["MoneyNum"] = 100;
            Tree(save, 1)["fruitID"] = 12;
            // Planting at the last save time leaves tree 1 growing, so its speed-up button is
            // shown.
            Tree(save, 1)["plantingTime"] = (int)save["LastSaveTime"];
            Tree(save, 2)["level"] = 20;
            host.Save = save;
            // Each step alternates the two tips, so the newest tip is the step's own.
            string[] s = Screens(host, "wait 4\n"
                + "click GameView/TreeAry2/m_unlockNode/m_VideoLevelUpBtn\nscreen\n"
                + LevelUp0 + "\nscreen\n"
                + "click GameView/TreeAry1/m_unlockNode/m_speedUpBtn\nclick OrchardSpeedUpView/m_speedUpBtn\nscreen\nclick OrchardSpeedUpView/Close\n"
                + "click GameView/TreeAry3/m_lockNode/m_UnlockBtn\nclick UnlockOrchardView/m_moneyBtn\nscreen\n"
                + "click UnlockOrchardView/m_videoBtn\nscreen\nclick UnlockOrchardView/Close\n"
                + "click GameView/TreeAry0/m_unlockNode/m_addFruitBtn\nclick PlantTerrView/m_listView/content/item_1/m_unlockBtn\n"
                + "click UnlockTreeView/m_moneyBtn\nscreen\nclick UnlockTreeView/m_videoBtn\nscreen\n"
                + "click GameView/m_turnBtn\nclick GameView/m_TaskBtn\nclick GameView/m_popRedBagBtn\nclick GameView/m_onlineAwardBtn\n"
                + "click GameView/m_cheatsBtn\nclick GameView/m_redBagNode/m_drawBtn", false);
            // One tip for each of the seven dumps: ad-backed steps and money steps alternate,
            // starting with the video level-up.
            string[] tips = { "功能暂未开放", "钞票不足", "功能暂未开放", "钞票不足", "功能暂未开放", "钞票不足", "功能暂未开放" };
            Assert.Equal(tips, s.Select(LastTip));
            // Every refusal leaves the 100 money untouched.
            Assert.All(s, screen => Assert.Equal(100, Money(screen)));
            // The market build hides the ad features' buttons (and only those are missing).
            Assert.Equal(6, Regex.Matches(s[6], "no such active button: GameView/").Count);
            // The six clicks after the last dump are the only misses, and all of them are GameView
            // buttons.
            Assert.Equal(6, Regex.Matches(string.Concat(s), "no such active button").Count);
            save = host.Save;
            Assert.Equal(100, (float)save["MoneyNum"]);
            Assert.Equal(1, (int)Tree(save, 0)["level"]);
            // Tree 3 stays locked and cherry stays unbought after the refused unlocks.
            Assert.True((bool)Tree(save, 3)["unlock"]);
            Assert.False((bool)save["BagData"][1]["Unlock"]);
        }
    }
}
