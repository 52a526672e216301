/*
 * Pop-up for unlocking an orchard slot either with money or by watching a reward ad. onUpdateView
 * takes the slot ID, reads the StaticOrchardUnlock row one above it and caches the price, which
 * the money handler then charges. Both paths call GameData's unlock for the slot and close on
 * success.
 */
using AppFrameWork;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SimpleJSON;

public class UnlockOrchardView : UIWindow
{
    //测试预制体关闭按钮
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Button Close;

    [SerializeField]
    private Button m_moneyBtn;
    [SerializeField]
    private Text m_moneySpend;
    [SerializeField]
    private Button m_videoBtn;

    private int m_itemID;

    /// <summary>
    /// Cached by onUpdateView so the money handler charges the price that was shown.
    /// </summary>
    private int m_unlockSpend;
    public override void onInit()
    {
        windowID = enWinID.WI_UnlockOrchardView;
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
        // Rows are keyed one above the slot ID: slot 0 reads row 1.
        var tableData = App.GlobalTable.getTableData("StaticOrchardUnlock", m_itemID + 1);
        if (tableData == null)
        {
            Debug.LogError("Error Table => StaticOrchardUnlock" + m_itemID + 1 + " Is Not Have");
            return;
        }

        m_moneySpend.text = (string)tableData["unlockSpend"] + "解锁";
        // The price is parsed from the same field that is shown as text.
        m_unlockSpend = tableData["unlockSpend"].AsInt;

    }

    private void onMoneyUnlock()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("钞票解锁");
        // useMoney decides whether the player can pay; on false the window stays open and the slot
        // stays locked.
        if(GameData.Instance.useMoney(m_unlockSpend))
        {
            GameData.Instance.onUnlockOrchardTree(m_itemID);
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

        // The ad path unlocks the same slot without taking any money, and only when the ad reports
        // no error.
        platformMgr.Instance.onShowRewardAd((bool error, JSONObject data) => {
            if (!error)
            {
                Debug.Log("视频解锁");
                GameData.Instance.onUnlockOrchardTree(m_itemID);
                closeCallback();
            }
            
        }, "UnlockTree", "UnlockOrchardView");
       
    }

 

}
