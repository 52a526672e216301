/*
 * Red-bag withdrawal popup with six gear buttons, each tied to a condition panel. Gears unlock in
 * order: gear 1 needs orchard level 2, gear 2 needs level 5 and a different day from gear 1's
 * withdrawal. Gears 3 and 4 track level 20 or 25 plus 15 sign-ins but only answer with tips. Start
 * picks the first gear not yet withdrawn. A gear handler shows its checkmark and panel, fills the
 * progress slider and records m_selectedGear, which onRedBagWithDraw reads to decide between
 * GameData.onWithDraw and a tip. Gears 5 and 6 only show a tip.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using AppFrameWork;

public class WithDrawView : UIWindow
{
    [SerializeField]
    private Button Panel;
    [SerializeField]
    private Button Close;

    [SerializeField]
    private Text m_redBagNum;
    [SerializeField]
    private Button m_redBagWithDrawBtn;

    [SerializeField]
    private Transform m_gearAry;
    [SerializeField]
    private Button m_recordBtn;
    [SerializeField]
    private Button m_gear1;
    [SerializeField]
    private Button m_gear2;
    [SerializeField]
    private Button m_gear3;
    [SerializeField]
    private Button m_gear4;
    [SerializeField]
    private Button m_gear5;
    [SerializeField]
    private Button m_gear6;


    [SerializeField]
    private GameObject m_conAry;
    [SerializeField]
    private GameObject m_con1;
    [SerializeField]
    private GameObject m_con2;
    [SerializeField]
    private GameObject m_con3;
    [SerializeField]
    private GameObject m_con4;
    [SerializeField]
    private GameObject m_con5;
    [SerializeField]
    private GameObject m_con6;

    /// <summary>
    /// Gear picked by the last gear handler that got past its check; 0 until checkInitGear runs,
    /// and onRedBagWithDraw does nothing for 0.
    /// </summary>
    private int m_selectedGear;
    /// <summary>
    /// Set true when gear 3's or gear 4's conditions are found met on selection; once true they
    /// stay true for this window instance.
    /// </summary>
    private bool m_gear3Con;
    private bool m_gear4Con;
	// Use this for initialization

    public override void onInit()
    {
        windowID = enWinID.WI_WithDrawView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

    void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);

        m_redBagWithDrawBtn.onClick.AddListener(onRedBagWithDraw);
        m_recordBtn.onClick.AddListener(onShowRecordView);

        m_gear1.onClick.AddListener(onGear1);
        m_gear2.onClick.AddListener(onGear2);
        m_gear3.onClick.AddListener(onGear3);
        m_gear4.onClick.AddListener(onGear4);
        m_gear5.onClick.AddListener(onGear5);
        m_gear6.onClick.AddListener(onGear6);
    }

	// Use this for initialization
	void Start () {
        App.UIManager.on(EventConst.UPDATE_REDBAG, onUpdateRedBag);
        // The balance text itself is first set by onUpdateView; this subscription keeps it current
        // afterwards.
        checkInitGear();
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
        onUpdateRedBag();
    }

    private void onUpdateRedBag(System.Object eventParams = null)
    {
        m_redBagNum.text = GameData.Instance.RedBagNum+"";
    }

    private void checkInitGear()
    {
        // Walks a chain: gear 1 if not yet withdrawn, else gray gear 1 and try gear 2, else gray
        // gear 2 and fall through to gear 3. For example, Draw1 true and Draw2 false grays gear 1
        // and selects gear 2.
        if (!GameData.Instance.RedBagWithDrawData.Draw1)
        {
            onGear1();
        }
        else
        {
            // The button needs children named Background and countTip; if one is missing, Find
            // returns null and this line throws.
            m_gear1.transform.Find("Background").GetComponent<Image>().color = Color.gray;
            m_gear1.transform.Find("countTip").gameObject.SetActive(false);
            if (!GameData.Instance.RedBagWithDrawData.Draw2)
            {
                onGear2();
            }
            else
            {
                m_gear2.transform.Find("Background").GetComponent<Image>().color = Color.gray;
                m_gear2.transform.Find("countTip").gameObject.SetActive(false);
                // Gear 3 is the last start choice; Draw3 is not checked here and gear 3 is never
                // grayed.
                onGear3();
            }
        }
    }

    private void showGear(GameObject btn)
    {
        // Clears the Checkmark under every child of m_gearAry before enabling the chosen one, so
        // exactly one gear shows as checked; each child needs a Background/Checkmark path.
        for (int i = 0; i < m_gearAry.childCount;i++ )
        {
            m_gearAry.GetChild(i).Find("Background").Find("Checkmark").gameObject.SetActive(false);
        }

        btn.transform.Find("Background").Find("Checkmark").gameObject.SetActive(true);
    }

    private void showCondition(GameObject con)
    {
        // Same one-visible pattern, applied to the condition panels under m_conAry.
        for(int i=0;i<m_conAry.transform.childCount;i++)
        {
            m_conAry.transform.GetChild(i).gameObject.SetActive(false);
        }

        con.SetActive(true);
    }

    private void onGear1()
    {
        // Gear 1 refuses to be selected again once withdrawn, while the later gears instead
        // require the previous gear's flag.
        if (GameData.Instance.RedBagWithDrawData.Draw1)
        {
            App.UIManager.addTips("该金额已经提现");
            return;
        }
        showGear(m_gear1.gameObject);
        showCondition(m_con1);
        var slider = m_con1.transform.Find("Slider").GetComponent<Slider>();
        // Progress is the level over the target as a float, e.g. level 1 gives 0.5 and the text
        // 1/2; integer division would give 0.
        slider.value = (float)GameData.Instance.OrchardLevel / 2;
        slider.transform.Find("Text").GetComponent<Text>().text = GameData.Instance.OrchardLevel+"/2";
        m_selectedGear = 1;
    }

    private void onGear2()
    {
        if (!GameData.Instance.RedBagWithDrawData.Draw1)
        {
            App.UIManager.addTips("请先提现前一档位");
            return;
        }
        showGear(m_gear2.gameObject);
        showCondition(m_con2);
        var slider = m_con2.transform.Find("Slider").GetComponent<Slider>();
        slider.value = (float)GameData.Instance.OrchardLevel / 5;
        slider.transform.Find("Text").GetComponent<Text>().text = GameData.Instance.OrchardLevel + "/5";
        m_selectedGear = 2;
    }

    private void onGear3()
    {
        // Gear 3 needs Draw2, and gear 4 likewise needs Draw3.
        if (!GameData.Instance.RedBagWithDrawData.Draw2)
        {
            App.UIManager.addTips("请先提现前一档位");
            return;
        }
        showGear(m_gear3.gameObject);
        showCondition(m_con3);

        var slider = m_con3.transform.Find("Slider").GetComponent<Slider>();
        // At level 20 or above the value reaches 1, which swaps the slider for the sign-in panel.
        slider.value = (float)GameData.Instance.OrchardLevel / 20;
        slider.transform.Find("Text").GetComponent<Text>().text = GameData.Instance.OrchardLevel + "/20";
        // Both are reset before the check so each selection shows exactly one of the slider or the
        // sign panel.
        var sign = m_con3.transform.Find("Sign").gameObject;
        sign.SetActive(false);
        slider.gameObject.SetActive(true);
        if (slider.value >= 1)
        {
            slider.gameObject.SetActive(false);
            sign.SetActive(true);
            sign.transform.Find("signNum").GetComponent<Text>().text = new StringBuilder().Append("当前签到").Append(GameData.Instance.Sign.SignCount).Append("/15").ToString();
            // Only exactly 15 sign-ins sets the flag; the text shows the count against 15.
            if (GameData.Instance.Sign.SignCount == 15)
            {
                m_gear3Con = true;
            }
        }
        m_selectedGear = 3;
    }

    private void onGear4()
    {
        if (!GameData.Instance.RedBagWithDrawData.Draw3)
        {
            App.UIManager.addTips("请先提现前一档位");
            return;
        }
        showGear(m_gear4.gameObject);
        showCondition(m_con4);
        var slider = m_con4.transform.Find("Slider").GetComponent<Slider>();
        // Same structure as gear 3, but with a target of 25.
        slider.value = (float)GameData.Instance.OrchardLevel / 25;
        slider.transform.Find("Text").GetComponent<Text>().text = GameData.Instance.OrchardLevel + "/25";
        var sign = m_con4.transform.Find("Sign").gameObject;
        sign.SetActive(false);
        slider.gameObject.SetActive(true);
        if (slider.value >= 1)
        {
            slider.gameObject.SetActive(false);
            sign.SetActive(true);
            sign.transform.Find("signNum").GetComponent<Text>().text = new StringBuilder().Append("当前签到").Append(GameData.Instance.Sign.SignCount).Append("/15").ToString();
            if (GameData.Instance.Sign.SignCount == 15)
            {
                m_gear4Con = true;
            }
        }
        m_selectedGear = 4;
    }

    private void onGear5()
    {
        // Gears 5 and 6 are never selected; both only show the previous-gear tip.
        App.UIManager.addTips("请先提现前一档位");
    }

    private void onGear6()
    {
        App.UIManager.addTips("请先提现前一档位");
    }

    private void onRedBagWithDraw()
    {
        // m_selectedGear picks the branch; any other value, including 0, does nothing.
        if (m_selectedGear == 1)
        {
            // The level is checked again here rather than read from the slider; the return value
            // of onWithDraw(1) decides between refreshing and the failure tip.
            if (GameData.Instance.OrchardLevel >= 2)
            {
                if (GameData.Instance.onWithDraw(1))
                {
                    // Re-runs the start choice so the view follows whatever flags onWithDraw left
                    // in RedBagWithDrawData.
                    checkInitGear();
                }
                else
                {
                    App.UIManager.addTips("提现失败");
                }
            }
            else
            {
                App.UIManager.addTips("条件不足,无法提现");
            }
        }
        else if (m_selectedGear == 2)
        {
            if (GameData.Instance.OrchardLevel >= 5)
            {
                // Draw1Time is compared with DateTime.Now.Day, the day of the month only, e.g.
                // gear 1 drawn on the 12th blocks gear 2 while the current day of the month is 12.
                if (GameData.Instance.RedBagWithDrawData.Draw1Time != DateTime.Now.Day)
                {
                    if (GameData.Instance.onWithDraw(2))
                    {
                        checkInitGear();
                    }
                    else
                    {
                        App.UIManager.addTips("提现失败");
                    }
                }
                else
                {
                    App.UIManager.addTips("请于次日提现");
                }
            }
            else
            {
                App.UIManager.addTips("条件不足,无法提现");
            }
        }
        else if (m_selectedGear == 3)
        {
            // Gears 3 and 4 never call onWithDraw: met conditions give the busy tip, otherwise the
            // insufficient-conditions tip.
            if (m_gear3Con)
            {
                App.UIManager.addTips("通道繁忙");
            }
            else
            {
                App.UIManager.addTips("条件不足,无法提现");
            }
        }
        else if(m_selectedGear == 4)
        {
            if (m_gear4Con)
            {
                App.UIManager.addTips("通道繁忙");
            }
            else
            {
                App.UIManager.addTips("条件不足,无法提现");
            }
        }
    }

    private void onShowRecordView()
    {
        App.Music.playButtonAudio("button");
        // Opens the record popup and refreshes its list right away.
        App.UIManager.showWindow(enWinID.WI_WithDrawRecordView).onUpdateView();
    }
}
