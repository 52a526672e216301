// Rule tests through the host where play reaches them; each fails if its rule breaks. The saved
// day and the tree tasks are covered by MarketJobTests' restart and task node tests, the red-bag
// gears by its withdraw test, the cheats award and the full-screen ad by NoMarketJobTests.
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using AppFrameWork;
using SimpleJSON;
using UnityEngine.UI;
using Xunit;

public class PlayRuleTests
{
    [Fact]
    public void MainTaskClaimedOnce()
    {
        using (var host = new Host())
        {
            // A fresh game: strawberries in trees 0 to 2, each sped up (if not yet ripe) and
            // harvested; of the four with the guide's, level 2 of the orchard takes two, and the
            // first main task needs two.
            string play = "";
            for (int i = 0; i < 3; i++)
            {
                play += "click GameView/TreeAry" + i + "/m_unlockNode/m_addFruitBtn\nwait 1\nclick PlantTerrView/m_listView/content/item_0/m_plantBtn\n";
            }
            for (int i = 0; i < 3; i++)
            {
                play += "click GameView/TreeAry" + i + "/m_unlockNode/m_speedUpBtn\nclick OrchardSpeedUpView/m_speedUpBtn\nwait 2\n"
                    + "click GameView/TreeAry" + i + "/m_unlockNode/m_takeBtn\n";
            }
            string[] s = NoMarketJobTests.Screens(host.Run(Host.Login + "\n" + play
                + "screen\nclick GameView/n_taskNode/m_doneNode/m_doneBtn\nscreen", true));
            Assert.Contains("GameView/n_taskNode/m_doneNode/m_doneContnet: +495", s[0]);
            Assert.Contains("GameView/n_taskNode/m_undoneNode/m_undoneContent: 草莓2/3", s[1]);
            Assert.Equal(NoMarketJobTests.Money(s[0]) + 495, NoMarketJobTests.Money(s[1]));
            JsonArray main = JsonNode.Parse((string)host.ReadPrefs()["TaskData"])["MainList"].AsArray();
            Assert.Single(main, t => (int)t["id"] == 1 && (int)t["num"] == 2);
            Assert.Single(main, t => (int)t["state"] == 3);
        }
    }

    [Fact]
    public void SpeedUpSpendsOnceAfterVideo()
    {
        using (var host = new Host())
        {
            host.Run(Host.Login, true);
            // Tree 0 grows fruit 7 (15 minutes), planted now: one speed-up (10 minutes) leaves it growing.
            NoMarketJobTests.Edit(host, save =>
            {
                save["OrchardData"]["array"][0]["fruitID"] = 7;
                save["OrchardData"]["array"][0]["plantingTime"] = (int)save["LastSaveTime"];
            });
            const string open = "click GameView/TreeAry0/m_unlockNode/m_speedUpBtn\nscreen\n";
            string[] s = NoMarketJobTests.Screens(host.Run(NoMarketJobTests.In + open
                + "click OrchardSpeedUpView/m_speedUpBtn\nscreen\nwait 2\nscreen\n" + open, true));
            Assert.Contains("OrchardSpeedUpView/m_count: 今日剩余:20次", s[0]);
            // Before the video ends, nothing is spent and the tree is not sped up.
            Assert.Contains("[OrchardSpeedUpView]", s[1]);
            Assert.InRange(Left(s[0]) - Left(s[1]), 0, 5);
            Assert.DoesNotContain("[OrchardSpeedUpView]", s[2]);
            Assert.InRange(Left(s[1]) - Left(s[2]), 600, 605);
            Assert.Contains("OrchardSpeedUpView/m_count: 今日剩余:19次", s[3]);
            Assert.Equal(19, (int)host.Save["SpeedUpCount"]);
            // The speed-up is saved: after a restart the countdown goes on from where it left it.
            Assert.InRange(Left(s[2]) - Left(NoMarketJobTests.Screens(host.Run(NoMarketJobTests.In + "screen", true))[0]), 0, 30);
        }
    }

    /// <summary>Seconds left on tree 0's fruit.</summary>
    static int Left(string screen)
    {
        Match m = Regex.Match(screen, @"GameView/TreeAry0/m_unlockNode/m_progressValue: (\d+):(\d+)");
        Assert.True(m.Success, "tree 0 is not growing");
        return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
    }

