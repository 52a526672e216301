/*
 * Gathers app-wide settings and helpers in one static class: server endpoint paths and the base
 * address chosen by APP_DEBUG, ad-position keys, build-mode enums, and utilities for number and
 * time formatting, hex colors, weighted random picks and ID-number checks. Most helpers keep no
 * state. The exceptions are serverTSSub, an offset that GetServerTimeStamp adds to local time, and
 * keyL, a counter advanced by each GetEventKay call. Timestamps taken as input are Unix seconds
 * and are shown in the device's local time zone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class Constant
{

	/// <summary>  -1调试去除广告  0无广告  1有广告   </summary>
	public static int APP_DEBUG = 1;

	/// <summary>
	/// 游戏初始化时加载的资源列表
	/// </summary>
	public static string[] PROP_NAMES = {"xxx", "xx"};

	// 游戏名称
	public const string GAME_NAME = "外婆的森林";

	// API BASE URL
	public const string API_BASE_URL = "http://api.game.example/";
	public const string API_TEST_URL = "http://203.0.113.10:22930/";
	public const string API_BASE_REPORT_URL = "http://log.game.example";

	public const string TestToken = "YOUR_TEST_TOKEN";
	public const string TestUID = "229";

	// API
	public const string VISIT = "user/visit";
	public const string CHICKEN = "game/egg";
	public const string GUIDEINFO = "user/tutorial/status";
	public const string GUIDEFINISH = "game/egg/tutorial/finish";
	public const string CONDITION_UPDATE = "condition/update";
	public const string REWARD_AD_CONFIG = "reward/ad";
	public const string CONFIG = "client/conf";
    public const string VERSION = "client/version";
	public const string ADCONF = "ad/conf";
	public const string RELATECONFIG = "game/relateconfig";
	public const string PAYINFO = "pay/info";
	public const string PAYLIST = "pay/list";
	public const string PAYSTART = "pay/start";
	public const string PAYHISTORY = "pay/history";
    public const string USERPAYSIGN = "user/pay/sign";
	public const string PAYGUIDE = "game/egg/payguide";

	public const string REWARD = "reward";
	public const string REWARDAD = "rewardad";
	public const string ECPMREWARD = "game/ad/ecpm/reward";
	
	public const string TASKLIST = "task/list";
	public const string TURNTABLE_DATA = "game/turntable/info";
	public const string TURNTABLE_RUN = "game/packet/wheel";
	public const string TURNTABLE_RECEIVE = "game/turntable/lottery/reward";
	public const string TURNTABLE_HISTORY = "game/turntable/history";
	public const string TURNTABLE_RESET = "game/turntable/reset";

	public const string INVITE_INFO = "user/invite/info";
	public const string INVITE_RECORD = "user/invite/history";

	public const string USERPACKET = "user/packet";       // 用户提现可获得红包
	public const string BINGWX = "user/wx/bind"; 		  // 绑定微信

	// 注册验证
	public const string USERVERIFY = "/user/verify"; 
	
	//网络加速
	public const string ACCELERATE_MATURE	       = "game/egg/mature";         //加速催熟
	public const string ACCELERATE_EGG             = "game/egg/accelerate";     //购买加速
    public const string EGG_GAIN_INFO   			= "game/egg/gain/info";            //获取收益
	public const string GAME_CARVE_INFO   			= "game/carve/info";        // 砍鸡精灵信息
	public const string GAME_CARVE_STATUS           = "game/carve/status";     // 砍鸡精灵状态
	public const string EGG_GAINSELL                = "game/egg/gainsell";       //出售鸡蛋
	public const string CLEAN_UP_BAD_EGG            = "game/egg/cleanup";        //清理
	public const string FRIENDS						= "game/egg/friends";        //好友列表
	public const string STEAL_INFO                  = "game/egg/stealegg/info";  //偷取信息
	public const string STEALEGG                    = "game/egg/stealegg";       //偷取鸡蛋
    public const string STEALSELL                   = "game/egg/stealsell";      //偷取鸡蛋出售
	public const string RED_PACKET				    = "game/packet/reward";		 //红包里程碑奖励（提现）
	public const string ADD_FRIEND                  = "game/egg/friends/add";    //添加好友
	public const string SIGNIN                      = "game/egg/signin";         //签到
	public const string ONLINE          			= "game/egg/online";           //在线奖励
    public const string RANDOM_REWARD               = "game/egg/randomreward";     //领取红包

    public const int WindFallTimeInterval = 30; //红包广告提示 时间间隔

	//网络加速
	public const int AccelerateEnergyTotalCount = 8;		// 能量上限

//----------------------多倍领取相关---------------------
	public const string MULTIPLEGET = "multipleget";
	/// <summary>
	/// Ad position keys; ADVideoIsSpecial strips quotes and then compares against four of them.
	/// </summary>
	public const string CLEANRUBBISH = "cleanrubbish";
	public const string RIPENOW = "ripenow";
	public const string WINDFALL = "windfall";
	public const string SURPRISE = "surprise";
	public const string BUBBLE = "bubble";
	public const string LOGIN = "login";
	public const string ADDPROFRIEND = "addprofriend";
	public const string ONLINEREWARD = "onlinereward";
    public const string TURNTABLE = "turntable";
    public const string CLOCKIN = "clockIn";
	public const string RECEIVE = "receive";
//----------------------多倍领取相关---------------------


// 配置相关
	/// <summary>  测试模式   </summary>
	public const TestMode TestModeState = TestMode.close;
	public enum TestMode{
		open=0,
        close=1,
	}
	/// <summary>   链接方式的设置    </summary>
	public enum ConnectMode{
		local=0,
		onlien=1,
	}

	public const ConnectMode ConnectModeState = ConnectMode.onlien;

	/// <summary>   安卓对应unity的方法传值    </summary>
	public enum AndroidPost{
		unity=0,
		android=1,
	}
	public const AndroidPost AndroidPostState = AndroidPost.android;

	// 是否高配版
	public const bool IS_HIGH = false;

	//安卓目标类
	public const string ANDROIDCLASS = "com.teldalin.game.wpdsl.UnityBridge";

	/// <summary>
	/// Returns the production address only when APP_DEBUG is exactly 0; both 1 and -1 send requests
	/// to the test address.
	/// </summary>
	public static string URL()
	{
		if (APP_DEBUG == 0) {
			return API_BASE_URL;
		} else {
			return API_TEST_URL;
		}
	}

	/// <summary>
	/// Mirrors URL: encryption is on only when APP_DEBUG is 0.
	/// </summary>
	public static bool IsEncrypte()
	{
		if(APP_DEBUG == 0) {
			return true;
		} else {
			return false;
		}
	}

	public const string CN = "china";
	public const string US = "usa";

	/// <summary> 美金转多位K,M,G,T（例700000 返回700.00K） </summary>
	/// <param name="data">金币或钻石数</param>
	/// <param name="decimalPlaces">保留小数</param>
	/// <returns>美金转多位K,M,G,T</returns>
	public static string ConvertToKMG(decimal data, int decimalPlaces = 2)
	{
		// The unit is picked by absolute value, so negatives scale like positives. Each tier
		// divides by a further power of 1000 and rounds to decimalPlaces. Example: 1234567 is
		// below 1000^3, so it is divided by 1000^2 to 1.234567 and becomes "1.23M". Anything at or
		// above 1000^4 uses T.
		string currency = "";//货币单位
		int carry = 1000;//进率
		if (Math.Abs(data) < carry)
		{
			currency = "";
			return Math.Round(data, decimalPlaces) + currency;
		}
		else if (Math.Abs(data) < (decimal)Math.Pow(carry, 2))
		{
			currency = "K";
			return Math.Round(data / carry, decimalPlaces) + currency;
		}
		else if (Math.Abs(data) < (decimal)Math.Pow(carry, 3))
		{
			currency = "M";
			return Math.Round(data / (decimal)Math.Pow(carry, 2), decimalPlaces) + currency;
		}
		else if (Math.Abs(data) < (decimal)Math.Pow(carry, 4))
		{
			currency = "G";
			return Math.Round(data / (decimal)Math.Pow(carry, 3), decimalPlaces) + currency;
		}
		else
		{
			currency = "T";
			return Math.Round(data / (decimal)Math.Pow(carry, 4), decimalPlaces) + currency;
		}

	}

	public static Color HexToColor(string hex)
	{
		// An optional 0x or # prefix is stripped, then three hex pairs are read as RGB bytes
		// scaled to 0..1. Alpha stays 1 unless a fourth pair is present. Example: "#FF8000" gives
		// r 1, g 128/255 ≈ 0.502, b 0, a 1. Fewer than six hex characters makes Substring throw.
		hex = hex.Replace ("0x", string.Empty);
		hex = hex.Replace ("#", string.Empty);
		float divisor = 255f;
		float a = 255 / divisor;
		float r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber) / divisor ;
		float g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber) / divisor ;
		float b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber) / divisor ;
		if(hex.Length == 8) {
			a = byte.Parse(hex.Substring(6,2),System.Globalization.NumberStyles.HexNumber) / divisor ;
		}
		return new Color(r,g,b,a);
	}

	/// <summary> 时间戳转换为时间日期 </summary>
	/// <param name="timeStamp">时间戳</param>
	/// <returns>时间日期</returns>
	public static DateTime TimeStampToDateTime(string timeStamp)
	{
		// The epoch is moved into the local zone before the seconds are added, so the result is
		// local time. A non-numeric string makes double.Parse throw.
		return TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local).AddSeconds(double.Parse(timeStamp));
	}

	/// <summary> 将秒数转换成"00:00"的通用格式    </summary>
	/// <param name="s">时间</param>
	public static string FormatTime(float s){

		// Truncated seconds are split into hours, minutes and seconds. Example: 3725 gives hour 1,
		// remainder 125, minute 2, seconds 5, so "1:02:05". 125 gives "02:05" and 45 gives
		// "00:45". Hours are not zero-padded.
		int hour = (int)s / 3600;
		s -= hour * 3600;
		int minute = (int)s / 60;
		s -= minute * 60;
		int seconds = (int)s;

		string desc = "";
		if(hour > 0){
			desc = hour.ToString() + ":" + minute.ToString("00") + ":" + seconds.ToString("00");
		}

		if (hour == 0 && minute > 0){
			desc = minute.ToString("00") + ":" + seconds.ToString("00");
		}

		if( hour == 0 && minute == 0 ){
			desc = "00:" + seconds.ToString("00");
		}
		// Negative input ends as an empty string, either here or because none of the branches
		// above matched.
		if (seconds < 0) {
			return "";
		}
		return desc;
	}

    /// <summary> 加速课金cd时间转换成"00:00:00"的加速内容板块通用格式    </summary>
    /// <param name="s">时间</param>
    public static string AccCDFormatTime(float s) {
		// Uses the same split as FormatTime but always prints three zero-padded fields. Example:
		// 3725 gives "01:02:05" and 45 gives "00:00:45". Hours above 99 print more digits.
		int hour = (int)s / 3600;
        s -= hour * 3600;
        int minute = (int)s / 60;
        s -= minute * 60;
        int seconds = (int)s;
		string desc = "";
        desc = hour.ToString("00") + ":" + minute.ToString("00") + ":" + seconds.ToString("00");
        if (seconds < 0) {
			return "";
        }
        return desc;
    }

    /// <summary>  克转千克   </summary>
    /// <param name="m">克</param>
    public static int FormatMass(float m){
        // Converts grams to whole kilograms, rounded to nearest: 2400 becomes 2.4, then 2.
        return Mathf.RoundToInt(m * 0.001f);
    }

	public static string GetTimeStampStr(bool inSeconds = false)
	{
		// Defaults to milliseconds, unlike GetTimeStamp, and returns the value as a "?v=" query
		// suffix.
		return "?v="+GetTimeStamp(inSeconds);
	}

    // 获取 api 接口拼接时间戳
	public static long serverTSSub = 0;
    /// <summary>
    /// Local Unix seconds plus serverTSSub, which is 0 until assigned.
    /// </summary>
    public static long GetServerTimeStamp()
    {
        return GetTimeStamp(true) + serverTSSub;
    }

    public static long GetTimeStamp(bool inSeconds = true)
    {
		// The subtraction ignores DateTimeKind, so UtcNow minus the epoch gives Unix time.
		// Convert.ToInt64 rounds the fraction to the nearest integer instead of truncating.
		TimeSpan _ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
		if (inSeconds)
        {
			return Convert.ToInt64(_ts.TotalSeconds);
        }
        else
        {
			return Convert.ToInt64(_ts.TotalMilliseconds);
        }
    }

	public static string GetTransId()
	{
		return null;
	}

	/// <summary> 获取当前日期是否变化 </summary>
	/// <param name="cur">当前时间</param>
	/// <param name="last">上次登录的时间</param>
	public static bool IsDiffDate(long cur, long last)
	{
		// Compares the local calendar days of two Unix-second stamps, so two times seconds apart
		// across local midnight count as different days.
		string curD = GetFormatDate(cur.ToString());
		string lastD = GetFormatDate(last.ToString());
		return !curD.Equals(lastD);
	}

	/// <summary> 获取日期时间戳转换 </summary>
	/// <param name="timeStamp">时间戳</param>
	/// <returns>日期年月日</returns>
	public static string GetFormatDate(string timeStamp)
	{
		DateTime formatTime = TimeStampToDateTime(timeStamp);
		int year = formatTime.Year;
		int month = formatTime.Month;
		int date = formatTime.Day;
		// Month and day are not zero-padded.
		return year+"-"+month+"-"+date;
	}

	/// <summary>
	/// Appended to each event key. It grows by a fixed step on every GetEventKay call and is never
	/// reset, so two keys made in the same millisecond still differ.
	/// </summary>
	static float keyL = 0;
    public static string GetEventKay()
    {
		TimeSpan _ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
		keyL = keyL + 57.29578f;
		return Convert.ToInt64(_ts.TotalMilliseconds)+keyL.ToString();
    }

    /// <summary>是否为Url字符串</summary>
	public static bool IsURLStr(string s)
	{
		if (s.Contains("https://"))
		{
			return true;
		}
		return false;
	}

    /// <summary>是否为空字符串</summary>
    public static bool IsNullStr(string s)
	{
		// True for null, empty, or the literal text null in three casings. Whitespace-only strings
		// and other casings count as non-empty.
		if ( s != null && !s.Equals("null") && !s.Equals("Null") && !s.Equals("NULL") && !s.Equals(string.Empty) && !string.IsNullOrEmpty(s))
		{
			return false;
		}	
		return true;
	}

	/// <summary> bool转int类型值，1或者0 </summary>
	public static int BoolToInt( bool v )
	{
		if(v) return 1;
		return 0;
	}

	/// <summary> int转bool类型 </summary> 
	public static bool IntToBool( int v )
	{
		// Only exactly 1 maps to true; 0, 2 and negatives all give false.
		if(v == 0) return false;
		if(v == 1) return true;
		return false;
	}

	/// <summary> 判断数值是否合法 </summary>
	public static bool IsNumber(string message)
	{
		// Any value Convert.ToInt32 rejects, such as non-digits or numbers outside the int range,
		// is caught and reported as false.
		try
		{
			Convert.ToInt32(message);
			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary> 小数精度，保留目标数小数点后多少位输出，例 ToFixedFloor(1.22222, 2)输出结果为1.22  </summary>
	public static string ToFixedFloor(float num, int digits)
	{
		// Floors toward negative infinity rather than toward zero. Example: -1.234 with 2 digits
		// gives floor(-123.4) = -124, then "-1.24".
		int f = (int)Math.Pow(10, digits);
		double m = Math.Floor(num * f) / f;
		return m.ToString("F" + digits);
	}

	/// <summary> 时间戳转换成时间类型 </summary>
	/// <param name="unixTimestamp">时间戳。例：1565148098</param>
	/// <param name="fmt">控制输出格式，例  .ToString("yyyy-MM-dd HH:mm:ss.fff")  输出 2019-08-07 08:34:58.000</param>
	public static string unix2Str( long unixTimestamp, string fmt )
	{
		var dt = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
		return dt.AddSeconds(unixTimestamp).ToString(fmt); 
	}

	//累计公式
	public static decimal Pow(decimal n, decimal v)
	{
		// Uses repeated multiplication for whole exponents. Example: Pow(2,3) starts at 2 and
		// multiplies twice to get 8. v = 0 returns 1 before the loop.
		decimal ret = n;
		if (v == decimal.Zero) return decimal.One;
		for (decimal i = decimal.Zero; i < v - decimal.One; ++i)
			ret *= n;
		return ret;
	}

	//时间戳转换成时间类型
	public static string Unix2Str(long unixTimestamp, string fmt)
	{
		var dt = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
		return dt.AddSeconds(unixTimestamp).ToString(fmt);
	}

	//获取随机的下标对应item
	public static int GetIndex( List<int> list )
	{
		int index = 0;
		int all = 0;
		for (int i = 0; i < list.Count; i++)
		{
			all+=list[i];
		}
		//设置随机数
		int n=UnityEngine.Random.Range(1,all+1);
		//确定随机项
		int temp=0;
		for (int i = 0; i < list.Count; i++)
		{
			temp+=list[i];
			if (n <= temp)
			{
				index=i;
				//跳出循环
				break;	
			}
		}	
		return index;
	}

	public static bool IsCommon_xxx(){
		return false;
	}

	public static bool IsCommon_xxxxx(){
		return false;
	}

	/// <summary> 用户分支是否显示存钱罐相关东西 </summary>
	public static bool IsWithDraw(){
        return false;
    }

    /// <summary> 是否为每日签到功能，不是分享番茄则为每日签到功能 </summary>
    public static bool IsSignIn(){
        return false;
    }
    
	/// <summary> 判断是否为特定广告 </summary>
	public static bool ADVideoIsSpecial(string pos){
		// Double quotes are removed first, so a JSON-quoted position string still matches.
		pos = pos.Replace ("\"", "");
		if (pos == CLEANRUBBISH || pos == RIPENOW || pos == ADDPROFRIEND || pos == CLOCKIN) {
			return true;
		} else {
			return false;
		}
	}
	
	public static bool IsUpdate(string versionName, string versionCode){
        return false;
    }

	#region 验证
	/// <summary> 验证汉字 </summary>
	public static bool IsChineseCharacter(string input)
	{
		// Requires one or more characters, all within the basic CJK ideograph range. Passing true
		// lets whitespace-only input reach the regex, where it fails.
		string pattern = "^[\\u4e00-\\u9fa5]+$";
		return IsMatch(input, pattern, false, true);
	}
	/// <summary> 获取是否匹配 </summary>
	public static bool IsMatch(string inputStr, string patternStr, bool ifIgnoreCase, bool ifValidateWhiteSpace)
	{
		// When whitespace validation is off, null or blank input returns false without running the
		// regex.
		if (!ifValidateWhiteSpace && string.IsNullOrWhiteSpace(inputStr)) return false;

		System.Text.RegularExpressions.Regex r = null;
		if (ifIgnoreCase)
		{
			r = new System.Text.RegularExpressions.Regex(patternStr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
		else
		{
			r = new System.Text.RegularExpressions.Regex(patternStr);
		}
		return r.IsMatch(inputStr);
	}

	/// <summary> 验证身份证（15位）</summary>
	public static bool IsIDCard15(string input)
	{
		long n = 0;
		// The input must parse as a 15-digit number with no leading zero.
		if (long.TryParse(input, out n) == false || n.ToString().Length != 15)
		{
			return false;//数字验证
		}
		// The first two digits plus a comma must appear in the list, so the comma forces a whole
		// two-digit entry to match.
		if ("11,12,13,14,15,21,22,23,31,32,33,34,35,36,37,41,42,43,44,45,46,50,51,52,53,54,61,62,63,64,65,71,81,82,91,".Contains(input.Remove(2) + ",") == false)
		{
			return false;//省份验证
		}

		DateTime t = new DateTime();

		// Characters 7 to 12 are YYMMDD. Inserting at 4 and then at 2 yields YY/MM/DD, and
		// TryParse rejects impossible dates.
		if (DateTime.TryParse(input.Substring(6, 6).Insert(4, "/").Insert(2, "/"), out t) == false)
		{
			return false;//生日验证
		}

		return true;
	}

	/// <summary> 验证身份证（18位）</summary>
	public static bool IsIDCard18(string input)
	{
		long n = 0;
		// The first 17 characters must be digits with no leading zero. The whole string must also
		// parse once an x or X check character is mapped to 0.
		if (long.TryParse(input.Remove(17), out n) == false || n.ToString().Length != 17 || long.TryParse(input.Replace('x', '0').Replace('X', '0'), out n) == false)
		{
			return false;//数字验证
		}

		if ("11,12,13,14,15,21,22,23,31,32,33,34,35,36,37,41,42,43,44,45,46,50,51,52,53,54,61,62,63,64,65,71,81,82,91,".Contains(input.Remove(2) + ",") == false)
		{
			return false;//省份验证
		}

		DateTime t = new DateTime();

		// YYYYMMDD starts at offset 6. Inserting at 6 and then at 4 yields YYYY/MM/DD.
		if (DateTime.TryParse(input.Substring(6, 8).Insert(6, "/").Insert(4, "/"), out t) == false)
		{
			return false;//生日验证
		}

		string[] arrVarifyCode = "1,0,x,9,8,7,6,5,4,3,2".Split(',');
		string[] Wi = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(',');
		char[] Ai = input.Remove(17).ToCharArray();
		int sum = 0;

		// Each of the 17 digits is multiplied by its weight and summed. The sum mod 11 (0..10)
		// indexes the 11-entry code list, and that code is compared with the lowercased last
		// character, so x and X both pass.
		for (int i = 0; i < 17; i++)
		{
			sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
		}

		int y = -1;
		Math.DivRem(sum, 11, out y);

		if (arrVarifyCode[y] != input.Substring(17, 1).ToLower())
		{
			return false;//校验码验证
		}

		return true;//符合GB11643-1999标准
	}

	/// <summary> 验证身份证（15位或18位）</summary>
	public static bool IsIDCard(string input)
	{
		// Dispatches by length only; every other length is rejected.
		if (input.Length == 18)
		{
			return IsIDCard18(input);
		}
		if (input.Length == 15)
		{
			return IsIDCard15(input);
		}

		return false;
	}
#endregion

	/// <summary> 获取设备唯一信息 </summary>
	public static string GetDeviceId ()
	{
		return null;
	}

	#region 弹出框头部显示  运用于橙色和白色底色

	public struct ConditionType
	{
		public const string ad = "ad";

		/// <summary> 广告组 </summary>
		public const string adset = "adset";

		/// <summary> 开宝箱、开卡牌、转盘、砍雕（reward_type为进度值） </summary>
		public const string special = "special";

		/// <summary> 分享 </summary>
		public const string share = "share";
	}

	/// <summary> 保险箱RewardType字段的值  </summary>
	public class RewardKey
	{
		/// <summary> 金币 </summary>
		public const string Gold = "gold";

		/// <summary> 钻石 </summary>
		public const string Coin = "coin";

		/// <summary> 已用红包钱 </summary>
		public const string PaySign = "pay_sign";
	}

	public enum RECEIVE_STATE
	{
		success = 0,
		fail = 1,
		close = 2//关闭窗口
	}

	#endregion


}
