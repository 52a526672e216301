using UnityEngine;

public class EventConst
{
	/// <summary>  微信登录成功  </summary>
	public static readonly string WX_LOGIN_SUCCESS = "--wx--login--success";
	/// <summary>  微信登录失败  </summary>
	public static readonly string WX_LOGIN_FAIL = "--wx--login--fail";
	/// <summary>  金币更新  </summary>
	public static readonly string UPDATE_MONEY = "UpdateMoney";
	/// <summary>  红包更新 </summary>
	public static readonly string UPDATE_REDBAG = "UpdateRedBag";
	/// <summary>  钻石更新 </summary>
	public static readonly string UPDATE_INGOTS = "UpdateIngots";
	/// <summary>  摇钱树信息更新  </summary>
	public static readonly string UPDATE_TREEARY = "UpdateTreeAry";
	///<summary> 摇钱树升级  </summary>
	public static readonly string ORCHARD_TREE_LEVELUP = "OrchardTreeLevelUp";
	///<summary> 果园摇钱树加速成功事件  </summary>
	public static readonly string ORCHARD_SPEEDUP = "OrchardSpeedUP";
	///<summary> 任务状态更新  </summary>
	public static readonly string UPDATE_TASK = "UpdateTask";
	///<summary>  资源战包的更新  </summary>
	public static readonly string UPDATE_BAGITEM = "UpdateBagItem";
	///<summary> 更新摇钱树界面  </summary>
	public static readonly string UPDATE_PLANTVIEW = "UpdatePlantView";
	///<summary> 领取完任务，引导跳转  </summary>
	public static readonly string GUIDE_TAKE = "GuideTake";
	///<summary> 插屏广告关闭isShowBubbleTime激活  </summary>
	public static readonly string INTER_AD_CLOSE = "interADClose";
	///<summary> 红包界面的关闭   </summary>
	public static readonly string POPREDBAGVIEW_CLOSE = "PopRedBagViewClose";


}
