/*
 * Pop-up listing the bag's fruits so the player can pick one to plant in a given orchard slot.
 * onUpdateView takes the slot ID, saves it to GameData.OpenTreePlantID and fills the list; the
 * list also reloads whenever UPDATE_PLANTVIEW is broadcast.
 */
using AppFrameWork;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlantTerrView : UIWindow
{
    //测试预制体关闭按钮
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Button m_close;

    [SerializeField]
    private UIListView m_listView;

    private int m_treeItemID;
    

    public override void onInit()
    {
        windowID = enWinID.WI_PlantTerrView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        m_close.onClick.AddListener(closeCallback);

        // Subscribed once in Awake, so the list reloads on each UPDATE_PLANTVIEW broadcast.
        App.UIManager.on(EventConst.UPDATE_PLANTVIEW,onUpdatePlantTreeData);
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
        // Unboxing requires an int; null or another boxed type throws here.
        m_treeItemID = (int)values;
        // Stored in GameData so that code acting on the chosen fruit can tell which slot it is
        // for.
        GameData.Instance.OpenTreePlantID = m_treeItemID;

        onUpdatePlantTreeData();

    }

    public void onUpdatePlantTreeData(object eventParams = null)
    {
        // A new list is built on each call; it holds the same BagData elements, not copies of
        // them, and an empty bag gives an empty list.
        List<object> dataList = new List<object>();
        for (int i = 0; i < GameData.Instance.BagData.Count; i++)
        {
            dataList.Add(GameData.Instance.BagData[i]);
        }
        m_listView.data = dataList;
    }
}
