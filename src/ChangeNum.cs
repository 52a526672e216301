/*
 * Floating "+amount" label. StartAnimate cancels any running animation, places the label at y 55
 * and shows it, then slides it up to 75. After two seconds it slides back and hides again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChangeNum : MonoBehaviour
{
    [SerializeField] Text m_label;

    private CanvasGroup group;

    // Use this for initialization
    void Start()
    {
        group = GetComponent<CanvasGroup>();
        group.alpha = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartAnimate(string msg)
    {
        StopAnimate();
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 55, 0);
        m_label.text = "+" + msg;
        StartCoroutine(MsgCoroution());
    }

    //停止动画
    public void StopAnimate()
    {
        StopAllCoroutines();
        Transform[] trans = gameObject.GetComponents<Transform>();
        foreach (Transform tr in trans)
        {
            tr.DOKill(false);
        }
    }

    /// <summary>
    /// The 2-second wait starts together with the 0.3 s rise, so the label rests at the top for
    /// about 1.7 s before falling.
    /// </summary>
    IEnumerator MsgCoroution()
    {
        group.alpha = 1;
      
        transform.DOLocalMoveY(75, 0.3f);
        yield return new WaitForSeconds(2f);
        transform.DOLocalMoveY(55, 0.3f);
        yield return new WaitForSeconds(0.3f);
        group.alpha = 0;
        StopAnimate();
    }
}
