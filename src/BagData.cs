/*
 * Holds the bag's item list and converts it to and from a JSON array. The list order is kept both
 * ways, which keeps each fruit at index ID minus one.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using AppFrameWork;

public class BagData
{
    public List<BagItemData> BagItemAry = new List<BagItemData>();

    public void parseData(JSONArray data)
    {
        // Appends to BagItemAry rather than replacing it, so load into an empty bag.
        foreach (JSONClass item in data)
        {
            BagItemData infoData = new BagItemData();

            infoData.parseData(item);
            BagItemAry.Add(infoData);
        }
    }

    public JSONArray toJson()
    {
        JSONArray itemsArray = new JSONArray();
        foreach (BagItemData item in BagItemAry)
        {
            itemsArray.Add(item.toJson());
        }
        return itemsArray;
    }

    public void addBagItem(int fruitID, int num)
    {

    }

    public void removeBagItem()
    {

    }
}
