/*
 * Main fixed game window that owns the top-level buttons and keeps its labels in sync with
 * GameData through UI-manager events and direct refresh calls. Awake wires the events and button
 * listeners. Start hides platform-specific buttons, then shows the guide on a first game or
 * otherwise starts the offline-award timer. Update pays a periodic online income. onUpdateView
 * refreshes the child nodes and every label at once. Two cooldowns live in this class: the pop
 * red-bag lock, set by CheckPopView and cleared by onRegainPopState, and the online-award lock,
 * cleared by onCountDown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
using DG.Tweening;
using AppFrameWork;

public class GameView : AppFrameWork.UIWindow
{
    [SerializeField] private GameObject m_headNode;
    [SerializeField] private GameObject m_redBagNode;
    [SerializeField] private GameObject m_moneyNode;
    [SerializeField] private ChangeNum m_changeNumNode;
    [SerializeField] private GameObject m_orchardLevelUpNode;
    [SerializeField] private GameObject m_ingotsNode;

    /// <summary>
    /// 果园树的等级
    /// </summary>
    [SerializeField] private Text m_orchardLevel;

    /// <summary>
    /// 果树数组
    /// </summary>
    [SerializeField] private List<TreeItem> TreeAry;

    /// <summary>
    /// 任务节点
    /// </summary>
    [SerializeField] private GameObject n_taskNode;


    /// <summary>
    /// 气泡红包按钮
    /// </summary>
    [SerializeField] private Button m_popRedBagBtn;

    /// <summary>
    /// 转盘按钮
    /// </summary>
    [SerializeField] private Button m_turnBtn;

    /// <summary>
    /// 每日任务按钮
    /// </summary>
    [SerializeField] private Button m_TaskBtn;

    /// <summary>
    /// 在线奖励按钮
    /// </summary>
    [SerializeField] private Button m_onlineAwardBtn;

    /// <summary>
    /// 在线奖励倒计时 
    /// </summary>
    [SerializeField] private Text m_onlineAwardCD;

    /// <summary>
    /// 秘籍按钮
    /// </summary>
    [SerializeField] private Button m_cheatsBtn;

    /// <summary>
    /// 金额数值
    /// </summary>
    [SerializeField] private Text m_moneyNum;


    /// <summary>
    /// 气泡红包界面状态阶段 0 开启 5 停止5秒 10 停止10秒
    /// </summary>
    private float m_popViewState;
    /// <summary>
    /// Seconds until the next passive money payout in Update. It starts at 10, so the first payout
    /// comes after 10 s and each later one 30 s apart.
    /// </summary>
    private float CountDownTime = 10;
    /// <summary>
    /// Number of 600-second waits that offLineAwardCountDown makes before opening the offline award
    /// window. With 2 the window opens after 1200 s, which is 20 minutes.
    /// </summary>
    private int m_offLineWaitCount = 2;
    /// <summary>
    /// True while the online award button can be used. A successful ad clears it, and onCountDown
    /// sets it again 60 s later.
    /// </summary>
    private bool m_onlineAwardState = true;

    public override void onInit()
    {
        windowID = AppFrameWork.enWinID.WI_GameView;
        windowType = AppFrameWork.enWinType.WT_Fixed;
        base.onInit();
    }

    private void Awake()
    {
        // Each handler takes an optional payload, so onUpdateView can also call it directly with
        // no argument.
        App.UIManager.on(EventConst.UPDATE_MONEY, onUpdateMoney);
        App.UIManager.on(EventConst.UPDATE_TREEARY, onUpdateTreeAryNode);
        App.UIManager.on(EventConst.ORCHARD_TREE_LEVELUP, onUpdateOrchardTreeLevel);
        App.UIManager.on(EventConst.UPDATE_TASK, onUpdateTask);
        App.UIManager.on(EventConst.POPREDBAGVIEW_CLOSE, CheckPopView);
        m_popRedBagBtn.onClick.AddListener(onOpenPopRedGagView);
        m_turnBtn.onClick.AddListener(onOpenTurnView);
        m_TaskBtn.onClick.AddListener(onOpenTaskView);
        m_onlineAwardBtn.onClick.AddListener(onOpenOnlineView);
        m_cheatsBtn.onClick.AddListener(onOpenCheatsView);
    }

    private void Start()
    {
        onInintPlatfrom();

        // On a first game the guide window is shown instead of starting offLineAwardCountDown, so
        // in that case this view never schedules the offline window.
        if (GameData.Instance.FirstGame)
        {
            App.UIManager.showWindow(AppFrameWork.enWinID.WI_GuideView).onUpdateView();
        }
        else
        {
            StartCoroutine(offLineAwardCountDown());
        }

        GameData.Instance.onInitClickData();

        //初始化在线奖励的计时组件
        m_onlineAwardCD.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Subtracting deltaTime makes the payout independent of frame rate. Any overshoot below
        // zero is dropped when the timer is reset to 30.
        CountDownTime -= UnityEngine.Time.deltaTime;
        if (CountDownTime <= 0)
        {
            // OffLineAwardView multiplies this same OnlineCoefficient by its offline count.
            GameData.Instance.addMoney(GameData.Instance.OnlineCoefficient);
            CountDownTime = 30;
        }
    }

    /// <summary>
    /// 协程 20分钟后自动打开离线界面
    /// </summary>
    /// <returns></returns>
    IEnumerator offLineAwardCountDown()
    {
        // Trace with the counter at 2: wait 600 s, counter becomes 1, wait 600 s, counter becomes
        // 0, loop exits, window opens. The coroutine opens the window once and then ends.
        do
        {
            yield return new WaitForSeconds(600);
            m_offLineWaitCount--;
        } while (m_offLineWaitCount > 0);
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_OffLineAwardView).onUpdateView();
    }

    public override void showWindow()
    {
        base.showWindow();
        GameLogic.Instance.inInitTipsView();
    }


    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);
        // Each node's component is fetched on every refresh, so each assigned object must carry
        // the matching component.
        m_headNode.GetComponent<HeadNode>().onUpdateNode();
        m_redBagNode.GetComponent<RedBagNode>().onUpdateNode();
        m_ingotsNode.GetComponent<IngotsNode>().onUpdateNode();
        m_orchardLevelUpNode.GetComponent<OrchardLevelNode>().onUpdateNode();
        // These calls pass no payload, so the money label updates without the ChangeNum animation.
        onUpdateMoney();
        onUpdateTreeAryNode();
        onUpdateOrchardTreeLevel();
        onUpdateTask();
        // This checks only AdCompetence. onInintPlatfrom also takes isMarketAPK into account.
        m_cheatsBtn.gameObject.SetActive(!GameData.Instance.AdCompetence);
    }

    private void onUpdateMoney(object eventParams = null)
    {
        m_moneyNum.text = GameData.Instance.MoneyNum.ToString();

        // An event payload is converted to a string and animated by ChangeNum. A direct call with
        // no payload only sets the label.
        if (eventParams != null)
        {
            m_changeNumNode.StartAnimate(eventParams.ToString());
        }
    }
    private void onUpdateOrhcardLevel(object eventParams = null)
    {
    }

    /// <summary>
    /// 刷新每个树的等级
    /// </summary>
    /// <param name="eventParams"></param>
    private void onUpdateTreeAryNode(object eventParams = null)
    {
        // Trees are matched to OrchardDataList by index, so that list needs at least TreeAry.Count
        // entries.
        for (int i = 0; i < TreeAry.Count; i++)
        {
            TreeAry[i].onUpdateData(GameData.Instance.OrchardDataList[i]);
        }
    }

    /// <summary>
    /// 打开气泡红包界面
    /// </summary>
    private void onOpenPopRedGagView()
    {
        App.Music.playButtonAudio("cancel");
        Debug.Log("打开气泡红包界面");
        // The value is compared exactly with the 0, 5 and 10 that CheckPopView sets. The reward
        // window opens only at 0, and the other states show a wait tip.
        if (m_popViewState == 0)
        {
            App.UIManager.showWindow(AppFrameWork.enWinID.WI_RedBagAwardView).onUpdateView();
        }
        else if (m_popViewState == 5)
        {
            App.UIManager.addTips("请5秒后再点击");
        }
        else if (m_popViewState == 10)
        {
            App.UIManager.addTips("请10秒后再点击");
        }

    }

    /// <summary>
    /// 打开转盘界面
    /// </summary>
    public void onOpenTurnView()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开转盘界面");
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_TurnView).onUpdateView();
    }

    /// <summary>
    /// 打开每日任务界面
    /// </summary>
    public void onOpenTaskView()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开任务界面");
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_DailyTaskView).onUpdateView();
    }

    /// <summary>
    /// 打开在线奖励界面
    /// </summary>
    public void onOpenOnlineView()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开在线奖励界面");
        // The button sound has already played when this check returns early during the 60 s lock.
        if (!m_onlineAwardState)
        {
            return;
        }
        if (GlobalConfig.isMarketAPK)
        {
            App.UIManager.addTips("功能暂未开放");
        }
        else
        {
            // On success the award is drawn, the button is locked and dimmed to alpha 200/255, and
            // the countdown starts. If the ad reports an error, nothing changes and the button can
            // be tried again.
            platformMgr.Instance.onShowRewardAd((error, data) =>
            {
                if (!error)
                {
                    GameData.Instance.onDrawOnlineAward();
                    m_onlineAwardState = false;
                    m_onlineAwardBtn.GetComponent<Image>().color = new Color(1, 1, 1, 200f / 255f);
                    StartCoroutine(onCountDown());
                }
            }, "OnlineAward" ,"GameView");
        }

    }

    public void onOpenCheatsView()
    {
        Debug.Log("打开秘籍界面");
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_CheatsView).onUpdateView();
    }

    public void onUpdateOrchardTreeLevel(object eventParams = null)
    {
        m_orchardLevel.text = GameData.Instance.getOrchardTreeALlLevel().ToString();
    }

    private void onUpdateTask(object eventParams = null)
    {
        // The payload is cast to string. A null payload passes through as null, and any non-string
        // payload throws InvalidCastException.
        n_taskNode.GetComponent<TaskNode>().onUpdateNode((string)eventParams);
    }

    private void CheckPopView(object eventParams = null)
    {
        // Thresholds are checked from the highest down. A count of 25 gives a 10 s lock and 12
        // gives a 5 s lock. Below 10 the state is left as it is, so from state 0 the coroutine
        // waits 0 s.
        if (GameData.Instance.PopRedBagVideoCount >= 20)
        {
            m_popViewState = 10;
        }
        else if (GameData.Instance.PopRedBagVideoCount >= 10)
        {
            m_popViewState = 5;
        }
        StartCoroutine(onRegainPopState(m_popViewState));
    }

    /// <summary>
    /// 在线奖励倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator onCountDown()
    {
        m_onlineAwardCD.gameObject.SetActive(true);
        // The label is first written after one second, showing "60", and then counts down to "1"
        // at the sixtieth second. The button is restored right after that.
        for (int i = 0; i < 60; i++)
        {
            yield return new WaitForSeconds(1);
            m_onlineAwardCD.text = (60 - i).ToString();
        }
        m_onlineAwardState = true;
        m_onlineAwardCD.gameObject.SetActive(false);
        m_onlineAwardBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// 恢复气泡红包按钮状态
    /// </summary>
    /// <returns></returns>
    IEnumerator onRegainPopState(float time)
    {
        // The wait length is the value passed in when the coroutine starts, so later changes to
        // m_popViewState do not shorten or lengthen it.
        yield return new WaitForSeconds(time);
        m_popViewState = 0;
    }

    /// <summary>
    /// 初始化平台的ui
    /// </summary>
    private void onInintPlatfrom()
    {
        // Market builds hide all five feature buttons. The cheats button is also hidden whenever
        // AdCompetence is true.
        m_popRedBagBtn.gameObject.SetActive(!GlobalConfig.isMarketAPK);
        m_turnBtn.gameObject.SetActive(!GlobalConfig.isMarketAPK);
        m_TaskBtn.gameObject.SetActive(!GlobalConfig.isMarketAPK);
        m_onlineAwardBtn.gameObject.SetActive(!GlobalConfig.isMarketAPK);
        m_cheatsBtn.gameObject.SetActive(!GlobalConfig.isMarketAPK && !GameData.Instance.AdCompetence);
    }




}
