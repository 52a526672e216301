/*
 * Tips window. Each message gets a TipsItem spawned from the pool and kept in m_WaitingMsgList
 * while it shows; the item hands itself back through PoolDelete when its animation ends.
 * removeTips stops and returns every item still in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using AppFrameWork;

public class UITips : UIWindow
{
    [SerializeField]
    private TipsItem m_tipsItem;        // 提示条模板
    public List<TipsItem> m_WaitingMsgList = new List<TipsItem>();

    public override void onInit()
    {
        windowID = enWinID.WI_Tips;
        windowType = enWinType.WT_Tips;
        base.onInit();
        GetComponent<RectTransform>().offsetMin = Vector2.zero;
        GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }

    public void addTips(string msg)
    {
        Transform item = App.SpawnPoolManager.SpawnByPath("GameRes", m_tipsItem.transform);
        item.SetParent(transform);
        item.gameObject.SetActive(true);
        TipsItem tips = item.GetComponent<TipsItem>();
        m_WaitingMsgList.Add(tips);
        tips.StartAnimate(msg, this);
    }

    // 回收提示条
    public void PoolDelete(TipsItem item)
    {
        m_WaitingMsgList.Remove(item);
        App.SpawnPoolManager.Despawn("GameRes", item.transform);
    }

    public void removeTips()
    {
        for (int i = m_WaitingMsgList.Count - 1; i >= 0; i--)
        {
            TipsItem item = m_WaitingMsgList[i];
            item.StopAnimate();
            PoolDelete(item);
        }
    }
}
