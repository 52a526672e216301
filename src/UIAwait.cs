/*
 * Full-screen waiting overlay registered as a tips window. While shown, the spinner image rotates
 * endlessly at one turn per 1.5 seconds. Hiding kills the tween.
 */
using UnityEngine;
using DG.Tweening;

public class UIAwait : AppFrameWork.UIWindow {
    [SerializeField]
    private Transform awaitImg;
    public override void onInit()
    {
        windowID = AppFrameWork.enWinID.WI_Await;
        windowType = AppFrameWork.enWinType.WT_Tips;
        base.onInit();
        GetComponent<RectTransform>().offsetMin = Vector2.zero;
        GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }

    public override void showWindow()
    {
        base.showWindow();
        awaitImg.DOLocalRotate(new Vector3(0,0,-360),1.5f,RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
    }

    public override void hideWindow()
    {
        base.hideWindow();
        awaitImg.DOKill();
    }
}
