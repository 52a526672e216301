// Job tests of the other build (--no-market): each job run through the host from a fresh save.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test drives the game through Host.Run scripts of click, wait and screen lines, then checks
/// the text dumps and the saved JSON. The helpers here are also used by PlayRuleTests.
/// </summary>
public class NoMarketJobTests
{
    /// <summary>Login with the agreement ticked on a saved game (no guide), until GameView shows.</summary>
    public const string In = "click LoginView/m_agreeBtn\nclick LoginView/m_loginBtn\nwait 5\n";

    /// <summary>Changes the saved game.</summary>
    internal static void Edit(Host host, Action<JsonObject> change)
    {
        // Edit reads the save, lets the callback change that object in place, then assigns it
        // back. Callers run it between two Run calls, after a first run has made a save, and the
        // following Run is checked against the edited fields.
        JsonObject save = host.Save;
        change(save);
        host.Save = save;
    }

    /// <summary>The screens an output holds, one per `screen` in game (GameView is always listed first).</summary>
    public static string[] Screens(string output)
    {
        // Splitting on the GameView header and skipping the first piece drops whatever came before
        // the first screen, so index 0 is the first screen. Each piece runs to the next header, so
        // windows dumped after GameView in that screen stay in it. For
        // "a[GameView]\nb[GameView]\nc" the result is ["b", "c"].
        return output.Split("[GameView]\n").Skip(1).ToArray();
    }

    /// <summary>
    /// Reads the first money line only, and only its digits. With no such line the group is empty
    /// and int.Parse throws, failing the calling test.
    /// </summary>
    public static int Money(string screen)
    {
        return int.Parse(Regex.Match(screen, @"GameView/m_moneyNum: (\d+)").Groups[1].Value);
    }

    /// <summary>
    /// The part is escaped so headers such as "[WithDrawView]" count literally rather than as a
    /// character class. Matches don't overlap.
    /// </summary>
    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    /// <summary>
    /// Covers the agreement tip, the two text windows, server choice, a first start with loading
    /// and the guide, a second start without the guide, and clearing data.
    /// </summary>
    [Fact]
    public void Login()
    {
        using (var host = new Host())
        {
            // The run is split on the LoginView header, so s[0] is the text before the first
            // screen. s[1] to s[6] are the six screens: the unticked login at once, 1.5 s and 2 s
            // later, the user agreement, the privacy policy, and the three server choices.
            string[] s = host.Run("click LoginView/m_loginBtn\nscreen\nwait 1.5\nscreen\nwait 0.5\nscreen\n"
                + "click LoginView/m_userAgreementBtn\nscreen\nclick UserAgreementView/Close\n"
                + "click LoginView/m_privacyPolicyBtn\nscreen\nclick PrivacyPolicyView/Close\n"
                + "click LoginView/select0\nclick LoginView/select1\nclick LoginView/select2\nscreen", true).Split("[LoginView]\n");
            Assert.Contains("LoginView/m_agreeTips/Text", s[1]);
            Assert.Contains("LoginView/m_agreeTips/Text", s[2]);
            // The tip still shows at 1.5 s but is gone by 2 s after the refused login.
            Assert.DoesNotContain("LoginView/m_agreeTips/Text", s[3]);
            // Without the agreement ticked, no screen of this run reaches loading.
            Assert.DoesNotContain("[LoadingView]", string.Join("", s));
            Assert.Matches(@"UserAgreementView/m_contentText: [^\[]*外婆的森林", s[4]);
            Assert.Matches(@"PrivacyPolicyView/m_contentText: [^\[]*外婆的森林", s[5]);
            // Both texts must have the {gamename} placeholder filled in.
            Assert.DoesNotContain("{gamename}", s[4] + s[5]);
            // The three tips come out in click order, one per server choice.
            Assert.Contains("msgLabel: 选择正式服\nUITips/m_tipsItem(Clone)/msgLabel: 选择测试服\nUITips/m_tipsItem(Clone)/msgLabel: 选择本地服", s[6]);

            // Screens are taken at 1 s and 4 s after a ticked login, then after the guide script.
            // The regex below needs a loading progress of at least 0.1 and below 1.
            string start = host.Run("click LoginView/m_agreeBtn\nclick LoginView/m_loginBtn\nwait 1\nscreen\nwait 3\nscreen\n" + Host.Guide + "\nscreen", true);
            Assert.Matches(@"\[LoadingView\]\nLoadingView/m_progressBar: 0\.[1-9]", start);
            Assert.Contains("[GuideView]", start);
            // A fresh game ends the guide with 20050 money, which DailyTasks also starts from.
            Assert.Contains("GameView/m_moneyNum: 20050", start);

            // In logs into the saved game, so money carries over and the guide must not come back.
            string again = host.Run(In + "screen", true);
            Assert.Contains("GameView/m_moneyNum: 20050", again);
            Assert.DoesNotContain("[GuideView]", again);

            // clearData must drop both saved keys from the prefs.
            host.Run("click LoginView/clearData", true);
            Assert.False(host.ReadPrefs().ContainsKey("ForestData"));
            Assert.False(host.ReadPrefs().ContainsKey("TaskData"));
        }
    }

