/*
 * Popup that shows an ingot amount passed to onUpdateView and credits it to GameData when the
 * close button is pressed; the background panel closes through panelCallback without crediting.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using SimpleJSON;
using AppFrameWork;
/// <summary>
/// 点击奖励界面
/// </summary>
public class ClickAwardView : UIWindow
{
    [SerializeField] private Button Panel;
    [SerializeField] private Button Close;
    [SerializeField] private Text m_num;

    private int m_award = 0;

    public override void onInit()
    {
        windowID = enWinID.WI_ClickAwardView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

	private void Awake()
	{
		Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(onDraw);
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

        // values must be a boxed int; ClickDrawNode passes its configured award amount here.
        m_award = (int)values;
        m_num.text = m_award.ToString();
    }

    private void onDraw()
    {
        // m_award only changes together with the label, so the credit matches the number on
        // screen.
        GameData.Instance.addIngots(m_award);

        closeCallback();
    }
}
