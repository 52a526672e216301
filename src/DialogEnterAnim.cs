/*
 * On each enable, pops the object from zero scale to full size in 0.5 seconds with an overshooting
 * ease.
 */
using UnityEngine;
using DG.Tweening;

public class DialogEnterAnim : MonoBehaviour
{
    void OnEnable () {
        transform.GetComponent<RectTransform>().localScale = Vector3.zero;
        transform.DOScale(new Vector3(1f , 1f ,0f ),0.5f).SetEase(Ease.OutBack);
    }
}
