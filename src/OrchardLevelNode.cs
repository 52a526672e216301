/*
 * Panel for the next orchard level. It shows the target level and fills four fruit items with that
 * level's demand data from the static tables. It refreshes on level-up and bag-item events, then
 * asks GameData to recheck the orchard level. The button opens the level-up window.
 */
using AppFrameWork;
using SimpleJSON;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class OrchardLevelNode : MonoBehaviour
{
    [SerializeField] private Text m_orchardLevel;
    [SerializeField] private Text m_levelTips;
    [SerializeField] private Text m_drawText;
    [SerializeField] private FruitItem[] m_fruitItems;
    [SerializeField] private Button m_orchardLevelBtn;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // These subscriptions are removed in OnDestroy, so a destroyed node receives no further
        // events.
        App.UIManager.on(EventConst.ORCHARD_TREE_LEVELUP, onUpdateNode);
        App.UIManager.on(EventConst.UPDATE_BAGITEM, onUpdateNode);
        m_orchardLevelBtn.onClick.AddListener(onOpenOrchardLevelView);
    }

    private void OnDestroy()
    {
        App.UIManager.off(EventConst.ORCHARD_TREE_LEVELUP, onUpdateNode);
        App.UIManager.off(EventConst.UPDATE_BAGITEM, onUpdateNode);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void onUpdateNode(object eventParams = null)
    {
        // Both labels show OrchardLevel + 1, the level being upgraded to. For example,
        // OrchardLevel 2 shows level 3.
        m_orchardLevel.text = new StringBuilder().Append("<size=50>" + (GameData.Instance.OrchardLevel + 1) + "</size>级果园").ToString();
        m_levelTips.text = new StringBuilder().Append("升级到").Append(GameData.Instance.OrchardLevel + 1).Append("级果园").ToString();
        // If the next level has no level-up row, the refresh stops here. The fruit items keep
        // their previous data and checkOrchardLevel is not called.
        if (App.GlobalTable.getTableData("StaticOrchardLevelUp", GameData.Instance.OrchardLevel + 1) == null)
        {
            Debug.LogError("Error Table => StaticOrchardLevelUp" + GameData.Instance.OrchardLevel + " Is Not Have");
            return;
        }
        JSONNode OrchardDemandData = App.GlobalTable.getTableData("StaticOrchardDemand", GameData.Instance.OrchardLevel + 1);
        if (OrchardDemandData == null)
        {
            Debug.LogError("Error Table => StaticOrchardDemand" + GameData.Instance.OrchardLevel + " Is Not Have");
            return;
        }
        // Exactly four items are filled, so m_fruitItems needs at least four entries. Demand
        // entries beyond the table's Count become null. For example, with Count 2, items 3 and 4
        // receive null data, and their ids are always 1 to 4.
        for (int i = 0; i < 4; i++)
        {
            Dictionary<string, object> valuesDict = new Dictionary<string, object>();
            valuesDict.Add("id", i + 1);
            valuesDict.Add("data", (OrchardDemandData.Count >= i + 1) ? OrchardDemandData[i] : null);
            m_fruitItems[i].onInitData(valuesDict);
        }
        GameData.Instance.checkOrchardLevel();
    }

    /// <summary>
    /// 打开果园升级界面
    /// </summary>
    private void onOpenOrchardLevelView()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开果园升级界面");
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_OrchardLevelUpView).onUpdateView();
    }
}