    [Fact]
    public void RewardedVideos()
    {
        using (var host = new Host())
        {
            host.Run(Host.Login, true);
            // The edit leaves one wheel turn, 18 red-bag videos watched and tree 0 at level 19. It
            // also moves the last save 5400 s back for the offline award.
            Edit(host, save =>
            {
                save["TurnCount"] = 1;
                save["PopRedBagVideoCount"] = 18;
                save["OrchardData"]["array"][0]["level"] = 19;
                save["LastSaveTime"] = (int)save["LastSaveTime"] - 5400;
            });
            string output = host.Run(In
                // the wheel: a turn spins into the award window; with no turns left it refuses
                + "click GameView/m_turnBtn\nclick TurnView/m_startTurnBtn\nwait 6\nscreen\nclick AwardView/m_drawBtn\n"
                + "click GameView/m_turnBtn\nclick TurnView/m_startTurnBtn\nscreen\nclick TurnView/Close\n"
                // the pop red bag: after the 19th video it waits 5 s, after the 20th 10 s
                + "click GameView/m_popRedBagBtn\nclick RedBagAwardView/m_drawBtn\nwait 2\nscreen\nclick AwardView/m_drawBtn\n"
                + "click GameView/m_popRedBagBtn\nscreen\nwait 5\n"
                + "click GameView/m_popRedBagBtn\nclick RedBagAwardView/m_drawBtn\nwait 2\nclick AwardView/m_drawBtn\n"
                + "click GameView/m_popRedBagBtn\nwait 5\nclick GameView/m_popRedBagBtn\nscreen\n"
                // the online award, then its countdown refuses a second video
                + "click GameView/m_onlineAwardBtn\nwait 2\nscreen\nclick AwardView/m_drawBtn\n"
                + "click GameView/m_onlineAwardBtn\nwait 2\nscreen\n"
                // levels 19 -> 20 with money, then only by video
                + "click GameView/TreeAry0/m_unlockNode/m_moneyLevelUpBtn\nclick GameView/TreeAry0/m_unlockNode/m_moneyLevelUpBtn\n"
                + "click GameView/TreeAry0/m_unlockNode/m_VideoLevelUpBtn\nwait 2\n"
                // unlocking tree 3 and the cherry by video, planting it and speeding it up
                + "click GameView/TreeAry3/m_lockNode/m_UnlockBtn\nclick UnlockOrchardView/m_videoBtn\nwait 2\n"
                + "click GameView/TreeAry0/m_unlockNode/m_addFruitBtn\nwait 1\n"
                + "click PlantTerrView/m_listView/content/item_1/m_unlockBtn\nclick UnlockTreeView/m_videoBtn\nwait 2\n"
                + "click PlantTerrView/m_listView/content/item_1/m_plantBtn\nscreen\n"
                + "click GameView/TreeAry0/m_unlockNode/m_speedUpBtn\nclick OrchardSpeedUpView/m_speedUpBtn\nwait 2\nscreen\n"
                // the offline award (an hour and a half away) and its double
                + "wait 1180\nscreen\nclick OffLineAwardView/m_doubleBtn\nwait 2\nscreen", true);
            // There are eleven screens in script order: wheel award, refused wheel, red-bag award,
            // the 5 s and 10 s refusals, online award and its refusal, after planting, after the
            // speed-up, offline award, and after its double.
            string[] s = Screens(output);

            Assert.Contains("[AwardView]\nAwardView/m_awardItemAry0/m_awardNum: 123\nAwardView/m_awardItemAry1/m_awardNum: 100\n", s[0]);
            Assert.Contains("TurnView/m_turnCount: 今日剩余0次", s[1]);
            Assert.Contains("msgLabel: 转盘次数已用完", s[1]);
            Assert.DoesNotContain("[AwardView]", s[1]);

            Assert.Contains("[AwardView]", s[2]);
            // The first draw takes the video count from 18 to 19 and sets a 5 s wait. The 20th
            // draw, after that wait, sets 10 s.
            Assert.Contains("msgLabel: 请5秒后再点击", s[3]);
            Assert.DoesNotContain("[RedBagAwardView]", s[3]);
            Assert.Contains("msgLabel: 请10秒后再点击", s[4]);
            Assert.DoesNotContain("[RedBagAwardView]", s[4]);

            Assert.Contains("[AwardView]\nAwardView/m_awardItemAry0/m_awardNum: 100\nAwardView/m_awardItemAry1/m_awardNum: 0.3\n", s[5]);
            // The countdown drops from 60 to 58 across the 2 s wait, and the second click opens no
            // award.
            Assert.Contains("GameView/m_onlineAwardCD: 60", s[5]);
            Assert.DoesNotContain("[AwardView]", s[6]);
            Assert.Contains("GameView/m_onlineAwardCD: 58", s[6]);

            Assert.Contains("GameView/TreeAry0/m_unlockNode/m_progressValue", s[7]);
            Assert.Contains("GameView/TreeAry0/m_unlockNode/m_moneyBtnLevel: 22", s[7]);
            Assert.Contains("GameView/TreeAry3/m_unlockNode/m_moneyBtnLevel: 2", s[7]);
            // After the speed-up, tree 0 shows no countdown.
            Assert.DoesNotContain("GameView/TreeAry0/m_unlockNode/m_progressValue", s[8]);

            // The 5400 s back are shown as whole hours, 1.
            Assert.Contains("OffLineAwardView/m_offlineTime: 您已离线1小时", s[9]);
            Assert.Contains("OffLineAwardView/m_offlineAward: +162", s[9]);
            Assert.DoesNotContain("m_onlineAwardCD", s[9]);
            Assert.DoesNotContain("[OffLineAwardView]", s[10]);
            // The double adds twice the shown award: 2 × 162 = 324.
            Assert.Equal(Money(s[9]) + 324, Money(s[10]));

            // The only refused click in the whole run is the second money level-up. The first
            // takes tree 0 from 19 to 20, after which only the video works, giving the saved level
            // 21.
            Assert.Equal("no such active button: GameView/TreeAry0/m_unlockNode/m_moneyLevelUpBtn\n",
                string.Join("", Regex.Matches(output, "no such active button: .*\n").Select(m => m.Value)));
            JsonObject save = host.Save;
            Assert.Equal(9, (int)save["EverydayVideoCount"]);
            Assert.Equal(0, (int)save["TurnCount"]);
            // 18 plus the two red-bag draws gives 20.
            Assert.Equal(20, (int)save["PopRedBagVideoCount"]);
            // One speed-up is spent from the day's 20.
            Assert.Equal(19, (int)save["SpeedUpCount"]);
            Assert.Equal(21, (int)save["OrchardData"]["array"][0]["level"]);
            Assert.False((bool)save["OrchardData"]["array"][3]["unlock"]);
            // BagData index 1 is the cherry unlocked by video from list item 1.
            Assert.True((bool)save["BagData"][1]["Unlock"]);
        }
    }

