/*
 * Prize wheel. A watched reward ad picks a sector from the ad's ecpm, and the wheel spins there
 * through chained DOTween rotations. It then opens the award window. Spins are limited by
 * GameData's daily turn count.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;

/// <summary>
/// One wheel sector as an angle band in degrees, from downValue up to topValue.
/// </summary>
public class TurnTableItem
{
    public TurnItemType type;

    public float topValue;

    public float downValue;

    public TurnTableItem(TurnItemType type, float topValue, float downValue)
    {
        this.type = type;
        this.topValue = topValue;
        this.downValue = downValue;
    }
}

/// <summary>
/// TurnView
/// </summary>
public class TurnView : UIWindow
{
    /// <summary>
    /// Panel按钮
    /// </summary>
    [SerializeField]
    private Button Panel;

    /// <summary>
    /// Close按钮
    /// </summary>
    [SerializeField]
    private Button Close;

    [SerializeField]
    private GameObject m_turn;

    [SerializeField]
    private Button m_startTurnBtn;

    [SerializeField]
    private Text m_turnCount;

    private List<TurnTableItem> turnTableItemList = new List<TurnTableItem>();

    /// <summary>
    /// Set only in the ad callback, to 0, 1 or 2. Only the first three sectors are ever chosen.
    /// </summary>
    private int selectIndex;

    /// <summary>
    /// 动作回调定义
    /// </summary>
    public override void onInit()
    {
        windowID = enWinID.WI_TurnView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    private void Awake()
    {
        App.Music.playButtonAudio("button");
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_startTurnBtn.onClick.AddListener(onVideo);
    }

    /// <summary>
    /// 开始默认循环
    /// </summary>
    private void Start()
    {
        onInitView();
    }

    /// <summary>
    /// 更新循环
    /// </summary>
    private void Update()
    {

    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="values">参数</param>
    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);
        m_turnCount.text = "今日剩余" + GameData.Instance.TurnCount + "次";
    }

    /// <summary>
    /// Six 60° sectors going clockwise from 90° to −270°, with types repeating small, mid, big.
    /// Called once from Start.
    /// </summary>
    private void onInitView()
    {
        var item = new TurnTableItem(TurnItemType.small, 90, 30);
        turnTableItemList.Add(item);

        item = new TurnTableItem(TurnItemType.mid, 30, -30);
        turnTableItemList.Add(item);

        item = new TurnTableItem(TurnItemType.big, -30, -90);
        turnTableItemList.Add(item);

        item = new TurnTableItem(TurnItemType.small, -90, -150);
        turnTableItemList.Add(item);

        item = new TurnTableItem(TurnItemType.mid, -150, -210);
        turnTableItemList.Add(item);

        item = new TurnTableItem(TurnItemType.big, -210, -270);
        turnTableItemList.Add(item);
    }

    /// <summary>
    /// Resets the rotation so the relative tweens add up to a known final angle. The total is −360
    /// + (angle − 360) − 360, which ends at the random angle inside the chosen band.
    /// </summary>
    private void onTurn()
    {
        m_turn.transform.localRotation = Quaternion.identity;
        var item = turnTableItemList[selectIndex];
        var angle = UnityEngine.Random.Range(item.downValue, item.topValue);

        // Each stage starts in the OnKill of the previous one, so the award opens only after the
        // final tween ends.
        m_turn.transform.DORotate(new Vector3(0, 0, m_turn.transform.localEulerAngles.z - 360), 1, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetAutoKill().OnKill(() =>
        {
            angle -= 360;
            // Example: angle 10 becomes −350, turned over 350/360 ≈ 0.97 s, so the speed matches
            // the first 1-second full turn.
            m_turn.transform.DORotate(new Vector3(0, 0, angle), Mathf.Abs(angle) / 360, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetAutoKill().OnKill(() =>
            {
                // The last full turn eases with OutBack, which overshoots and settles back on the
                // same final angle.
                m_turn.transform.DORotate(new Vector3(0, 0, -360), 2, RotateMode.LocalAxisAdd).SetEase(Ease.OutBack).SetAutoKill().OnKill(() =>
                {
                    onDrawAward();
                });
            });
        });
    }

    private void onDrawAward()
    {
        var awardArray = new List<AwardData>();

        var awardData = new AwardData();
        awardData.type = AwardDataType.redbag;
        awardData.num = 123;
        awardArray.Add(awardData);

        awardData = new AwardData();
        awardData.type = AwardDataType.ingots;
        // The ingot count grows with the integer value of the chosen sector's type enum.
        awardData.num = (100 + (int)turnTableItemList[selectIndex].type * 10);
        awardArray.Add(awardData);

        App.UIManager.showWindow(enWinID.WI_AwardView).onUpdateView(awardArray);
    }

    /// <summary>
    /// Checks run in order: the market-build flag, then remaining turns. The ad is shown only when
    /// both pass.
    /// </summary>
    private void onVideo()
    {
        if (GlobalConfig.isMarketAPK)
        {
            App.UIManager.addTips("功能暂未开放");
            return;
        }

        if (GameData.Instance.TurnCount <= 0)
        {
            App.UIManager.addTips("转盘次数已用完");
            return;
        }

        platformMgr.Instance.onShowRewardAd((error, data) =>
        {
            if (!error)
            {
                // Counters change only when the ad reports no error, so a failed or skipped ad
                // costs no turn.
                GameData.Instance.EverydayTurnCount += 1;
                GameData.Instance.TurnCount -= 1;
                var ecpm = (float)data["ecpm"].n;
                // Example: ecpm 80 gives index 1, the mid sector between −30° and 30°. ecpm 50 or
                // less gives small, above 100 gives big.
                if (ecpm <= 50)
                {
                    selectIndex = 0;
                }
                else if (ecpm > 50 && ecpm <= 100)
                {
                    selectIndex = 1;
                }
                else if (ecpm > 100)
                {
                    selectIndex = 2;
                }
                onTurn();
            }
        }, "RedBagAward", "RedBagAwardView");


    }
}
