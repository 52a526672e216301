/*
 * Popup for the bubble red bag. Watching a rewarded ad increments the video count, shows an award
 * of red-bag money plus ingots, and emits POPREDBAGVIEW_CLOSE so GameView can start its click
 * cooldown. Closing without claiming shows an interstitial ad 1.5 s later.
 */
using AppFrameWork;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedBagAwardView : UIWindow
{

    /// <summary>
    /// 全屏大按钮
    /// </summary>
    [SerializeField] private Button Panel;
    [SerializeField] private Button Close;
    [SerializeField] private Button m_drawBtn;
    [SerializeField] private Image[] m_tipImageAry;

    public override void onInit()
    {
        windowID = AppFrameWork.enWinID.WI_RedBagAwardView;
        windowType = AppFrameWork.enWinType.WT_PopUp;
        base.onInit();
    }

    // Use this for initialization
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(onCloseView);
        m_drawBtn.onClick.AddListener(onVideoDrawAward);
    }

    // Use this for initialization
    void Start()
    {
        foreach (Image img in m_tipImageAry)
        {
            img.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void showWindow()
    {
        base.showWindow();
        // From the tenth watched video onward, one randomly chosen tip image is shown. The range
        // passed in is 0 to Length - 1.
        if (GameData.Instance.PopRedBagVideoCount >= 10)
        {
            int tipIndex = App.RandomUtils.limitInteger(0, m_tipImageAry.Length - 1);
            m_tipImageAry[tipIndex].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 视频领取奖励
    /// </summary>
    private void onVideoDrawAward()
    {
        App.Music.playButtonAudio("button");
        if (GlobalConfig.isMarketAPK)
        {
            App.UIManager.addTips("功能暂未开放");
        }
        else
        {
            platformMgr.Instance.onShowRewardAd((error, data) =>
            {
                if (!error)
                {
                    // The count is incremented before onDrawAward emits the close event, so
                    // GameView.CheckPopView sees the new value. For example, going from 9 to 10
                    // puts the button on a 5 s lock.
                    GameData.Instance.PopRedBagVideoCount += 1;
                    onDrawAward();
                }
            }, "RedBagAward", "RedBagAwardView");
        }
    }

    private void onDrawAward()
    {
        List<AwardData> awardDataList = new List<AwardData>();
        AwardData redData = new AwardData();
        redData.type = AwardDataType.redbag;
        // The red-bag amount is random between 100 and 200, while the ingot amount is always 100.
        redData.num = App.RandomUtils.limitInteger(100, 200);
        awardDataList.Add(redData);
        AwardData ingotsData = new AwardData();
        ingotsData.type = AwardDataType.ingots;
        ingotsData.num = 100;
        awardDataList.Add(ingotsData);
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_AwardView).onUpdateView(awardDataList);
        // The event is emitted only after a successful ad. Closing through onCloseView sets no
        // cooldown.
        App.UIManager.emit(EventConst.POPREDBAGVIEW_CLOSE);
        closeCallback();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void onCloseView()
    {
        closeCallback();
        GameLogic.Instance.ADDelayShow(1.5f, (error) =>
        {
            platformMgr.Instance.ShowInterAD();
        });
    }
}
