/*
 * Shows the red-bag balance from GameData and opens the withdraw window along with a full-screen
 * ad. It refreshes on UPDATE_REDBAG events, which may carry a change amount to animate, and
 * unsubscribes when destroyed. Market builds swap the withdraw button for a gold icon.
 */
using AppFrameWork;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class RedBagNode : MonoBehaviour
{
    [SerializeField] private Text m_redNum;
    [SerializeField] private Button m_drawBtn;
    [SerializeField] private GameObject m_gold;
    [SerializeField] private ChangeNum m_changeNumNode;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        App.UIManager.on(EventConst.UPDATE_REDBAG, onUpdateRedNum);
        m_drawBtn.onClick.AddListener(onOpenWithdrawView);
        onInitPlatfrom();
    }

    private void OnDestroy()
    {
        // This matches the subscription made in Start.
        App.UIManager.off(EventConst.UPDATE_REDBAG, onUpdateRedNum);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onUpdateNode()
    {
        onUpdateRedNum();
    }

    /// <summary>
    /// 打开提现界面
    /// </summary>
    private void onOpenWithdrawView()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开提现界面");
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_WithDrawView).onUpdateView();
        platformMgr.Instance.ShowFullSceneAD();
    }

    private void onUpdateRedNum(object eventParams = null)
    {
        m_redNum.text = GameData.Instance.RedBagNum.ToString();
        if (eventParams != null)
        {
            // Only event payloads trigger the ChangeNum animation. The direct call from
            // onUpdateNode passes nothing, so it just sets the label.
            m_changeNumNode.StartAnimate(eventParams.ToString());
        }
    }

    /// <summary>
    /// 初始化平台ui
    /// </summary>
    private void onInitPlatfrom()
    {
        // The two objects are toggled opposite to each other, so exactly one of the withdraw
        // button and the gold icon is active.
        m_drawBtn.gameObject.SetActive(!GlobalConfig.isMarketAPK);
        m_gold.SetActive(GlobalConfig.isMarketAPK);
    }
}
