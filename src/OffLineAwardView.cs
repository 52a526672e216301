/*
 * Popup that reports how long the player was offline and lets them claim the offline coin reward.
 * onUpdateView computes the amount and stores it in m_offlineAwardNum. The two claim buttons then
 * add it either once, or twice after a rewarded ad, and close the popup.
 */
using AppFrameWork;
using SimpleJSON;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class OffLineAwardView : UIWindow
{

    /// <summary>
    /// 全屏大按钮
    /// </summary>
    [SerializeField] private Button Panel;
    [SerializeField] private Button Close;

    [SerializeField] private Text m_offlineTime;
    [SerializeField] private Text m_offlineAward;
    [SerializeField] private Button m_doubleBtn;
    [SerializeField] private Button m_drawBtn;

    /// <summary>
    /// 领取金额
    /// </summary>
    private int m_offlineAwardNum;

    public override void onInit()
    {
        windowID = AppFrameWork.enWinID.WI_OffLineAwardView;
        windowType = AppFrameWork.enWinType.WT_PopUp;
        base.onInit();
    }

    // Use this for initialization
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_doubleBtn.onClick.AddListener(onDoubleDraw);
        m_drawBtn.onClick.AddListener(onDraw);
    }

    // Use this for initialization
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
        m_offlineTime.text = new StringBuilder().Append("您已离线").Append(GameData.Instance.OfflineTime.hour).Append("小时")
                                                .Append(GameData.Instance.OfflineTime.min).Append("分钟").ToString();
        // The reward is the offline count times the online coefficient, for example count 5 with
        // coefficient 3 gives 15, shown as "+15". onUpdateView must run before either claim button
        // reads it.
        m_offlineAwardNum = GameData.Instance.OfflineTime.count * GameData.Instance.OnlineCoefficient;
        m_offlineAward.text = "+" + m_offlineAwardNum;
    }

    /// <summary>
    /// 视频双倍领取
    /// </summary>
    private void onDoubleDraw()
    {
        App.Music.playButtonAudio("button");
        if (GlobalConfig.isMarketAPK)
        {
            App.UIManager.addTips("功能暂未开放");
        }
        else
        {
            // Money is added and the popup closed only when the ad reports no error. On a failure
            // the popup stays open, so the single claim remains available.
            platformMgr.Instance.onShowRewardAd((error, data) =>
            {
                if (!error)
                {
                    GameData.Instance.addMoney(m_offlineAwardNum * 2);
                    closeCallback();
                }
            }, "OfflineDouible", "OffLineAwardView");
        }
    }

    private void onDraw()
    {
        App.Music.playButtonAudio("button");
        // The reward is added once, with no ad, and the popup closes at once.
        GameData.Instance.addMoney(m_offlineAwardNum);
        closeCallback();
    }


}