    [Fact]
    public void IngotsWithdrawAfterVideos()
    {
        using (var host = new Host())
        {
            const string draw = "click GameView/m_ingotsNode/m_ingotsBtn\nwait 0.1\nclick IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\n";
            string videos = string.Concat(Enumerable.Repeat("click IngotsWithDrawLimitView/m_videoBtn\nwait 2\n", 8));
            host.Run(Host.Login, true);
            NoMarketJobTests.Edit(host, save => save["IngotsNum"] = 60000);
            // Eight videos reach gear 1's count; a fresh game's first day has no withdrawal left.
            string first = host.Run(NoMarketJobTests.In + draw
                + videos
                + "screen\nclick IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\nscreen", true);
            string[] s = NoMarketJobTests.Screens(first);
            Assert.DoesNotContain("[IngotsWithDrawLimitView]", s[0]);
            Assert.Contains("msgLabel: 提现次数不足", s[1]);
            Assert.Contains("IngotsWithDrawView/m_ingotsNum: 60000", s[1]);
            Assert.DoesNotContain("no such active button", first);
            Assert.Equal(8, (int)host.Save["IngotsWithDrawVideoCount"]);

            // A save from another day starts with the day's withdrawals, each counted; the fourth
            // of the day is refused and spends nothing.
            NoMarketJobTests.Edit(host, save => save["SaveDay"] = Game.OtherDay);
            s = NoMarketJobTests.Screens(host.Run(NoMarketJobTests.In + draw + "screen\n"
                + "click IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\n" + videos + "click IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\n"
                + "click IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\n" + videos + "click IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\n"
                + "screen\nclick IngotsWithDrawView/m_ingotsNode/m_withDrawBtn\nscreen", true));
            Assert.Contains("IngotsWithDrawView/m_ingotsNum: 57000", s[0]);
            Assert.Contains("IngotsWithDrawView/m_ingotsNum: 51000", s[1]);
            Assert.DoesNotContain("已达今日提现次数上限", s[1]);
            Assert.Contains("msgLabel: 已达今日提现次数上限", s[2]);
            Assert.Contains("IngotsWithDrawView/m_ingotsNum: 51000", s[2]);
            Assert.Equal(3, (int)host.Save["WithDrawCount"]);
            Assert.Equal(51000, (int)host.Save["IngotsNum"]);

            // Another day starts the count again from 0.
            NoMarketJobTests.Edit(host, save => { save["SaveDay"] = Game.OtherDay; save["IngotsWithDrawVideoCount"] = 8; });
            Assert.Contains("IngotsWithDrawView/m_ingotsNum: 48000", host.Run(NoMarketJobTests.In + draw + "screen", true));
            Assert.Equal(1, (int)host.Save["WithDrawCount"]);
        }
    }
}

/// <summary>
/// Gear 4 waits for Draw3, which nothing in play sets (gear 3 answers 通道繁忙), so this runs in
/// process with the flag set in memory.
/// </summary>
[Collection("InProcessRules")]
public class GearFourRuleTests
{
    [Fact]
    public void Gear4ShowsSignCount()
    {
        GameData data = Game.Load(save =>
        {
            save["OrchardData"]["level"] = new JSONData(25);
            save["SignData"]["SignCount"] = new JSONData(7);
        });
        data.RedBagWithDrawData.Draw1 = data.RedBagWithDrawData.Draw2 = data.RedBagWithDrawData.Draw3 = true;
        UIWindow view = App.UIManager.showWindow(enWinID.WI_WithDrawView);
        view.onUpdateView();
        Game.Frames(0.1f);
        view.transform.Find("m_gearAry/m_gear4").GetComponent<Button>().onClick.Invoke();
        Text sign = view.transform.Find("m_conAry/m_con4/Sign/signNum").GetComponent<Text>();
        Assert.True(sign.gameObject.activeInHierarchy);
        Assert.Equal("当前签到7/15", sign.text);
        Assert.False(view.transform.Find("m_conAry/m_con3").gameObject.activeSelf);
        App.UIManager.hideWindow(enWinID.WI_WithDrawView);
    }
}
