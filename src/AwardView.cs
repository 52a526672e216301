/*
 * Reward popup that shows up to two award entries, keeps the amount of each currency type, and
 * credits those amounts to GameData when the draw button is pressed. onUpdateView must run before
 * the draw button is used, because it fills the three amount fields that onDrawAward reads.
 * Updating the view and closing it each schedule an interstitial ad 1.5 seconds later. The
 * INTER_AD_CLOSE event subscribed in Awake answers with a flow ad.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using AppFrameWork;
/// <summary>
/// 奖励界面
/// </summary>
public class AwardView : UIWindow
{
    [SerializeField] private Button Panel;
    [SerializeField] private Button Close;

    [SerializeField] private Button m_drawBtn;
    [SerializeField] private List<AwardItem> m_awardItemAry;


    /// <summary>
    /// These amounts are set by onUpdateView and paid out by onDrawAward; zero means that currency
    /// is not part of this reward and is skipped.
    /// </summary>
    private float m_moneyAward;//金币奖励
    private float m_redbagAward;//红包奖励
    private float m_ingotsAward;//元宝奖励

    public override void onInit()
    {
        windowID = enWinID.WI_AwardView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

	private void Awake()
	{
        // Paired with the off call in OnDestroy so a destroyed view no longer receives the
        // ad-close event.
        App.UIManager.on(EventConst.INTER_AD_CLOSE, onInterADClose);
		Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_drawBtn.onClick.AddListener(onDrawAward);
    }

    private void OnDestroy()
    {
        App.UIManager.off(EventConst.INTER_AD_CLOSE, onInterADClose);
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

    /*
    * 更新界面
    */
    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);

        // Reset first so amounts from a previous showing are not paid again.
        m_moneyAward = 0;
        m_redbagAward = 0;
        m_ingotsAward = 0;
        List<AwardData> t_valuesData = values as List<AwardData>;
        // Only the first two entries are read, so the list must hold at least two; if both have
        // the same type, the second amount wins.
        for (int i = 0; i < 2; i++)
        {
            m_awardItemAry[i].onUpdateNode(t_valuesData[i]);
            if (t_valuesData[i].type == AwardDataType.money)
            {
                m_moneyAward = t_valuesData[i].num;
            }
            else if (t_valuesData[i].type == AwardDataType.redbag)
            {
                m_redbagAward = t_valuesData[i].num;
            }
            else if (t_valuesData[i].type == AwardDataType.ingots)
            {
                m_ingotsAward = t_valuesData[i].num;
            }
        }
        //插屏广告
        GameLogic.Instance.ADDelayShow(1.5f, (error) => {
            platformMgr.Instance.ShowInterAD();
        });
    }

    private void onDrawAward()
    {
        App.Music.playButtonAudio("cancel");

        if (m_moneyAward != 0)
        {
            GameData.Instance.addMoney(m_moneyAward);
        }
        if (m_redbagAward != 0)
        {
            GameData.Instance.addRedBag(m_redbagAward);
        }
        if (m_ingotsAward != 0)
        {
            GameData.Instance.addIngots(m_ingotsAward);
        }

        closeCallback();
    }

    private void onInterADClose(object eventParams = null)
    {
        platformMgr.Instance.ShowFlowAd();
    }

    public override void closeCallback()
    {
        base.closeCallback();
        //插屏广告
        GameLogic.Instance.ADDelayShow(1.5f, (error) => {
            AdController.GetInstance().ShowInterAd(null);
        });
    }
}
