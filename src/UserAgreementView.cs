using System;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;

/// <summary>
/// UserAgreementView
/// </summary>
public class UserAgreementView : UIWindow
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
    private Text m_contentText;

    /// <summary>
    /// 动作回调定义
    /// </summary>
    public override void onInit()
    {
        windowID = enWinID.WI_UserAgreementView;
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
    /// 更新数据
    /// </summary>
    /// <param name="values">参数</param>
    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);
        m_contentText.text = Resources.Load<TextAsset>("Data/userAgreement").text.Replace("{gamename}", GlobalConfig.AppName);
    }

}
