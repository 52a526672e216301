/*
 * Animates one pooled toast message owned by a UITips instance. StartAnimate resets position and
 * scale, sets the text, and sizes the background to the text width plus 30, with a minimum of 300.
 * MsgCoroutine then fades it in for 0.7 seconds and holds for 0.6. It removes the item from the
 * owner's waiting list, then WaitMsgDelete raises it 200 units while fading out. After 0.7 seconds
 * the tweens are killed and the item goes back through PoolDelete.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipsItem : MonoBehaviour
{
    [SerializeField]
    private Text msgLabel;
    [SerializeField]
    private Image msgBackground;
    private UITips tipsInstance;
	
    /// <summary>
    /// 启动动作
    /// </summary>
    /// <param name="msgStr"></param>
    /// <param name="ins"></param>
    public void StartAnimate(string msgStr, UITips ins)
    {
		gameObject.transform.localPosition = new Vector3(0, 200f, 0);
		gameObject.transform.localScale = Vector3.one;
        tipsInstance = ins;
        msgLabel.text = msgStr;
		msgBackground.rectTransform.sizeDelta = new Vector2(Mathf.Max(msgLabel.preferredWidth + 30, 300), 70);
        StartCoroutine(MsgCoroutine());
    }

    /// <summary>
    /// 结束动作
    /// </summary>
    public void StopAnimate()
    {
        StopAllCoroutines();
		// GetComponents<Transform> returns this object's own Transform, so only tweens on it are
		// killed.
		foreach (Transform item in gameObject.GetComponents<Transform>())
        {
            item.transform.DOKill();
        }
    }

    IEnumerator MsgCoroutine()
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1.0f, 0.7f);
		yield return new WaitForSeconds(0.7f);
        yield return new WaitForSeconds(0.6f);
        tipsInstance.m_WaitingMsgList.Remove(this);
        yield return StartCoroutine(WaitMsgDelete());
    }

    public IEnumerator WaitMsgDelete()
    {
		// The 0.1 second delay plus the 0.6 second fade ends with the 0.7 second move and wait.
		GetComponent<CanvasGroup> ().DOFade (0f, 0.6f).SetDelay (0.1f);
		Vector3 destPosition = transform.localPosition + new Vector3(0f, 200f, 0f);
		transform.DOLocalMove (destPosition, 0.7f);
		yield return new WaitForSeconds (0.7f);
		StopAnimate ();
        tipsInstance.PoolDelete(this);
    }
}