    [Fact]
    public void DailyTasks()
    {
        using (var host = new Host())
        {
            host.Run(Host.Login, true);
            // Five tree level-ups already done make the ten-level-up task read 0.50 (5 of 10) on
            // the first screen.
            Edit(host, save => save["EverydayTreeLevelUpCount"] = 5);
            string output = host.Run(In + "click GameView/m_TaskBtn\nscreen\n"
                + "click DailyTaskView/m_itemAry0/m_doBtn\nwait 2\nclick GameView/m_TaskBtn\nscreen\n"
                + "click DailyTaskView/m_itemAry0/m_drawBtn\nscreen\nclick DailyTaskView/m_itemAry0/m_drawBtn\n"
                + "click DailyTaskView/m_itemAry1/m_doBtn\nscreen\nclick TurnView/Close\n"
                + "click GameView/m_TaskBtn\nclick DailyTaskView/m_itemAry2/m_doBtn\nscreen", true);
            // There are five screens: the task list, after the video task, after its claim, the
            // wheel opened by task 1, and after task 2's do button.
            string[] s = Screens(output);
            Assert.Contains("DailyTaskView/m_itemAry0/m_content: 看1次视频\nDailyTaskView/m_itemAry0/m_progressBar: 0.00\n"
                + "DailyTaskView/m_itemAry1/m_content: 玩1次大转盘\nDailyTaskView/m_itemAry1/m_progressBar: 0.00\n"
                + "DailyTaskView/m_itemAry2/m_content: 升级10次果树\nDailyTaskView/m_itemAry2/m_progressBar: 0.50\n", s[0]);
            Assert.Contains("DailyTaskView/m_itemAry0/m_content: 看1次视频\nDailyTaskView/m_itemAry0/m_progressBar: 1.00\n", s[1]);
            // Finishing the video task pays nothing until its draw button is used.
            Assert.Contains("GameView/m_moneyNum: 20050", s[1]);
            Assert.Contains("DailyTaskView/m_itemAry0/m_content: 看3次视频\nDailyTaskView/m_itemAry0/m_progressBar: 0.33\n", s[2]);
            // Claiming adds 495 (20050 to 20545) and replaces the task with the three-video tier
            // at 1 of 3, shown as 0.33. The second draw click then finds no button.
            Assert.Contains("GameView/m_moneyNum: 20545", s[2]);
            Assert.Contains("no such active button: DailyTaskView/m_itemAry0/m_drawBtn", output);
            Assert.Contains("[TurnView]", s[3]);
            // Task 1's do button swaps the task list for the wheel, and task 2's closes the list
            // as well.
            Assert.DoesNotContain("[DailyTaskView]", s[3]);
            Assert.DoesNotContain("[DailyTaskView]", s[4]);
            Assert.Equal(20545, (int)host.Save["MoneyNum"]);
            // Only the one video from task 0 is counted.
            Assert.Equal(1, (int)host.Save["EverydayVideoCount"]);
        }
    }

