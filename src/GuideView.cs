/*
 * Runs a step-by-step tutorial overlay. The first onUpdateView and each click on a step's GuideBtn
 * call onGuide. onGuide runs the action tied to the current step, shows that step's page and
 * advances the shared counter. At step 5 it ends the guide instead of showing a page.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using AppFrameWork;
/// <summary>
/// GuideView
/// </summary>
public class GuideView : UIWindow
{
    /// <summary>
    /// Panel按钮
    /// </summary>
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private List<GameObject> m_guideView;

    /// <summary>
    /// Index of the next guide page to show. It is never reset, so the guide runs once per window
    /// instance.
    /// </summary>
    private int m_guideCount = 0;

    /// <summary>
    /// 动作回调定义
    /// </summary>
    public override void onInit()
    {
        windowID = enWinID.WI_GuideView;
        windowType = enWinType.WT_Guide;
        base.onInit();
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);

        foreach(var item in m_guideView)
        {
            item.transform.Find("GuideBtn").GetComponent<Button>().onClick.AddListener(onGuide);
        }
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

        onGuide();
    }

    /// <summary>
    /// Trace: the call at 0 shows page 0. Clicks at 2, 3 and 4 open the plant window, plant fruit 1
    /// and hide that window, or emit the speed-up event, then show pages 2–4. The click at 5 emits
    /// GUIDE_TAKE and finishes. So m_guideView needs at least five pages.
    /// </summary>
    private void onGuide()
    {
        App.Music.playButtonAudio("button");
        switch (m_guideCount)
        {
            case 2:
                App.UIManager.showWindow(enWinID.WI_PlantTerrView).onUpdateView(0);
                break;
            case 3:
                GameData.Instance.onOrchardPlantFruit(1);
                App.UIManager.hideWindow(enWinID.WI_PlantTerrView);
                break;
            case 4:
                App.UIManager.emit(EventConst.ORCHARD_SPEEDUP);
                break;
            case 5:
                App.UIManager.emit(EventConst.GUIDE_TAKE);
                break;
        }
        // Step 5 returns before the page loop, so no sixth page is read and the counter stays at
        // 5.
        if (m_guideCount == 5)
        {
            closeCallback();
            GameData.Instance.onFinishGuide();
            return;
        }

        foreach (var item in m_guideView)
        {
            item.SetActive(false);
        }

        // Hide every page first so only the current step's page stays visible.
        m_guideView[m_guideCount].SetActive(true);
        ++m_guideCount;
    }
}
