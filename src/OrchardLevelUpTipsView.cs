/*
 * Pop-up shown after an orchard level-up. It states the current orchard level and a reward amount.
 * Its draw button only shows a tip.
 */
using System.Text;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;
public class OrchardLevelUpTipsView : UIWindow
{
    /// <summary>
    /// Panel按钮
    /// </summary>
    [SerializeField]
    private Button Panel;

    /// <summary>
    /// Close按钮
    /// </summary>
    [SerializeField]
    private Button Close;

    [SerializeField]
    private Text m_content;

    [SerializeField]
    private Text m_redBagNum;

    [SerializeField]
    private Button m_drawBtn;

    /// <summary>
    /// 动作回调定义
    /// </summary>
    public override void onInit()
    {
        windowID = enWinID.WI_OrchardLevelUpTipsView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_drawBtn.onClick.AddListener(onRedBagDraw);
    }

    /// <summary>
    /// 开始默认循环
    /// </summary>
    private void Start()
    {
        
    }

    /// <summary>
    /// 更新循环
    /// </summary>
    private void Update()
    {

    }

    /// <summary>
    /// 显示UI
    /// </summary>
    public override void showWindow()
    {
        base.showWindow();
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="values">参数</param>
    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);
        // Reads OrchardLevel at display time, so it reports whatever level is stored when the
        // window opens.
        m_content.text = new StringBuilder().Append("恭喜您完成").Append(GameData.Instance.OrchardLevel).Append("级果园,奖励").ToString();
        // The reward amount is a fixed value, not read from a table.
        m_redBagNum.text = 0.7 + "元";
    }

    /// <summary>
    /// Logs and shows a tip message. Nothing is drawn or paid out.
    /// </summary>
    private void onRedBagDraw()
    {
        Debug.Log("红包提现");
        App.UIManager.addTips("功能暂未开放");
    }
}