    [Fact]
    public void IngotsWithdraw()
    {
        using (var host = new Host())
        {
            // The window needs a 0.1 s wait before its withdraw button is clicked.
            const string open = "click GameView/m_ingotsNode/m_ingotsBtn\nwait 0.1\n";
            const string draw = "click IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\n";
            // With a fresh game's ingots, the withdraw is refused for balance.
            Assert.Contains("msgLabel: 余额不足", host.Run(Host.Login + "\n" + open + draw + "screen", true));
            Edit(host, save => save["IngotsNum"] = 60000);
            // Gears 4 and 5 each refuse with the busy tip, and both tips land in s[0]. Gear 1
            // opens the video limit window instead.
            string[] s = Screens(host.Run(In + open
                + "click IngotsWithDrawView/m_ingotsNode/m_gear4\n" + draw
                + "click IngotsWithDrawView/m_ingotsNode/m_gear5\n" + draw + "screen\n"
                + "click IngotsWithDrawView/m_ingotsNode/m_gear1\n" + draw + "screen\n"
                + "click IngotsWithDrawLimitView/m_videoBtn\nwait 2\nscreen", true));
            Assert.Equal(2, Count(s[0], "msgLabel: 通道繁忙请使用其他档位提现"));
            Assert.DoesNotContain("[IngotsWithDrawLimitView]", s[0]);
            Assert.Contains("[IngotsWithDrawLimitView]\nIngotsWithDrawLimitView/m_doc: 0.3元提现需要至少8次观看视频\n"
                + "IngotsWithDrawLimitView/m_num: 当前观看<color=#ff0000ff>0</color>次\n", s[1]);
            Assert.Contains("IngotsWithDrawLimitView/m_num: 当前观看<color=#ff0000ff>1</color>次\n", s[2]);
            // One video moves the count to 1 and spends no ingots.
            Assert.Contains("IngotsWithDrawView/m_ingotsNum: 60000", s[2]);
        }
    }

