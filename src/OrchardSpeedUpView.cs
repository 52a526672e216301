/*
 * Pop-up that offers an orchard speed-up paid for by watching a reward ad. onUpdateView shows the
 * remaining daily count from GameData, and onSpeedUp checks the market build flag and that count
 * before playing the ad. A finished ad calls GameData's speed-up and closes the window.
 */
using AppFrameWork;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OrchardSpeedUpView : UIWindow
{
    //测试预制体关闭按钮
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Button Close;

    [SerializeField]
    private Button m_speedUpBtn;

    [SerializeField]
    private Text m_count;

    public override void onInit()
    {
        windowID = enWinID.WI_OrchardSpeedUpView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_speedUpBtn.onClick.AddListener(onSpeedUp);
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
        // Written only here, so the count shown is the value at the time the window was last
        // updated.
        m_count.text = new StringBuilder().Append("今日剩余:").Append(GameData.Instance.SpeedUpCount).Append("次").ToString();
    }


    private void onSpeedUp()
    {
        App.Music.playButtonAudio("button");

        // The market build check runs before the count check, so there the player always gets the
        // not-open tip.
        if (GlobalConfig.isMarketAPK)
        {
            App.UIManager.addTips("功能暂未开放");
            return;
        }

        // A count of zero or below stops here, before any ad is requested.
        if (GameData.Instance.SpeedUpCount <= 0)
        {
            App.UIManager.addTips("加速次数已用完");
            return;
        }

        platformMgr.Instance.onShowRewardAd((bool error, JSONObject data) => 
        {
            if (!error)
            {
                // The speed-up and close happen only after a successful ad; on error the window
                // stays open and nothing is spent.
                GameData.Instance.onOrchardSpeedUp();
                closeCallback();
            }
                

        }, "TreeSpeedUp", "OrchardSpeedUpView");
    }
}
