/*
 * Panel that shows the withdrawable balance and lets the player pick one of five amount toggles
 * before pressing withdraw. Each toggle handler stores a gear number and its amount. onWithDraw
 * then checks the balance, the daily withdraw limit, the gear and the video count in that order.
 * It either calls GameData.onIngotsWithDraw or opens IngotsWithDrawLimitView with the gear number.
 * The balance text refreshes on each UPDATE_INGOTS event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using AppFrameWork;

public class IngotsWithDrawNode : MonoBehaviour
{
    [SerializeField]
    private Text m_ingotsWDNum;
    [SerializeField]
    private Toggle m_gear1;
    [SerializeField]
    private Toggle m_gear2;
    [SerializeField]
    private Toggle m_gear3;
    [SerializeField]
    private Toggle m_gear4;
    [SerializeField]
    private Toggle m_gear5;
    [SerializeField]
    private Button m_withDrawBtn;
    /// <summary>
    /// 1-based number of the chosen gear; subtracting 1 gives the index into the GameConst arrays.
    /// </summary>
    private int m_gearNum;
    /// <summary>
    /// Amount of the chosen gear, compared with the balance before any other check.
    /// </summary>
    private float m_gearAward;
    // Use this for initialization
    void Start()
    {
        App.UIManager.on(EventConst.UPDATE_INGOTS, onUpdateNode);

        m_gear1.onValueChanged.AddListener(onGear1);
        m_gear2.onValueChanged.AddListener(onGear2);
        m_gear3.onValueChanged.AddListener(onGear3);
        m_gear4.onValueChanged.AddListener(onGear4);
        m_gear5.onValueChanged.AddListener(onGear5);

        m_withDrawBtn.onClick.AddListener(onWithDraw);

        onUpdateNode();

        // Selects gear 1 in code so a withdraw press before any toggle change still has an amount;
        // this also plays the button sound but does not change the toggle's visuals.
        checkInitGear();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onUpdateNode(System.Object eventParams = null)
    {
        m_ingotsWDNum.text = GameData.Instance.IngotsWithDrawNum+"元";
    }

    private void checkInitGear()
    {
        onGear1(true);
    }

    private void onGear1(bool isOn)
    {
        App.Music.playButtonAudio("button");
        m_gearNum = 1;
        // Gears 1 to 3 read their amounts from GameConst.IngotsWithDrawNum at indexes 0 to 2.
        m_gearAward = GameConst.IngotsWithDrawNum[0];
    }

    private void onGear2(bool isOn)
    {
        App.Music.playButtonAudio("button");
        m_gearNum = 2;
        m_gearAward = GameConst.IngotsWithDrawNum[1];
    }

    private void onGear3(bool isOn)
    {
        App.Music.playButtonAudio("button");
        m_gearNum = 3;
        m_gearAward = GameConst.IngotsWithDrawNum[2];
    }

    private void onGear4(bool isOn)
    {
        App.Music.playButtonAudio("button");
        m_gearNum = 4;
        // Gears 4 and 5 use fixed amounts of 2 and 5 instead of the table.
        m_gearAward = 2f;
    }

    private void onGear5(bool isOn)
    {
        App.Music.playButtonAudio("button");
        m_gearNum = 5;
        m_gearAward = 5f;
    }

    private void onWithDraw()
    {
        App.Music.playButtonAudio("button");
        // A balance below m_gearAward skips straight to the insufficient-balance tip at the end,
        // even when the daily limit is also reached.
        if (GameData.Instance.IngotsWithDrawNum >= m_gearAward)
        {
            if (GameData.Instance.WithDrawCount >= GameConst.DailyWithDrawCount)
            {
                App.UIManager.addTips("已达今日提现次数上限");
                return;
            }
            // Gears 4 and 5 never withdraw here; they only get the busy-channel tip.
            if (m_gearNum != 4 && m_gearNum != 5)
            {
                if (checkVideoCount(m_gearNum - 1))
                {
                    GameData.Instance.onIngotsWithDraw(m_gearAward);
                }
                else
                {
                    // Passes the 1-based gear number; the popup converts it to an index itself.
                    App.UIManager.showWindow(enWinID.WI_IngotsWithDrawLimitView).onUpdateView(m_gearNum);
                }
            }
            else
            {
                App.UIManager.addTips("通道繁忙请使用其他档位提现");
            }

            return;
        }

        App.UIManager.addTips("余额不足");
    }

    /// <summary>
    /// Same threshold test as IngotsWithDrawLimitView.checkVideoCount but without closing anything;
    /// gearIndex is 0-based.
    /// </summary>
    public bool checkVideoCount(int gearIndex)
    {
        if (GameData.Instance.IngotsWithDrawVideoCount >= GameConst.IngotsWithDrawVideoCount[gearIndex])
        {
            return true;
        }
        return false;
    }
}
