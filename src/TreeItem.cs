/*
 * Drives one orchard tree slot in the UI: onUpdateData copies an OrchardTreeData into fields, and
 * onUpdateItem turns them into the locked or unlocked view, the fruit's Min or Max state, and the
 * level-up buttons. While a fruit is growing, Update recomputes elapsed seconds each frame, fills
 * the progress bar and countdown, and flips the fruit to Max once the grow time has passed. Button
 * handlers open windows, spend money, play a rewarded ad or harvest. Events from App.UIManager
 * refresh the level, shorten the grow time or run a guided harvest. onUpdateData must run before
 * these, since they all read m_itemID and the fruit fields it sets.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using AppFrameWork;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Unity component for one tree slot; the serialized fields hold its lock, fruit, progress and
/// upgrade widgets.
/// </summary>
public class TreeItem : MonoBehaviour
{
    //已解锁界面
    [SerializeField] private GameObject m_unlockNode;
    //未解锁界面
    [SerializeField] private GameObject m_lockNode;
    //果实状态图
    [SerializeField] private Image m_fruitStateImage;
    //种植按钮
    [SerializeField] private Button m_addFruitBtn;
    //加速按钮
    [SerializeField] private Button m_speedUpBtn;
    //收获按钮
    [SerializeField] private Button m_takeBtn;
    //钞票升级
    [SerializeField] private Button m_moneyLevelUpBtn;
    //钞票升级等级文本
    [SerializeField] private Text m_moneyBtnLevel;
    //钞票升级所消耗的钞票数量
    [SerializeField] private Text m_moneyBtnSpend;
    //视频升级
    [SerializeField] private Button m_VideoLevelUpBtn;
    //视频升级等级文本
    [SerializeField] private Text m_viodeBtnLevel;
    //进度条
    [SerializeField] private Slider m_progressBar;
    //进度条时间
    [SerializeField] private Text m_progressValue;
    //解锁果树按钮
    [SerializeField] private Button m_UnlockBtn;

    //果树ID
    private int m_itemID;
    //果树状态
    private bool m_lockState;
    //果实ID
    private int m_fruitID;
    //果实状态
    private enTreeFruitState m_fruitState;
    //果实种植时间
    private double m_plantingTime;
    //果树等级
    private int m_treeLevel;
    //果实成熟时间
    private double m_fruitGrowTime;
    private OrchardTreeData m_treeData;
    private Dictionary<string, object> treeData;
    //果实表格数据
    private JSONNode m_fruitData;

    void Awake()
    {
    
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start registers the listeners once, so every click and event handler below depends on
        // Start having run.
        m_UnlockBtn.onClick.AddListener(onUnlockTree);
        m_addFruitBtn.onClick.AddListener(onAddFruit);
        m_speedUpBtn.onClick.AddListener(onSpeedUp);
        m_takeBtn.onClick.AddListener(onTake);
        m_moneyLevelUpBtn.onClick.AddListener(onMoneyLevelUp);
        m_VideoLevelUpBtn.onClick.AddListener(onVideoLevelUp);


        // These UI events reach every TreeItem; onGuideTake acts only on the slot whose m_itemID
        // is 0.
        App.UIManager.on(EventConst.ORCHARD_TREE_LEVELUP, onUpdateItemLevel);
        App.UIManager.on(EventConst.ORCHARD_SPEEDUP, onOrchardSpeedUp);
        App.UIManager.on(EventConst.GUIDE_TAKE, onGuideTake);
    }

    /// <summary>
    /// 更新单个果树状态
    /// </summary>
    /// <param name="data"></param>
    public void onUpdateData(OrchardTreeData data)
    {
        // The data object is kept so onOrchardSpeedUp can call speedUpFruit on it later.
        m_treeData = data;
        m_itemID = data.ItemID;
        m_lockState = data.locked;
        m_fruitID = data.fruitID;
        m_plantingTime = data.plantingTime;

        onUpdateItem();
    }

    /// <summary>
    /// 更新树状态
    /// </summary>
    private void onUpdateItem()
    {
        //更新树状态
        m_lockNode.gameObject.SetActive(m_lockState);
        m_unlockNode.gameObject.SetActive(!m_lockState);

        // While locked, only the active state of the two nodes changes; fruit state, buttons and
        // level texts keep their last values.
        if (!m_lockState)
        {
            //种植
            m_addFruitBtn.gameObject.SetActive(m_fruitID == -1);
            m_fruitStateImage.gameObject.SetActive(m_fruitID != -1);
            //加速
            m_speedUpBtn.gameObject.SetActive(m_fruitID != -1);
            //收获
            m_takeBtn.gameObject.SetActive(m_fruitID != -1);

            if (m_fruitID != -1)
            {
                m_fruitData = App.GlobalTable.getTableData("StaticFruit", m_fruitID);
                // If the fruit row is missing, the method logs and returns before the fruit state,
                // image and level texts are refreshed.
                if (m_fruitData == null)
                {
                    Debug.LogError("Error Table => StaticFruit" + m_fruitID + " Is Not Have");
                    return;
                }

                // growTime is read in minutes and stored in seconds; for example, 5 becomes 300.
                m_fruitGrowTime = m_fruitData["growTime"].AsInt * 60;
                // The current time is divided by 1000 and floored before plantingTime is
                // subtracted, so the fruit is Max once at least m_fruitGrowTime seconds have
                // passed.
                if ((int)System.Math.Floor(GameUtility.ConvertDateTimeInt(System.DateTime.Now) / 1000d) - m_plantingTime >= m_fruitGrowTime)
                {
                    //成熟
                    m_fruitState = enTreeFruitState.Max;
                }
                else
                {
                    m_fruitState = enTreeFruitState.Min;
                }

                onUpdateFruit();
            }
            else
            {
                m_fruitState = enTreeFruitState.None;
            }
            onUpdateCon();
            onUpdateItemLevel();
        }
    }
    /// <summary>
    /// 更新果实图
    /// </summary>
    private void onUpdateFruit()
    {
        // Any state other than Min, None included, selects the "_Max" sprite; the path is
        // Image/fruit/<name>_<Min|Max> under Resources.
        string fruitState = m_fruitState == enTreeFruitState.Min ? "Min" : "Max";
        StringBuilder url = new StringBuilder("Image/fruit/").Append((string)m_fruitData["name"]).Append("_").Append(fruitState);

        m_fruitStateImage.sprite = Resources.Load(url.ToString(), typeof(Sprite)) as Sprite;

        onUpdateCon();
    }
    //果树果实状态
    private void onUpdateCon()
    {
        // This runs after the fruit-presence toggles above and overrides them: speed-up and
        // progress show only in Min, harvest only in Max, and none of them show in None.
        m_speedUpBtn.gameObject.SetActive(m_fruitState == enTreeFruitState.Min);

        m_progressBar.gameObject.SetActive(m_fruitState == enTreeFruitState.Min);
        m_progressValue.gameObject.SetActive(m_fruitState == enTreeFruitState.Min);

        m_takeBtn.gameObject.SetActive(m_fruitState == enTreeFruitState.Max);
    }
    /// <summary>
    /// 更新果树等级
    /// </summary>
    /// <param name="eventParams"></param>
    private void onUpdateItemLevel(object eventParams = null)
    {
        // The level is read from GameData by m_itemID, not from m_treeData, so a level-up event
        // shows the stored level.
        m_treeLevel = GameData.Instance.OrchardDataList[m_itemID].level;

        // When the level is a multiple of TreePromotion, the only upgrade is the video button;
        // otherwise only the money button shows. For example, with TreePromotion 5, levels 5 and
        // 10 show the video button.
        int index = m_treeLevel % GameConst.TreePromotion;

        //钞票升级
        m_moneyLevelUpBtn.gameObject.SetActive(index != 0);

        m_moneyBtnLevel.text = (m_treeLevel + 1).ToString();                         //钞票升级 - 树木等级 
        // This shows the same cost that onMoneyLevelUp charges: level plus TreeLevelUpBaseConsume.
        m_moneyBtnSpend.text = (m_treeLevel + GameConst.TreeLevelUpBaseConsume).ToString();      //钞票升级 - 需求金钱

        //视频升级
        m_VideoLevelUpBtn.gameObject.SetActive(index == 0);

        m_viodeBtnLevel.text = (m_treeLevel + 1).ToString();                         //视频升级 - 树木等级 
    }
    /// <summary>
    /// 成熟时间进度条
    /// </summary>
    void Update()
    {
        // Only a growing fruit is polled; on maturing the state becomes Max, so this block stops
        // running after one sprite swap.
        if (m_fruitState == enTreeFruitState.Min)
        {
            int elapsed = Mathf.FloorToInt((float)(GameUtility.ConvertDateTimeInt(System.DateTime.Now) / 1000d - m_plantingTime));
            if (elapsed >= m_fruitGrowTime)
            {
                //成熟
                m_fruitState = enTreeFruitState.Max;
                onUpdateFruit();
            }
            else
            {
                //未成熟
                m_fruitState = enTreeFruitState.Min;
                // Example: with a grow time of 300 and 125 seconds elapsed, progress is about
                // 0.417 and 175 seconds remain, which is 2 minutes and 55 seconds. Minutes and
                // seconds are split into tens and units digits, so the text reads 02:55.
                double progress = elapsed / m_fruitGrowTime;
                //进度
                m_progressBar.value = (float)progress;
                double time = m_fruitGrowTime - elapsed;
                //分
                int minutes = Mathf.FloorToInt((float)(time / 60));
                int min1 = Mathf.FloorToInt(minutes / 10f);
                int min2 = minutes % 10;
                //秒
                double scend = time % 60;
                int scend1 = Mathf.FloorToInt((float)(scend / 10));
                double scend2 = scend % 10;
                //进度文本
                m_progressValue.text = new StringBuilder().Append(min1).Append(min2).Append(":").Append(scend1).Append(scend2).ToString();
            }
        }
    }

    /// <summary>
    /// 解锁果树
    /// </summary>
    private void onUnlockTree()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("解锁树木");
        // The window is given this tree's ID so it knows which slot to unlock; planting at 239
        // works the same way.
        App.UIManager.showWindow(enWinID.WI_UnlockOrchardView).onUpdateView(m_itemID);
    }
    /// <summary>
    /// 添加果实
    /// </summary>
    public void onAddFruit()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("种植水果");
        App.UIManager.showWindow(enWinID.WI_PlantTerrView).onUpdateView(m_itemID);
    }
    /// <summary>
    /// 加速
    /// </summary>
    public void onSpeedUp()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("加速");
        App.UIManager.showWindow(enWinID.WI_OrchardSpeedUpView).onUpdateView(null);
    }
    /// <summary>
    /// 收获
    /// </summary>
    public void onTake()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("收获");

        //上层果实索引
        JSONNode demandTableData = App.GlobalTable.getTableData("StaticOrchardDemand", (GameData.Instance.OrchardLevel + 1));
        if (demandTableData == null)
        {
            Debug.LogError("Error Table => StaticOrchardDemand" + GameData.Instance.OrchardLevel + " Is Not Have");
            return;
        }
        int layer = -1;
        for (int i = 0; i < demandTableData.Count; i++)
        {
            if (demandTableData[i]["fruitID"].AsInt == m_fruitID)
            {
                layer = i;
                break;
            }
        }

        // If no entry matches, no animation plays, but the reward and the reset below still
        // happen.
        if (layer != -1)
        {
            GameLogic.Instance.GameTips.onFruitAni(new StringBuilder().Append("Image/fruit/").Append((string)m_fruitData["name"]).ToString(), layer);
        }
        //minus果实
        GameData.Instance.onOrhcardRewardFruit(m_itemID, m_fruitID);
        // Clearing the fruit ID and calling onUpdateItem moves the state to None and shows the
        // plant button again.
        m_fruitID = -1;

        onUpdateItem();
    }
    /// <summary>
    /// 钞票等级升级
    /// </summary>
    private void onMoneyLevelUp()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("钞票升级");
        int spendMoney = m_treeLevel + GameConst.TreeLevelUpBaseConsume;  //需求钞票
        // The level rises only when useMoney returns true.
        bool paid = GameData.Instance.useMoney(spendMoney);
        if (paid)
        {
            GameData.Instance.onOrchardTreeLevelUp(m_itemID);
        }
    }
    /// <summary>
    /// 视频等级升级
    /// </summary>
    private void onVideoLevelUp()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("视频升级");
        // In market builds the ad path is replaced by a tip and the method returns without
        // upgrading.
        if (GlobalConfig.isMarketAPK == true)
        {
            App.UIManager.addTips("功能暂未开放");
            return;
        }

        platformMgr.Instance.onShowRewardAd((error, data) =>
        {
            //异常判断
            if (error == false)
            {
                // The tree levels up only when the ad callback reports no error.
                GameData.Instance.onOrchardTreeLevelUp(m_itemID);
            }
        }, "videoLevelUp", "GameView");
    }
    //果园加速
    private void onOrchardSpeedUp(object eventParams = null)
    {
        m_treeData.speedUpFruit();
        // Planting time is moved back by 600 seconds, ten minutes, so the next Update reads more
        // elapsed time and may mark the fruit ripe.
        m_plantingTime -= 600f;
    }

    private void onGuideTake(object eventParams = null)
    {
        if (m_itemID != 0)
        {
            return;
        }

        GameLogic.Instance.GameTips.onFruitAni("Image/fruit/strawberry", 0);

        // The guided harvest always rewards fruit ID 1 for tree 0. It clears m_fruitID but does
        // not call onUpdateItem, so the view is refreshed only through the UPDATE_TREEARY event.
        GameData.Instance.onOrhcardRewardFruit(0, 1);
        m_fruitID = -1;

        App.UIManager.emit(EventConst.UPDATE_TREEARY, null);
    }
}
