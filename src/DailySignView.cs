/*
 * Popup for the daily sign task. It shows the required video count and how many videos were
 * watched today, and lets the player watch a reward ad that then refreshes both texts. Buttons are
 * wired in Awake, and onUpdateView reads GameData afresh each time it runs.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using AppFrameWork;

public class DailySignView : UIWindow
{
    [SerializeField]
    private Button Panel;
    [SerializeField]
    private Button Close;
    [SerializeField]
    private Text m_doc;
    [SerializeField]
    private Text m_num;
    [SerializeField]
    private Button m_videoBtn;
    // Use this for initialization

    public override void onInit()
    {
        windowID = enWinID.WI_DailySignView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

    void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_videoBtn.onClick.AddListener(onVideo);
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

    public override void onUpdateView(System.Object values = null)
    {
        base.onUpdateView(values);
        // Only at exactly 14 sign-ins does the requirement text switch to 50 videos; every other
        // count, including 15, shows 5.
        if (GameData.Instance.Sign.SignCount == 14)
        {
            m_doc.text = "任意位置观看50个视频";
        }
        else
        {
            m_doc.text = "任意位置观看5个视频";
        }
        // The watched count is wrapped in a rich-text color tag so only the number shows red, e.g.
        // 当前观看<color=#ff0000ff>3</color>次.
        m_num.text = new StringBuilder().Append("当前观看").Append("<color=#ff0000ff>").Append(GameData.Instance.EverydayVideoCount).Append("</color>").Append("次").ToString();
    }

    private void onVideo()
    {
        platformMgr.Instance.onShowRewardAd((bool error, JSONObject data) =>
        {
            if (!error)
            {
                // Called with no argument because values is not used here; the count is re-read
                // from GameData.
                onUpdateView();
            }
        },"DailySignView","Sign");
    }
}
