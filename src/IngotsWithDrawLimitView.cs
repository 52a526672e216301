/*
 * Popup that holds back a withdrawal gear until enough videos are watched. The caller passes the
 * 1-based gear number to onUpdateView, which turns it into an index into
 * GameConst.IngotsWithDrawNum and IngotsWithDrawVideoCount. If the threshold is already met the
 * window closes; otherwise it shows the requirement and the current count. Each successful reward
 * ad re-runs onUpdateView with the same gear, so the window closes once the threshold is reached.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using AppFrameWork;

public class IngotsWithDrawLimitView : UIWindow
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

    /// <summary>
    /// Zero-based gear index, kept so onVideo can rebuild the 1-based value.
    /// </summary>
    private int m_gear;
    // Use this for initialization

    public override void onInit()
    {
        windowID = enWinID.WI_IngotsWithDrawLimitView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

    void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_videoBtn.onClick.AddListener(onVideo);
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public override void showWindow()
    {
        base.showWindow();
    }

    public override void onUpdateView(System.Object values = null)
    {
        base.onUpdateView(values);
        // values must be a boxed int, e.g. gear 2 gives index 1; null or another type throws here.
        m_gear = (int)values - 1;
        if (checkVideoCount(m_gear))
        {
            closeCallback();
            return;
        }

        m_doc.text = new StringBuilder().Append(GameConst.IngotsWithDrawNum[m_gear]).Append("元提现需要至少").Append(GameConst.IngotsWithDrawVideoCount[m_gear]).Append("次观看视频").ToString();
        m_num.text = new StringBuilder().Append("当前观看").Append("<color=#ff0000ff>").Append(GameData.Instance.IngotsWithDrawVideoCount).Append("</color>").Append("次").ToString();
    }

    public bool checkVideoCount(int gearIndex)
    {
        // Compares the shared withdraw-video counter with this gear's threshold; reaching it
        // counts as met.
        if (GameData.Instance.IngotsWithDrawVideoCount >= GameConst.IngotsWithDrawVideoCount[gearIndex])
        {
            closeCallback();
            return true;
        }
        return false;
    }

    private void onVideo()
    {
        platformMgr.Instance.onShowRewardAd((bool error, JSONObject data) =>
        {
            if (!error)
            {
                // Adds 1 back because onUpdateView subtracts it.
                onUpdateView(m_gear + 1);
            }
        }, "IngotsWithDrawLimitView", "IngotsWithDrawLimit");
    }
}
