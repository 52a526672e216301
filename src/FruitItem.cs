/*
 * Fills one progress tile from a dictionary. Entry id 4 shows the orchard tree's progress toward
 * the next orchard level. Any other id shows how many of a required fruit the bag holds against
 * the target count. The bar is the ratio of current to target, and the label shows both as
 * current/target.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using SimpleJSON;
using System.Collections.Generic;
using AppFrameWork;

public class FruitItem : MonoBehaviour
{
    [SerializeField] Image m_fruitImage;
    [SerializeField] Slider m_progressBar;
    [SerializeField] Text m_progress;

    private int m_itemID = 1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onInitData(Dictionary<string, object> data) {
        gameObject.SetActive(true);
        if ((int)data["id"] == 4)
        {
            string path = "Image/fruit/Tree";
            m_fruitImage.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            // The target comes from the row for the next level, OrchardLevel + 1; a missing row
            // logs an error and leaves the tile as it was.
            JSONNode orchardLevelData = App.GlobalTable.getTableData("StaticOrchardLevelUp", GameData.Instance.OrchardLevel + 1);
            if (orchardLevelData == null)
            {
                Debug.LogError("Error Table => StaticOrchardLevelUp" + GameData.Instance.OrchardLevel + " Is Not Have");
                return;
            }
            float aimNum = orchardLevelData["level"].AsFloat;
            float currNum = GameData.Instance.getOrchardTreeALlLevel();
            m_progress.text = currNum + "/" + aimNum;
            m_progressBar.value = currNum/aimNum;
        }
        else
        {
            if (data["data"] == null)
            {
                // A null data entry hides the tile instead of showing an empty goal.
                gameObject.SetActive(false);
                return;
            }
            JSONNode orchardData = (JSONNode)data["data"];
            JSONNode fruitID = orchardData["fruitID"];
            JSONNode fruitData = App.GlobalTable.getTableData("StaticFruit", (string)fruitID);
            if (fruitData == null)
            {
                Debug.LogError("Error Table => StaticFruit" + (string)fruitID + " Is Not Have");
                return;
            }
            string path = "Image/fruit/" + (string)fruitData["name"];
            m_fruitImage.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            float aimNum = orchardData["num"].AsInt;
            // BagData is indexed from zero while fruit IDs start at 1, so fruitID 3 reads
            // BagData[2].
            float currNum = GameData.Instance.BagData[fruitID.AsInt - 1].Number;
            m_progress.text = currNum + "/" + aimNum;
            m_progressBar.value = currNum / aimNum;
        }
    }

   
}
