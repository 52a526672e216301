/*
 * Pop-up that shows what the next orchard level needs and what it pays. onUpdateView reads two
 * table rows keyed by the level after GameData's current one: the demand row fills four fruit
 * slots and the level-up row fills the award text. In the market build the two action buttons get
 * no click handlers and the blue one is hidden.
 */
using AppFrameWork;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SimpleJSON;
using DG.Tweening;

public class OrchardLevelUpView : UIWindow
{
    //测试预制体关闭按钮
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Text m_titleLevel;

    [SerializeField]
    private Button m_close;

    [SerializeField]
    private Button m_blueBtn;
    [SerializeField]
    private Button m_redBtn;
    [SerializeField]
    private Text m_redBtnTExt;

    /// <summary>
    /// Needs at least four entries, because onUpdateView fills slots 0 to 3 without checking the
    /// count.
    /// </summary>
    [SerializeField]
    private List<OrchardLevelUpItem> fruitArry;

    public override void onInit()
    {
        windowID = enWinID.WI_OrchardLevelUpView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        m_close.onClick.AddListener(closeCallback);
        // Listeners are added only outside the market build, so there the red button stays visible
        // but does nothing on click.
        if (!GlobalConfig.isMarketAPK)
        {
            m_blueBtn.onClick.AddListener(onBlueBtn);
            m_redBtn.onClick.AddListener(onRedBtn);
        }

        m_blueBtn.gameObject.SetActive(!GlobalConfig.isMarketAPK);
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
        // Keyed by OrchardLevel + 1: at level 3 the demand for level 4 is read.
        JSONNode upTableData = App.GlobalTable.getTableData("StaticOrchardDemand", GameData.Instance.OrchardLevel + 1);
        if (upTableData == null)
        {
            // Returning here skips the award lookup too, so the award text keeps whatever it
            // showed before.
            Debug.LogError("Error Table => StaticOrchardDemand" + GameData.Instance.OrchardLevel + " Is Not Have");
            return;
        }
        for (var i = 0; i < 4; i++)
        {
            var data = new Dictionary<string, System.Object>() 
            {
                { "id",i+1},
                { "data",upTableData.Count >= (i + 1)?upTableData[i]:null} 
            };
            fruitArry[i].onUpdateItem(data);
        }

        // Read from a separate table with the same next-level key, after the four slots have
        // already been filled.
        JSONNode upLevelTableData = App.GlobalTable.getTableData("StaticOrchardLevelUp", GameData.Instance.OrchardLevel + 1);
        if (upLevelTableData == null)
        {
            Debug.LogError("Error Table => StaticOrchardLevelUp" + GameData.Instance.OrchardLevel + " Is Not Have");
            return;
        }
        // The award node is written with ToString, so its JSON form is what appears on the button.
        m_redBtnTExt.text = upLevelTableData["award"].ToString();
    }


    private void onBlueBtn()
    {
        App.Music.playButtonAudio("button");
        // The blue button only shows a tip and never raises the level.
        App.UIManager.addTips("请先完成果园等级要求");
    }

    private void onRedBtn()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开提现界面");
    }
}
