/*
 * Popup that hosts the ingot withdrawal node and shows the current ingot count. The count is
 * refreshed whenever the view is updated and on each UPDATE_INGOTS event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using AppFrameWork;

public class IngotsWithDrawView : UIWindow
{
    [SerializeField]
    private Button Panel;
    [SerializeField]
    private Button Close;
    [SerializeField]
    private IngotsWithDrawNode m_ingotsNode;
    [SerializeField]
    private Text m_ingotsNum;
    // Use this for initialization

    public override void onInit()
    {
        windowID = enWinID.WI_IngotsWithDrawView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

    void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
    }

    // Use this for initialization
    void Start()
    {
        // Registered in Start rather than Awake; onUpdateView also sets the text directly,
        // independent of the event.
        App.UIManager.on(EventConst.UPDATE_INGOTS, onUpdateIngots);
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
        onUpdateIngots();
    }

    private void onUpdateIngots(System.Object eventParams = null)
    {
        // Returns silently when the text field is unassigned, so the event handler cannot throw on
        // a missing reference.
        if (m_ingotsNum == null)
        {
            return;
        }
        // Appending an empty string converts the number with its default ToString.
        m_ingotsNum.text = GameData.Instance.IngotsNum + "";
    }
}
