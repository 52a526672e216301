/*
 * Static settings: app name and version, storage key names, local login and lobby server
 * addresses, and debug, develop, remote-config and market-build flags.
 */
using UnityEngine;
public class GlobalConfig {
// 游戏全局配置
	public static string Version = "1.0.0";
	public static string AppName = "外婆的森林";
	public static string AppSaveData = "ForestData";
	public static string LastLoginTime = "LastLoginTime_1";

	public static string LoginServer = "http://127.0.0.1:3000";
	public static string LobbyServer = "http://127.0.0.1:3100";


	public static int ServerIndex = 3;
	// Debug  没有后台
	public static bool IsDebug = true;
	public static bool IsDevelop = true;
	public static bool isRemoteJson = false; // 用于区分是否从远程服务器加载配置文件
	public static bool isMarketAPK = true;  // true: 表示安卓 market版本

}
