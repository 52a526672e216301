/*
 * Shows the ingot count from GameData and opens the ingot withdraw window on click. The label
 * refreshes on UPDATE_INGOTS events or through onUpdateNode, and market builds hide the whole
 * node.
 */
using AppFrameWork;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class IngotsNode : MonoBehaviour
{
    [SerializeField] private Text m_ingotsNum;
    [SerializeField] private Button m_ingotsBtn;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // The event payload is ignored, and the label always rereads IngotsNum.
        App.UIManager.on(EventConst.UPDATE_INGOTS, onUpdateIngots);
        m_ingotsBtn.onClick.AddListener(onOpenIngotsView);
        // Deactivating itself here hides the node for market builds once Start has run.
        gameObject.SetActive(!GlobalConfig.isMarketAPK);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onUpdateNode()
    {
        onUpdateIngots();
    }

    /// <summary>
    /// 打开元宝提现界面
    /// </summary>
    private void onOpenIngotsView()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("打开存钱罐界面");
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_IngotsWithDrawView).onUpdateView();
    }

    private void onUpdateIngots(object eventParams = null)
    {
        m_ingotsNum.text = GameData.Instance.IngotsNum.ToString();
    }
}
