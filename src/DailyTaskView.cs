/*
 * Pop-up window that holds the daily task rows and refreshes each serialized DailyTaskItem
 * whenever the window is updated, so every row re-reads its task and counters from the managers.
 */
using AppFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskView : UIWindow
{

    //测试预制体关闭按钮
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Button Close;

    [SerializeField]
    private DailyTaskItem[] m_itemAry;

    public override void onInit()
    {
        // The ID and pop-up type are set before base.onInit, so the base initialisation sees this
        // window's values.
        windowID = enWinID.WI_DailyTaskView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
    }

    // Start is called before the first frame update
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
       // Rows are refreshed in their serialized order; an empty array leaves the window unchanged.
       foreach(DailyTaskItem item in m_itemAry)
        {
            item.onUpdateItem();
        }
    }

   
}
