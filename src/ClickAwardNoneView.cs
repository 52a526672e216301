/*
 * Popup that ClickDrawNode opens on the eighth tap, once ClickAwardDrawCount has passed the
 * configured limit and the random pick does not choose the tips popup. Its buttons only close it,
 * and onUpdateView shows a flow ad each time it runs.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using SimpleJSON;
using AppFrameWork;
/// <summary>
/// 点击无奖励界面
/// </summary>
public class ClickAwardNoneView : UIWindow
{
    [SerializeField] private Button Panel;
    [SerializeField] private Button Close;

    public override void onInit()
    {
        windowID = enWinID.WI_ClickAwardNoneView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

	private void Awake()
	{
		Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /*
    * 更新界面
    */
    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);
        platformMgr.Instance.ShowFlowAd();
    }
}
