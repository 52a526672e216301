/*
 * Scene entry point. Awake loads the game constants. Start hides every window and opens the
 * loading window in market builds or the login window otherwise. It then initialises the platform
 * layer and App, and market builds load save data straight away. inInitTipsView opens the tips
 * window, keeps a reference to it and builds the task lists. ADDelayShow runs a callback after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AppFrameWork;

public class GameLogic : MonoBehaviour
{

    private static GameLogic _instance;

    public static GameLogic Instance
    {
        get
        {
            if (_instance == null)
            {
                // Finds an existing component in the scene. This stays null if none is present.
                _instance = FindObjectOfType<GameLogic>();
            }

            return _instance;
        }
    }

    private TaskManager m_taskManager;
    public TaskManager Task{
        get{
            return m_taskManager;
        }
    }

    private GameTipsView m_tips;
    public GameTipsView GameTips
    {
        get
        {
            return m_tips;
        }
    }

    // Use this for initialization
    void Awake()
    {
        GameConst.LoadGameConsts();
    }
    //游戏全局入口
    void Start()
    {

        Debug.Log("gamelogic");
        App.UIManager.hideAllShownWindow(true);

        if(GlobalConfig.isMarketAPK){
            App.UIManager.showWindow(enWinID.WI_LoadingView).onUpdateView(null);
        } else {
            App.UIManager.showWindow(enWinID.WI_LoginView).onUpdateView(null);
        }

        platformMgr.Instance.onInit();
        //初始化游戏载入资源
        App.Init();

        if(GlobalConfig.isMarketAPK){
            GameData.Instance.loadGameData();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //在GameTipsView Window里挂载UI层脚本
    public void inInitTipsView(){
        App.UIManager.showWindow(enWinID.WI_GameTipsView);
        m_tips = App.UIManager.getWindow(enWinID.WI_GameTipsView) as GameTipsView;
        // The task lists are built only after the tips window has been opened and stored.
        TaskManager.Instance.onInitTaskList();
    }

    public virtual void ADDelayShow(float time, System.Action<bool> cd){
        StartCoroutine(ADCountDown(time, cd));
    }

    IEnumerator ADCountDown(float time, System.Action<bool> cd)
	{
		yield return new WaitForSeconds(time);
        // The callback always receives true once the wait ends.
        cd(true);
	}
}
