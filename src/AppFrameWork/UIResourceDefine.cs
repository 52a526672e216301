/*
 * Maps each window ID to its prefab path under Resources, which UIManager uses to load a window
 * the first time it is shown.
 */
namespace AppFrameWork{
    using System.Collections.Generic;
    
    public class UIResourceDefine
    {
        /// <summary>
        /// Paths are relative to UIPrefabPath, so WI_Tips resolves to "Prefabs/UI/Common/Tips" for
        /// Resources.Load. Ids missing from this map cannot be loaded on demand and exist only if
        /// registered another way, such as through the manager's inspector window list; a wrong
        /// path makes the load return null, and the manager then logs an error.
        /// </summary>
        public static Dictionary<enWinID, string> windowPrefabPath = new Dictionary<enWinID, string>
        {
            { enWinID.WI_MessageBox, "Common/MessageBox" },
            { enWinID.WI_Await, "Common/Await" },
            { enWinID.WI_Revolve, "Common/Revolve" },
            { enWinID.WI_Tips, "Common/Tips" },
            { enWinID.WI_LoadingView, "LoadingView" },
            { enWinID.WI_GameView, "GameView" },
            { enWinID.WI_UserAgreementView, "UserAgreementView" },
            { enWinID.WI_PrivacyPolicyView, "PrivacyPolicyView" },
            { enWinID.WI_SignView, "SignView" },
            { enWinID.WI_DailyTaskView, "DailyTaskView" },
            { enWinID.WI_OrchardLevelUpView, "OrchardLevelUpView" },
            { enWinID.WI_PlantTerrView, "PlantTerrView" },
            { enWinID.WI_UnlockTreeView, "UnlockPlantTreeView" },
            { enWinID.WI_UnlockOrchardView, "UnlockOrchardView" },
            { enWinID.WI_OrchardLevelUpTipsView, "OrchardLevelUpTipsView" },
            { enWinID.WI_OrchardSpeedUpView, "OrchardSpeedUpView" },
            { enWinID.WI_TaskView, "TaskView" },
            { enWinID.WI_OffLineAwardView, "OffLineAwardView" },
            { enWinID.WI_GameTipsView, "GameTips" },
            { enWinID.WI_GuideView, "GuideView" },
            { enWinID.WI_AwardView, "AwardView" },
            { enWinID.WI_RedBagAwardView, "RedBagAwardView" },
            { enWinID.WI_TurnView, "TurnView" },
            { enWinID.WI_WithDrawView, "WithDrawView" },
            { enWinID.WI_IngotsWithDrawView, "IngotsWithDrawView" },
            { enWinID.WI_IngotsWithDrawLimitView, "IngotsWithDrawLimitView" },
            { enWinID.WI_WithDrawRecordView, "WithDrawRecordView" },
            { enWinID.WI_DailySignView, "DailySignView" },
            { enWinID.WI_ClickTipsView, "ClickTipsView" },
            { enWinID.WI_ClickAwardView, "ClickAwardView" },
            { enWinID.WI_ClickAwardNoneView, "ClickAwardNoneView" },
            { enWinID.WI_ClickNoDoTipsView, "ClickNoDoTipsView" },
            { enWinID.WI_CheatsView, "CheatsView" },
        };

        /// <summary>
        /// Prefix shared by every entry above; it must end with a slash because it is joined to
        /// each entry by plain string concatenation.
        /// </summary>
        public static string UIPrefabPath = "Prefabs/UI/";
    }
}
