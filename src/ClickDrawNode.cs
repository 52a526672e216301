/*
 * Tap-to-fill button: each tap adds one eighth to a progress bar, and eight taps end a round that
 * increments GameData.ClickAwardDrawCount and resets the bar. While the round count is below
 * GameConst.ServerClickAwardCount, that round's ClickData entry decides on which tap a reward or
 * popup fires. After that, only the eighth tap opens a tips or no-award popup. Every tap spawns
 * pooled particles, and a 0.1 s lock drops taps that come too fast.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using AppFrameWork;
using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// ClickDrawNode-代码类
/// </summary>

public class ClickDrawNode : MonoBehaviour
{
    [SerializeField]
    private Button m_clickBtn;
    [SerializeField]
    private Slider m_clickBtnProgress;
    [SerializeField] ChangeNum m_changeNumNode;
    //
    [SerializeField]
    private GameObject obj;
    [SerializeField]
    private GameObject objParent;

    /// <summary>
    /// Inactive particles waiting for reuse; getItem pops from it and PoolDelete pushes back.
    /// </summary>
    private Stack<GameObject> objPool = new Stack<GameObject>();
 
    private int m_clickNum = 0;
    private bool m_clickAward = false;
    private int m_clickViewCount = 0;
    /// <summary>
    /// Tap lock: cleared at the start of a tap and set again by DelayClickState 0.1 s later.
    /// </summary>
    private bool m_clickState = true;
    private string m_clickView = "";

    private ClickDataItem m_clickData;
    #region Unity回调
    // Use this for initialization
    void Start()
    {
        m_clickBtn.onClick.AddListener(onClickBtnClick);

        // The node stays hidden unless the server enables click rewards and the build is not the
        // market APK.
        gameObject.SetActive(GameConst.ServerClickAwardState && !GlobalConfig.isMarketAPK);
        m_clickBtnProgress.value = 0;
    }


    void Update()
    {

    }

    #endregion

    private void onClickBtnClick()
    {
        if (m_clickState == false)
        {
            return;
        }
        m_clickState = false;
        App.Music.playButtonAudio("cancel");
		//按钮拉弹效果（先放大后返回原始大小）
  		DOTween.Sequence().Append(m_clickBtn.transform.DOScale(new Vector3(1.1f,1.1f,1.1f), 0.15f)).PrependInterval(0.1f).Append(m_clickBtn.transform.DOScale(new Vector3(1,1,1), 0.15f));
        // 0.125 is one eighth, so the eighth tap brings the bar to exactly 1 (8 × 0.125 = 1.0) and
        // the round ends below.
        m_clickBtnProgress.value += 0.125f;
        m_clickNum++;

        if(GameData.Instance.ClickAwardDrawCount >= GameConst.ServerClickAwardCount)
        {
            if (m_clickNum == 8)
            {
                // For the first three rounds past the limit (count equal to the limit, +1 or +2)
                // the tips popup always shows; later rounds show it when the random value is under
                // 500, otherwise the no-award popup.
                if(GameData.Instance.ClickAwardDrawCount <= GameConst.ServerClickAwardCount+2)
                {
                    App.UIManager.showWindow(enWinID.WI_ClickTipsView);
                }
                else if( App.RandomUtils.limitInteger(0, 1000) < 500 )
                {
                    App.UIManager.showWindow(enWinID.WI_ClickTipsView);
                }
                else
                {
                    App.UIManager.showWindow(enWinID.WI_ClickAwardNoneView);
                }

            }
        }
        else
        {
            // ClickData is indexed by the round number, which is below ServerClickAwardCount here,
            // so ClickData needs at least that many entries.
            m_clickData = GameData.Instance.ClickData[GameData.Instance.ClickAwardDrawCount];
            // The entry fires only on the tap whose count equals its clickNum; for example,
            // clickNum 3 fires on the third tap of the round.
            if (m_clickNum == m_clickData.clickNum)
            {
                if(m_clickData.type == "none")
                {
                    m_changeNumNode.StartAnimate(m_clickData.awrad.ToString()); 
                    GameData.Instance.addIngots(m_clickData.awrad);
                }
                else if(m_clickData.type == "award")
                {
                    //显示红包弹框
                    App.UIManager.showWindow(enWinID.WI_ClickAwardView).onUpdateView(m_clickData.awrad);
                }
                else if (m_clickData.type == "nodo")
                {
                    App.UIManager.showWindow(enWinID.WI_ClickNoDoTipsView);
                    // A "nodo" entry credits ingots only when its clickNum is 8; on an earlier tap
                    // it only shows the popup.
                    if (m_clickNum == 8)
                    {
                        m_changeNumNode.StartAnimate(m_clickData.awrad.ToString());
                        GameData.Instance.addIngots(m_clickData.awrad);
                    }
                }
            }
        }

        PlayEnergyReleaseAni();
        if(m_clickBtnProgress.value >= 1)
        {
            m_clickBtnProgress.value = 0;
            GameData.Instance.ClickAwardDrawCount += 1;
            m_clickNum = 0;
        }

        StartCoroutine(DelayClickState());
    }

    IEnumerator DelayClickState()
    {
        yield return new WaitForSeconds(0.1f);
        m_clickState = true;
    }

    //ClickDrawNodeView粒子动画
    public void PlayEnergyReleaseAni()
    {
        // Random.Range with ints excludes the upper bound, so 5 to 9 particles spawn.
        int count = UnityEngine.Random.Range(5, 10);
        for (int i=0;i<count;i++)
        {
            float x = App.RandomUtils.limit(-120,120);
            float y = App.RandomUtils.limit(0,120);
            GameObject temp = getItem();
            temp.transform.localPosition =  new Vector3(0,0,0);
            temp.transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-5, 6));
            StartCoroutine(rotateLR(temp));
            Sequence sequence = DOTween.Sequence();
            // Each particle waits 0.3 s, moves to a random point between -120 and 120 in x and 0
            // and 120 in y over 1 s, falls to y -300 over 1.5 s, then goes back to the pool.
            sequence.Append(temp.transform.DOLocalMove(new Vector3(x, y, 0), 1)).SetEase(Ease.OutBack).PrependInterval(0.3f).
               Append(temp.transform.DOLocalMoveY(-300, 1.5f)).SetEase(Ease.OutBack).AppendCallback(()=> {
                   PoolDelete(temp);
            });
        }
    }


    private GameObject getItem()
    {
        GameObject temp = null;
        if (objPool.Count > 0)
        {
            temp = objPool.Pop();
        }
        if (temp == null)
        {
            temp = GameObject.Instantiate(obj);
            temp.transform.SetParent(objParent.transform);
            temp.transform.localPosition = new Vector3(0,0,0);
        }
        temp.gameObject.SetActive(true);
        return temp;
    }

    private void PoolDelete(GameObject item)
    {
        item.gameObject.SetActive(false);
        objPool.Push(item);
    }


    IEnumerator rotateLR(GameObject node)
    {
        node.transform.DORotate(new Vector3(0, 0, UnityEngine.Random.Range(-90, 90)), 2f, RotateMode.Fast);
        yield return 0;
    }
}
