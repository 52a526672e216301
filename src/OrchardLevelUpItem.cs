/*
 * Shows one requirement row in the orchard level-up window. The caller passes a dictionary with
 * "id" and "data". id 4 means the orchard-level row, which compares total tree level with the next
 * level's threshold. Any other id compares owned bag count of a fruit with the required number.
 * Both buttons close the level-up window.
 */
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;

/// <summary>
/// OrchardLevelUpItem
/// </summary>
public class OrchardLevelUpItem : MonoBehaviour
{
    /// <summary>
    /// 水果图片
    /// </summary>
    [SerializeField]
    private Image m_fruitImage;

    /// <summary>
    /// 水果名称
    /// </summary>
    [SerializeField]
    private Text m_fruitName;

    /// <summary>
    /// 水果进度
    /// </summary>
    [SerializeField]
    private Slider m_progressBar;

    /// <summary>
    /// 完成按钮
    /// </summary>
    [SerializeField]
    private Button m_doneBtn;

    [SerializeField]
    private Button m_plantBtn;

    private int m_itemID = 1;

    // Start is called before the first frame update
    void Start()
    {
        m_doneBtn.onClick.AddListener(onDone);
        m_plantBtn.onClick.AddListener(onPlant);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Re-activates the row first, because earlier calls may have hidden it.
    /// </summary>
    public void onUpdateItem(Dictionary<string, object> data)
    {
        gameObject.SetActive(true);

        

        // Example: the next level row has level 10 and the tree total is 7. The bar shows 0.7, the
        // plant button is hidden and the done button stays hidden until the total reaches 10.
        if ((int)data["id"] == 4)
        {
            var resPath = "Image/fruit/Tree";
            m_fruitImage.sprite = Resources.Load(resPath, typeof(Sprite)) as Sprite;
            // Looks up the row for the next orchard level, not the current one. A missing row, as
            // at max level, logs an error and leaves the row as it was.
            var orchardLevelTable = App.GlobalTable.getTableData("StaticOrchardLevelUp", GameData.Instance.OrchardLevel + 1);
            if (orchardLevelTable == null)
            {
                Debug.LogError("Error Table => StaticOrchardLevelUp" + GameData.Instance.OrchardLevel + " Is Not Have");
                return;
            }
            var level = orchardLevelTable["level"].AsFloat;
            var progressValue = GameData.Instance.getOrchardTreeALlLevel();
            m_progressBar.value = progressValue / level;
            m_fruitName.text = "土地等级*" + level;
            m_plantBtn.gameObject.SetActive(false);
            m_doneBtn.gameObject.SetActive(progressValue >= level);
            return;
        }

        // Rows with no requirement data are hidden rather than drawn empty.
        if (data["data"] == null)
        {
            gameObject.SetActive(false);
            return;
        }

        var itemData = (JSONNode)data["data"];
        var fruitID = itemData["fruitID"];
        var staticFruit = App.GlobalTable.getTableData("StaticFruit", (string)fruitID);
        if (staticFruit == null)
        {
            Debug.LogError("Error Table => StaticFruit" + (string)fruitID + " Is Not Have");
            return;
        }
        // Sprite path is built from the fruit table's "name" field under Image/fruit/.
        var path = new StringBuilder().Append("Image/fruit/").Append((string)staticFruit["name"]);
        m_fruitImage.sprite = Resources.Load(path.ToString(), typeof(Sprite)) as Sprite;
        var needNum = itemData["num"].AsInt;
        // BagData is indexed by fruitID − 1, which relies on bag slots ordered by fruit ID
        // starting at 1.
        var ownNum = GameData.Instance.BagData[fruitID.AsInt - 1].Number;
        // Example: need 20, own 5 gives 0.25, so the plant button shows and done hides. Unity's
        // Slider clamps values above 1.
        m_progressBar.value = (float)ownNum / (float)needNum;
        m_fruitName.text = (string)staticFruit["doc"] + "*" + needNum;
        m_doneBtn.gameObject.SetActive(ownNum >= needNum);
        m_plantBtn.gameObject.SetActive(ownNum < needNum);
    }

    private void onDone()
    {
        App.Music.playButtonAudio("button");
        App.UIManager.getWindow(enWinID.WI_OrchardLevelUpView).closeCallback();
    }

    private void onPlant()
    {
        App.Music.playButtonAudio("button");
        App.UIManager.getWindow(enWinID.WI_OrchardLevelUpView).closeCallback();
    }
}
