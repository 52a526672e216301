/*
 * Pop-up that shows a fruit tree's stats and lets the player unlock it with money or a reward ad.
 * onUpdateView takes the fruit ID, loads its StaticFruit row into fruitData and fills the texts;
 * both unlock handlers read price and reward from that cached row, so the window must be updated
 * before a button is pressed. A successful unlock adds the row's red-bag award and closes the
 * window.
 */
using AppFrameWork;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SimpleJSON;

public class UnlockTreeView : UIWindow
{
    //测试预制体关闭按钮
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Button Close;

    [SerializeField]
    private Image m_treeImage;
    [SerializeField]
    private Text m_treeName;
    [SerializeField]
    private Text m_doc;
    [SerializeField]
    private Text m_growTime;
    [SerializeField]
    private Text m_moneyAward;
    [SerializeField]
    private Text m_redBagAward;

    [SerializeField]
    private GameObject m_gold;
    [SerializeField]
    private Button m_moneyBtn;
    [SerializeField]
    private Text m_moneySpend;
    [SerializeField]
    private Button m_videoBtn;

    private int m_itemID;
    /// <summary>
    /// StaticFruit row of the fruit shown, kept for the unlock handlers.
    /// </summary>
    private JSONNode fruitData;

    public override void onInit()
    {
        windowID = enWinID.WI_UnlockTreeView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_moneyBtn.onClick.AddListener(onMoneyUnlock);
        m_videoBtn.onClick.AddListener(onVideoUnlock);
    }

    void Start()
    {
        // Done once in Start, so the gold node follows the build flag for the window's lifetime.
        onInintPlatfrom();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void showWindow()
    {
        base.showWindow();
      
    }

    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);
        m_itemID = (int)values;
        Debug.Log(values);
        fruitData = App.GlobalTable.getTableData("StaticFruit", m_itemID);
        if (fruitData == null)
        {
            Debug.LogError("Error Table => StaticFruit" + m_itemID + " Is Not Have");
            return;
        }
        m_treeImage.sprite = Resources.Load("Image/fruit/" + (string)fruitData["name"], typeof(Sprite)) as Sprite;
        // SimpleJSON converts the node to its string value here without an explicit cast.
        m_treeName.text = fruitData["doc"];
        // The description text is cleared each time the window is updated.
        m_doc.text = "";
        m_growTime.text = (string)fruitData["growTime"] + "分钟";
        m_moneyAward.text = fruitData["plantMoneyAward"];
        m_redBagAward.text = fruitData["unlockAward"];
        m_moneySpend.text = (string)fruitData["unlockSpend"] + "解锁";
    }

    private void onMoneyUnlock()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("钞票解锁");
        // UnlockFruit is given the row's price and its result decides the reward; on false nothing
        // is added and the window stays open.
        if(GameData.Instance.UnlockFruit(m_itemID, fruitData["unlockSpend"].AsInt))
        {
            GameData.Instance.addRedBag(fruitData["unlockAward"].AsInt);
            closeCallback();
        }
    }

    private void onVideoUnlock()
    {
        App.Music.playButtonAudio("button");

        if (GlobalConfig.isMarketAPK)
        {
            App.UIManager.addTips("功能暂未开放");
            return;
        }

        Debug.Log("视频解锁");
        platformMgr.Instance.onShowRewardAd((bool error, JSONObject data) => {
            if (!error)
            {
                // A price of 0 unlocks without cost; the result is not checked, so the red bag is
                // added whenever the ad succeeds.
                GameData.Instance.UnlockFruit(m_itemID, 0);
                GameData.Instance.addRedBag(fruitData["unlockAward"].AsInt);
                closeCallback();
            }
        }, "UnlockFruit", "UnlockTreeView");
    }

    private void onInintPlatfrom() {
        // The gold node is visible only in the market build.
        m_gold.SetActive(GlobalConfig.isMarketAPK);
    }
}
