/*
 * Popup that lists withdrawal records. Each onUpdateView copies m_listData into a new object list
 * and assigns it to the UIListView.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using AppFrameWork;

public class WithDrawRecordView : UIWindow
{
    [SerializeField]
    private Button Panel;
    [SerializeField]
    private Button Close;

    [SerializeField]
    private UIListView m_list;

    /// <summary>
    /// Source of the rows; it starts empty, and the list view shows no rows while it stays empty.
    /// </summary>
    private List<WithDrawItemData> m_listData = new List<WithDrawItemData>();
    // Use this for initialization

    public override void onInit()
    {
        windowID = enWinID.WI_WithDrawRecordView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

    void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public override void onUpdateView(System.Object values = null)
    {
        base.onUpdateView(values);
        onShowList();
    }

    public void onShowList()
    {
        // A List<WithDrawItemData> cannot be assigned as a List<object> because List<T> is not
        // covariant, so the items are copied one by one.
        List<object> list = new List<object>();

        foreach (var item in m_listData)
        {
            list.Add(item);
        }

        // Each call replaces the list view's data with a freshly built list.
        m_list.data = list;
    }
}
