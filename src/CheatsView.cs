/*
 * Popup whose draw button calls GameData.setAdCompetence, refreshes the game view and closes; the
 * background panel and close button use the base window callbacks.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using SimpleJSON;
using AppFrameWork;

public class CheatsView : UIWindow
{
    [SerializeField] private Button Panel;
    [SerializeField] private Button Close;

    [SerializeField] private Button m_drawBtn;

    public override void onInit()
    {
        windowID = enWinID.WI_CheatsView;
        windowType = enWinType.WT_PopUp;
        base.onInit();
    }

	private void Awake()
	{
		Panel.onClick.AddListener(panelCallback);
        Close.onClick.AddListener(closeCallback);

        m_drawBtn.onClick.AddListener(onDraw);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void onDraw() {
        App.Music.playButtonAudio("button");
        GameData.Instance.setAdCompetence();
        // The game view is refreshed with null so it redraws from the state just changed in
        // GameData.
        App.UIManager.getWindow(enWinID.WI_GameView).onUpdateView(null);
        closeCallback();
    }

}
