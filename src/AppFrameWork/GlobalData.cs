/*
 * Holds app-wide constants, the version string and the 1280 by 720 design resolution, plus mutable
 * static flags that select GM-panel trap placement, hero skill input, drag-cancel modes and a test
 * switch.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

namespace AppFrameWork {
	/// <summary>
	/// GlobalData 全局数据
	/// </summary>
	public static class GlobalData {
		public const string version = "1.0.0";
		// 设计分辨率
		public const float STANDARD_WIDTH = 1280;
		public const float STANDARD_HEIGHT = 720;
		public static int GM_TRAP_PLACE_TYPE = 3; //gm面板-放置陷阱摆放类型
		public static int HERO_SKILL_OPERATE_TYPE = 2; //英雄技能操作类型
		public static int DRAG_TRAP_TYPE = 1; //拖拽取消类型
		public static bool TRAP_UP_HOME_TEST = false;
		public static int GM_TRAP_DRAG_TYPE = 1; //gm面板-拖拽取消类型
	}
}
