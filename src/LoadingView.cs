/*
 * Shows a fixed-window progress bar. It starts filling once onUpdateView is called, and when full
 * it closes itself and opens the game view.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;

/// <summary>
/// LoadingView
/// </summary>
public class LoadingView : UIWindow
{
    /// <summary>
    /// Panel按钮
    /// </summary>
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Slider m_progressBar;

    /// <summary>
    /// 动作回调定义
    /// </summary>
    public override void onInit()
    {
        windowID = enWinID.WI_LoadingView;
        windowType = enWinType.WT_Fixed;
        base.onInit();
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
    }

    /// <summary>
    /// 开始默认循环
    /// </summary>
    private void Start()
    {
        m_progressBar.value = 0;
    }

    /// <summary>
    /// Set only by onUpdateView. Until then Update leaves the bar untouched.
    /// </summary>
    private bool m_loadingState;

    /// <summary>
    /// 更新循环
    /// </summary>
    private void Update()
    {
        // The bar gains 0.01 per frame, so it fills in about 100 frames, or roughly 1.7 s at 60
        // fps. The speed depends on frame rate.
        if (m_loadingState)
        {
            m_progressBar.value += 0.01f;
            if (m_progressBar.value >= 1)
            {
                // Clamping and clearing the flag here makes the close and the game-view switch run
                // only once.
                m_progressBar.value = 1;
                m_loadingState = false;
                Debug.Log("加载完成");
                closeCallback();
                App.UIManager.showWindow(enWinID.WI_GameView).onUpdateView();
            }
        }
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
        m_loadingState = true;
    }
}