    [Fact]
    public void ClickDraw()
    {
        using (var host = new Host())
        {
            const string tap = "click GameView/ClickDrawNode/m_clickBtn\n";
            // Eight taps make one round. The first screen comes after a single tap, so the
            // progress is 1/8 = 0.125, printed as 0.13.
            string taps = string.Concat(Enumerable.Repeat(tap, 8));
            string[] s = Screens(host.Run(Host.Login + "\n" + tap + "screen\n" + string.Concat(Enumerable.Repeat(tap, 7)) + "screen\n"
                + taps + "screen\nclick ClickAwardView/Close\nscreen\n" + taps + "screen", true));
            Assert.Contains("GameView/ClickDrawNode/m_clickBtnProgress: 0.13", s[0]);
            Assert.Contains("GameView/m_ingotsNode/m_ingotsNum: 0\n", s[0]);
            // Seven more taps finish round one: 30 ingots are paid at once and the progress
            // resets.
            Assert.Contains("GameView/m_ingotsNode/m_ingotsNum: 30\n", s[1]);
            Assert.Contains("GameView/ClickDrawNode/m_clickBtnProgress: 0.00", s[1]);
            // Round two opens ClickAwardView showing 30, but the ingots stay at 30 until it is
            // closed, after which they reach 60.
            Assert.Contains("[ClickAwardView]\nClickAwardView/m_num: 30\n", s[2]);
            Assert.Contains("GameView/m_ingotsNode/m_ingotsNum: 30\n", s[2]);
            Assert.DoesNotContain("[ClickAwardView]", s[3]);
            Assert.Contains("GameView/m_ingotsNode/m_ingotsNum: 60\n", s[3]);
            // Round three shows ClickNoDoTipsView, and three rounds leave the saved count at 3.
            Assert.Contains("[ClickNoDoTipsView]", s[4]);
            Assert.Equal(3, (int)host.Save["ClickAwardDrawCount"]);

            // Past the table: a round of tips, then tips or nothing at even odds (twenty rounds).
            Edit(host, save => save["ClickAwardDrawCount"] = 12);
            // From count 12, one round shows tips, then twenty rounds must show at least one none
            // window. The count ends at 12 + 1 + 20 = 33.
            s = Screens(host.Run(In + taps + "screen\n" + string.Concat(Enumerable.Repeat(taps, 20)) + "screen", true));
            Assert.Contains("[ClickTipsView]", s[0]);
            Assert.DoesNotContain("[ClickAwardNoneView]", s[0]);
            Assert.Contains("[ClickAwardNoneView]", s[1]);
            Assert.Equal(33, (int)host.Save["ClickAwardDrawCount"]);
        }
    }

