/*
 * Pop-up task window whose content is fixed when it is updated: an apple image, a one-of-two
 * progress text and a reward of 3000. Claiming calls GameData's task reward and closes the window.
 */
using AppFrameWork;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TaskView : UIWindow
{

    //测试预制体关闭按钮
    [SerializeField]
    private Button Panel;

    [SerializeField]
    private Button Close;

    [SerializeField]
    private Image m_fruitImage;

    [SerializeField]
    private Text m_content;

    [SerializeField]
    private Text m_award;

    [SerializeField]
    private Button m_drawAwardBtn;

    public override void onInit()
    {
        windowID = enWinID.WI_TaskView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }
    private void Awake()
    {
        Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);
        m_drawAwardBtn.onClick.AddListener(onDrawAward);
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public override void showWindow()
    {
        base.showWindow();
    }

    public override void onUpdateView(object values = null)
    {
        base.onUpdateView(values);
       string imageStr = "Image/fruit/apple";
        // Loaded from Resources each time the window is updated; a missing sprite leaves the image
        // empty.
        m_fruitImage.sprite = (Sprite)Resources.Load(imageStr, typeof(Sprite));
        // The colour tag wraps the current count and needs rich text enabled on the Text component
        // to render.
        m_content.text = new StringBuilder().Append("苹果").Append(" <color=#ffa500ff>").Append(1).Append("</color>/").Append(2).ToString();
        m_award.text = "+" + 3000;
    }

    // 领取奖励
    public void onDrawAward()
    {
        App.Music.playButtonAudio("button");

        // The reward is paid and the window closed without checking any task state, so each press
        // pays out.
        GameData.Instance.getTaskAward();
        closeCallback();
    }
}
