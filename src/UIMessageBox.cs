/*
 * Modal message window. setMsg sets the text, stores the confirm and cancel callbacks and lays out
 * the buttons for the message type. Each button handler plays its sound and closes the box through
 * the UI manager before invoking its callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBox : AppFrameWork.UIWindow {
    public Text msgLabel;
    public RectTransform confirmBtn;
    public RectTransform closeBtn;
    private System.Action confirmCallback;
    private System.Action cancelCallback;
    public override void onInit()
    {
        windowID = AppFrameWork.enWinID.WI_MessageBox;
        windowType = AppFrameWork.enWinType.WT_Tips;
        base.onInit();
        GetComponent<RectTransform>().offsetMin = Vector2.zero;
        GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }

    public void succeedButClick()
    {
        AppFrameWork.App.Music.playButtonAudio("click");
        // Closes first so the callback can open another message box.
        AppFrameWork.App.UIManager.closeMessageBox();
        if (confirmCallback!=null)
        {
            confirmCallback();
        }
    }

    public void cancelButClick()
    {
        AppFrameWork.App.Music.playButtonAudio("cancel");
        AppFrameWork.App.UIManager.closeMessageBox();
        if (cancelCallback != null)
        {
            cancelCallback();
        }
    }

    public void setMsg(string strMsg,AppFrameWork.enMsgType type = AppFrameWork.enMsgType.None, System.Action confirm = null, System.Action cancel = null)
    {
        msgLabel.text = strMsg;
        confirmCallback = confirm;
        cancelCallback = cancel;
        // None centers the confirm button and hides close. Message puts confirm at x 186 and close
        // at -186, and MessageDif swaps them. Any other type leaves the previous layout.
        switch (type)
        {
            case AppFrameWork.enMsgType.None:
                confirmBtn.anchoredPosition = new Vector2(0, 30);
                closeBtn.gameObject.SetActive(false);
                break;
            case AppFrameWork.enMsgType.Message:
                confirmBtn.anchoredPosition = new Vector2(186, 30);
                closeBtn.anchoredPosition = new Vector2(-186, 30);
                closeBtn.gameObject.SetActive(true);
                break;
            case AppFrameWork.enMsgType.MessageDif:
                confirmBtn.anchoredPosition = new Vector2(-186, 30);
                closeBtn.anchoredPosition = new Vector2(186, 30);
                closeBtn.gameObject.SetActive(true);
                break;
        }
    }
}
