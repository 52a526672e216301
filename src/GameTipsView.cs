/*
 * Overlay that flies pooled icons from a shared start node to the money, red bag, ingot or fruit
 * end nodes. Each currency call launches ten icons with staggered delays, while onFruitAni
 * launches one icon whose target is shifted sideways by slot. getItem takes each icon from its own
 * pool. When the icon lands, the callback at the end of onAni hides it, moves it back to the start
 * and returns it to that pool, so repeated calls reuse objects.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using AppFrameWork;
/// <summary>
/// 游戏动画界面
/// </summary>
public class GameTipsView : UIWindow
{
    public GameObject m_moneyNode;
    public GameObject m_redBagNode;
    public GameObject m_ingotsNode;
    public GameObject m_fruitNode;
    public GameObject m_startNode;

    public GameObject m_moneyEndNode;
    public GameObject m_redBagEndNode;
    public GameObject m_ingotsEndNode;
    public GameObject m_fruitEndNode;

    private Stack<GameObject> m_moneyPool = new Stack<GameObject>();
    private Stack<GameObject> m_redBagPool = new Stack<GameObject>();
    private Stack<GameObject> m_ingotsPool = new Stack<GameObject>();
    private Stack<GameObject> m_fruitPool = new Stack<GameObject>();

    public override void onInit()
    {
        windowID = enWinID.WI_GameTipsView;
        windowType = enWinType.WT_Tips;
        base.onInit();
    }

    // Use this for initialization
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

    public void onMoneyAni() {
        // With delays of 0.1 × i and a 1 s move, the ten icons arrive from 1.0 s to 1.9 s after
        // the call.
        for(int i=0;i<10;i++) {
            GameObject temp = getItem(m_moneyPool, m_moneyNode);
            onAni(temp, m_moneyEndNode.transform.localPosition, i, m_moneyPool);
        }
    }

    public void onRedBagAni()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject temp = getItem(m_redBagPool, m_redBagNode);
            onAni(temp, m_redBagEndNode.transform.localPosition, i, m_redBagPool);
        }
    }

    public void onIngotsAni()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject temp = getItem(m_ingotsPool, m_ingotsNode);
            onAni(temp, m_ingotsEndNode.transform.localPosition, i, m_ingotsPool);
        }
    }

    public void onFruitAni(string path, int num)
    {
        GameObject temp = getItem(m_fruitPool, m_fruitNode);
        temp.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        // slotOffset moves the target 100 units per slot: num 0 lands at end x - 100, num 1 at end
        // x, num 2 at end x + 100.
        int slotOffset = 1 - num;
        Vector3 endPos = new Vector3(m_fruitEndNode.transform.localPosition.x- slotOffset*100, m_fruitEndNode.transform.localPosition.y, m_fruitEndNode.transform.localPosition.z);
        onAni(temp, endPos, 0, m_fruitPool);
    }


    private GameObject getItem(Stack<GameObject> pool, GameObject node)
    {
        GameObject temp = null;
        if (pool.Count > 0)
        {
            temp = pool.Pop();
        }
        if (temp == null)
        {
            temp = GameObject.Instantiate(node);
            // New objects are parented to this window and placed at the start node; reused ones
            // were already reset there when they were returned.
            temp.transform.SetParent(this.transform);
            temp.transform.localPosition = m_startNode.transform.localPosition;
        }
        temp.gameObject.SetActive(true);
        return temp;
    }


    private void PoolDelete(Stack<GameObject> pool,GameObject item)
    {
        item.transform.localPosition = m_startNode.transform.localPosition;
        item.gameObject.SetActive(false);
        pool.Push(item);
    }

    private void onAni(GameObject item, Vector3 pos, int num, Stack<GameObject> pool)
    {
        Sequence sequence = DOTween.Sequence();
        // num only sets the start delay; the end callback resets the item the same way PoolDelete
        // does so it can be popped again.
        sequence.PrependInterval(0.1f * num).Append(item.transform.DOLocalMove(pos, 1)).
                AppendCallback(() =>
                {
                    item.transform.localPosition = m_startNode.transform.localPosition;
                    item.gameObject.SetActive(false);
                    pool.Push(item);
                });
    }
}
