/*
 * Renders one bag fruit in the planting list and offers to plant it or to open its unlock window.
 * onUpdateInfo reads the StaticFruit row for the item's ID to fill the name, image and award, and
 * shows the unlock button only while the fruit is locked. The stored item ID is what both buttons
 * act on.
 */
using AppFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class PlantTreeItem : BaseItem
{
   [SerializeField]
   private Text m_name;
   [SerializeField]
   private Image m_fruitIamge;
   [SerializeField]
   private Text m_award;
   [SerializeField]
   private Button m_plantBtn;
   [SerializeField]
   private Button m_unlockBtn;

    private int m_itemID;

    private bool m_unlockState;

    private object m_data;

    // Start is called before the first frame update
    void Start()
    {
        m_plantBtn.onClick.AddListener(onOpenPlantView);
        m_unlockBtn.onClick.AddListener(onOpenUnlockTreeView);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void onUpdateInfo(object data = null, int index = 0)
    {
        base.onUpdateInfo(data, index);
        // A data object that is not a BagItemData becomes null here and throws on the next line.
        var fruitData = data as BagItemData;
        m_itemID = fruitData.ItemID;
        var tableData = App.GlobalTable.getTableData("StaticFruit", m_itemID);
        if (tableData == null)
        {
            Debug.LogError("Error Table => StaticFruit" + m_itemID + " Is Not Have");
            return;
        }
        m_name.text = (string)tableData["doc"] + "树";
        // The sprite path is built from the table's name field plus a "_Max" suffix under
        // Resources/Image/fruit.
        m_fruitIamge.sprite = Resources.Load("Image/fruit/" + (string)tableData["name"] + "_Max", typeof(Sprite)) as Sprite;
        m_award.text = "+" +  (string)tableData["plantMoneyAward"];
        m_unlockState = fruitData.Unlock;
        // The unlock button is shown only while the fruit is locked.
        m_unlockBtn.gameObject.SetActive(!m_unlockState);
    }

    public void onOpenPlantView()
    {
        Debug.Log("关闭种植果树界面");
        // Planting uses the slot GameData holds in OpenTreePlantID, set when the planting window
        // was opened, then hides that window.
        GameData.Instance.onOrchardPlantFruit(m_itemID);
        App.UIManager.hideWindow(enWinID.WI_PlantTerrView);
    }

    public void onOpenUnlockTreeView()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开解锁果树界面");
        // showWindow returns the window, which is then updated with this fruit's ID so it can look
        // up its own table row.
        App.UIManager.showWindow(enWinID.WI_UnlockTreeView).onUpdateView(m_itemID);
    }

}
