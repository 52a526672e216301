namespace AppFrameWork{
    // 事件回调
    public delegate void EventListenerDelegate(object eventParams);

    // 窗口id
    public enum enWinID
    {
        WI_Invaild,
        WI_MessageBox,
        WI_Await,
        WI_Revolve,
        WI_Tips,
        WI_LoginView,
        WI_LoadingView,
        WI_GameView,
        WI_UserAgreementView,
        WI_PrivacyPolicyView,
        WI_SignView,
        WI_DailyTaskView,
        WI_OrchardLevelUpView,
        WI_PlantTerrView,
        WI_UnlockTreeView,
        WI_UnlockOrchardView,
        WI_OrchardLevelUpTipsView,
        WI_OrchardSpeedUpView,
        WI_TaskView,
        WI_OffLineAwardView,
        WI_GameTipsView,
        WI_GuideView,
        WI_AwardView,
        WI_RedBagAwardView,
        WI_TurnView,
        WI_WithDrawView,
        WI_IngotsWithDrawView,
        WI_IngotsWithDrawLimitView,
        WI_WithDrawRecordView,
        WI_DailySignView,
        WI_ClickTipsView,
        WI_ClickAwardView,
        WI_ClickAwardNoneView,
        WI_ClickNoDoTipsView,
        WI_CheatsView,
    }

    // 窗口类型(决定所在层级)
    public enum enWinType
    {
        WT_Normal,
        WT_Fixed,
        WT_PopUp,
        WT_Tips,
        WT_Guide,
    }

    // 窗口显示方式
    public enum enWinShowType
    {
    }

    // 消息框类型
    public enum enMsgType
    {
        None,
        Message,
        MessageDif,
    }
}
