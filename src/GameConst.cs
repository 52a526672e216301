/*
 * Holds game tuning values as static fields: reward rates, tiered daily thresholds, withdrawal
 * amounts and required video counts. Only EcoMode is persisted. LoadGameConsts and SaveGameConsts
 * move it through LocalStorage under one JSON key, while every other field keeps its in-code
 * value.
 */
using UnityEngine;
using SimpleJSON;
using AppFrameWork;

public class GameConst {
    // 广告加速时间 每次看广告加速的时间 单位:秒
	public static float VideoSpeedUpTime = 10f;
	// 新摇钱树数量  钻石对应的数量  500次看视频可以得25块钱 11000 钻石可以兑换一块钱
	public static int TreePromotion = 20;
	// 钻石升级摇钱树的花费 初始为 100
	public static int TreeLevelUpBaseConsume = 100;
	// 离线摇钱树钻石产生系数 【(离线时间(秒))*(1.25^摇钱树等级)/30(静态数据，绑定具体公式)+0.9(静态数据，绑定具体公式)】*300 再算上 离线摇钱树等级的钻石
	public static int OnlineBaseCoefficient = 30;
	// 离线收入上限 3小时
	public static int OfflineMaxIncomeTime = 3;

	// 次数动物的域值
	public static int[] EverydayTurnCount = new int[]{1, 3, 5, 10, 20};
	// 广告加速的域值
	public static int[] EverydayVideoCount = new int[]{1, 3, 5, 10, 15, 20};
	// 钻石升级摇钱树的域值
	public static int[] EverydayTreeLevelUpCount = new int[]{10, 50, 100, 200};

// 服务器控制属性

    public static readonly int TurnCount = 20;
    public static readonly int SpeedUpCount = 20;
    public static readonly int SignEveryDayVideoCount = 5;
    public static readonly int Sign15DayVideoCount = 50;
	public static readonly float IngotsExchange = 10000; // n 钻石兑换 1 元
	public static readonly int IngotsWithDrawCount = 3; // 可提现红包奖励次数
	/// <summary>
	/// Parallel to IngotsWithDrawVideoCount by index: 0.3 needs 8 videos, 0.5 needs 14, and 1 needs
	/// 28.
	/// </summary>
	public static readonly float[] IngotsWithDrawNum = new float[] { 0.3f, 0.5f, 1f}; // 可提现红包奖励金额
    public static readonly int[] IngotsWithDrawVideoCount = new int[] { 8, 14, 28 }; // 需看视频的数量
	public static readonly int AdCompetenceAward = 120; // 今日提现 n 钻石不计入累计奖励金额
	public static readonly int DailyWithDrawCount = 3; // 每日提现次数

    public static int SeverIngotsVideoAwardNum = 10000;
    public static int ServerIngotsNormalAwardNum = 500;
	public static int ServerVideoNum = 100;
	// 视频红包 true 保留原来的红包奖励机制 false 保留提现次数对应金额的红包奖励机制
	public static bool ServerClickAwardState = true;
	public static int ServerClickAwardCount = 10;

	//  红包视频开关 默认关闭
    public static bool EcoMode = false;

	// 加载游戏数据
	public static void LoadGameConsts(){
		// With no stored entry, EcoMode keeps its current value, false by default.
		JSONClass data = LocalStorage.getItem("_ConstsData_");
		if(data != null){
			EcoMode = data["EcoMode"].AsBool;
		}
	}

	// 存储游戏数据
	public static void SaveGameConsts(){
		JSONClass data = new JSONClass();
        // Writes a fresh object holding only EcoMode, replacing whatever was stored under the key.
        data.Add("EcoMode", new JSONData(EcoMode));
		LocalStorage.setItem("_ConstsData_", data);
	}
}
