/*
 * Shows queued notice text as a scrolling marquee inside a tips window. addTips queues a message
 * and starts one Scrolling coroutine, which plays the messages one after another and hides the
 * window once the queue is empty. The isScrolling flag stops a second coroutine from starting
 * while one is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AppFrameWork;

public class UIRevolve : UIWindow
{
    [SerializeField] Text m_TxtMsg;
    private Queue<string> m_MsgQueue;
    private bool isScrolling = false;

    public override void onInit()
    {
        windowID = enWinID.WI_Revolve;
        windowType = enWinType.WT_Tips;
        base.onInit();
        // Zero offsets make the window's rect match its anchors, so it fills the area they span.
        GetComponent<RectTransform>().offsetMin = Vector2.zero;
        GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }

    // Use this for initialization
    private void Awake()
    {
        m_MsgQueue = new Queue<string>();
    }


    public void addTips(string msg)
    {
        m_MsgQueue.Enqueue(msg);
        // A message added during a scroll is picked up by the running loop, which checks the queue
        // again after each message.
        if (isScrolling)
        {
            return;
        }

        StartCoroutine(Scrolling());
    }

    public IEnumerator Scrolling()
    {
        float beginX = 250f;                      // 起始的X坐标
        float leftX = -200f;  // 终止的X坐标
        int loop = 1;                     // 滚动的次数
        float duration = 10f;             // 滚动的速度(秒)
        float speed = 150f;
        while (m_MsgQueue.Count > 0)
        {
            string msg = m_MsgQueue.Dequeue();
            m_TxtMsg.text = msg;

            float textWidth = m_TxtMsg.preferredWidth;

            Vector3 pos = m_TxtMsg.rectTransform.localPosition;
            // The text travels the gap between the two X bounds plus its own width. For example, a
            // 150-wide text gives 450 + 150 = 600 units, which at 150 units per second is a 4
            // second tween.
            float distance = (beginX - leftX) + textWidth;
            duration = distance / speed;
            isScrolling = true;
            for (int i = 0; i < loop; i++)
            {
                m_TxtMsg.rectTransform.localPosition = new Vector3(beginX, pos.y, pos.z);
                m_TxtMsg.rectTransform.DOLocalMoveX(beginX - distance, duration).SetEase(Ease.Linear);
                yield return new WaitForSeconds(duration);
            }
            yield return null;
        }
        isScrolling = false;
        App.UIManager.hideWindow(winID);
    }
}