    [Fact]
    public void Cheats()
    {
        using (var host = new Host())
        {
            // One draw pays once, closes the window and hides the button at once.
            string drawn = host.Run(Host.Login + "\nclick GameView/m_cheatsBtn\nclick CheatsView/m_drawBtn\nscreen\n"
                + "click CheatsView/m_drawBtn\nclick GameView/m_cheatsBtn", true);
            // The single draw pays 120 ingots and saves the flag. Both later clicks find no active
            // button.
            Assert.Contains("GameView/m_ingotsNode/m_ingotsNum: 120\n", drawn);
            Assert.DoesNotContain("[CheatsView]", drawn);
            Assert.Contains("no such active button: CheatsView/m_drawBtn\nno such active button: GameView/m_cheatsBtn", drawn);
            Assert.Equal(120, (int)host.Save["IngotsNum"]);
            Assert.True((bool)host.Save["AdCompetence"]);
            // Loaded with the save: GameView refreshes with the flag set and hides the button.
            string again = host.Run(In + "screen\nclick GameView/m_cheatsBtn", true);
            // After a reload, the ingots are still 120 and the button stays hidden.
            Assert.Contains("GameView/m_ingotsNode/m_ingotsNum: 120\n", again);
            Assert.Contains("no such active button: GameView/m_cheatsBtn", again);
        }
    }

    [Fact]
    public void OrchardLevelUpTips()
    {
        using (var host = new Host())
        {
            host.Run(Host.Login, true);
            // A strawberry ripe in tree 0: its harvest makes the second one the orchard's level 2 needs.
            Edit(host, save =>
            {
                // Fruit 1 is given a planting time 600 s before the last save.
                save["OrchardData"]["array"][0]["fruitID"] = 1;
                save["OrchardData"]["array"][0]["plantingTime"] = (int)save["LastSaveTime"] - 600;
            });
            string[] s = Screens(host.Run(In + "screen\nclick GameView/TreeAry0/m_unlockNode/m_takeBtn\nscreen\n"
                + "click OrchardLevelUpTipsView/m_drawBtn\nscreen", true));
            // Before the harvest there is no tips window; after it the node asks for level 3 and
            // the window shows.
            Assert.DoesNotContain("[OrchardLevelUpTipsView]", s[0]);
            Assert.Contains("GameView/m_orchardLevelUpNode/m_levelTips: 升级到3级果园", s[1]);
            Assert.Contains("[OrchardLevelUpTipsView]\nOrchardLevelUpTipsView/m_content: 恭喜您完成2级果园,奖励\nOrchardLevelUpTipsView/m_redBagNum: 0.7元\n", s[1]);
            // The tips window's draw button only answers with a tip.
            Assert.Contains("msgLabel: 功能暂未开放", s[2]);
        }
    }

    [Fact]
    public void Ads()
    {
        using (var host = new Host())
        {
            // The guide's award window stays open 4 s (its interstitial and that one's native ad),
            // then closes (another interstitial and native ad); then the red-bag node's button,
            // twice: each opening of the withdraw screen shows a full-screen ad.
            string open = "click GameView/m_redBagNode/m_drawBtn\nwait 2\nscreen\n";
            // The login script waits 4 s before the guide's award draw, then 4 s more. open clicks
            // the red-bag node and screens after 2 s; it runs twice, with the withdraw window
            // closed in between.
            string output = host.Run(Host.Login.Replace("click AwardView/m_drawBtn", "wait 4\nclick AwardView/m_drawBtn") + "\nwait 4\n"
                + open + "click WithDrawView/Close\n" + open, true);
            // One WithDrawView is expected per opening.
            Assert.Equal(2, Count(output, "[WithDrawView]"));
            // Ad callbacks are read from host.Errors, not from the screens. Each kind is expected
            // exactly twice: the interstitials and native ads from the guide's award window, the
            // full-screen ads from the two openings.
            string log = host.Errors;
            Assert.Equal(2, Count(log, "Developer callback onFullVideoAdShow"));
            Assert.Equal(2, Count(log, "Developer callback onFullVideoAdClose"));
            Assert.Equal(2, Count(log, "Developer callback onInterstitialAdShow"));
            Assert.Equal(2, Count(log, "Developer callback onInterstitialAdClose"));
            Assert.Equal(2, Count(log, "信息流展示成功"));
        }
    }
}
