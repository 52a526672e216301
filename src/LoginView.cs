/*
 * Login window. It wires its buttons on Awake and shows the version on Start. On login it requires
 * the agreement toggle before asking MySentManager for the loginWx action; without it, a tip shows
 * for two seconds. onClickSelect switches the login server address and index. onWXLoginSuccess
 * loads save data, opens the loading window and closes this one. testClearData removes the stored
 * save and task keys.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using AppFrameWork;
public class LoginView : UIWindow
{
    [SerializeField]
	private Text m_VersionLabel;
    [SerializeField]
    private Button m_loginBtn;
    [SerializeField]
    private Toggle m_agreeBtn;
    [SerializeField]
    private GameObject m_agreeTips;
    [SerializeField]
    private Button m_userAgreementBtn;
    [SerializeField]
    private Button m_privacyPolicyBtn;

    public override void onInit()
    {
        windowID = enWinID.WI_LoginView;
        windowType = enWinType.WT_Fixed;
        base.onInit();
    }

    private void Awake()
    {          
        m_loginBtn.onClick.AddListener(onLogin);
        m_userAgreementBtn.onClick.AddListener(onShowUserAgreement);
        m_privacyPolicyBtn.onClick.AddListener(onShowPrivacyPolicy);
        App.UIManager.on(EventConst.WX_LOGIN_SUCCESS, onWXLoginSuccess);
        App.UIManager.on(EventConst.WX_LOGIN_FAIL, onWXLoginFail);
    }

    private void Start()
    {
        // If reading GlobalConfig.Version throws, the label falls back to fixed text and the
        // exception is only logged.
        try{
        	m_VersionLabel.text = "Version" +GlobalConfig.Version;
        }catch (System.Exception e){
            m_VersionLabel.text = "初始版本"; 
            Debug.Log(e);
        }

        m_agreeTips.SetActive(false);
    }
    //开启服务器，
    public void onClickSelect(int index){
        // Indices 0, 1 and 2 set ServerIndex to 1, 2 and 3 with a matching server address. Any
        // other index changes nothing.
        switch(index){
            case 0:{
                App.UIManager.addTips("选择正式服");
                GlobalConfig.LoginServer = "https://login.example";
                GlobalConfig.ServerIndex = 1;
            }break;

            case 1:{
                App.UIManager.addTips("选择测试服");
                GlobalConfig.LoginServer = "http://develop.example:6000";
                GlobalConfig.ServerIndex = 2;
            }break;

            case 2:{
                App.UIManager.addTips("选择本地服");
                GlobalConfig.LoginServer = "http://127.0.0.1:3000";
                GlobalConfig.ServerIndex = 3;
            }break;

            default:break;
        }
    }

    // -------------------
    // BUTTON CALLBACKS 

    private void onLogin()
    {   
        if(m_agreeBtn.isOn){
            MySentManager.Instance.onWXLogin();
        } else {
            m_agreeTips.SetActive(true);
            // Stopping the earlier timer first means repeated taps restart the full two seconds,
            // so an older timer cannot hide the tip early.
            StopAllCoroutines();
            StartCoroutine(hideAgreeTips());
        }  
    }

    public void Clear()
    {
    }

    public void testClearData(){
        LocalStorage.removeItem(GlobalConfig.AppSaveData);
        // "TaskData" is the same key TaskManager reads and writes, so this also resets all task
        // progress.
        LocalStorage.removeItem("TaskData");
    }

    private void onAgree(){
        
    }

    private void onShowUserAgreement(){
        App.Music.playButtonAudio("button");
        App.UIManager.showWindow(enWinID.WI_UserAgreementView).onUpdateView(null);
    }

    private void onShowPrivacyPolicy()
    {
        App.Music.playButtonAudio("button");
        App.UIManager.showWindow(enWinID.WI_PrivacyPolicyView).onUpdateView(null);
    }

    private void onWXLoginSuccess(object eventParams = null)
    {
        // Save data is loaded before the loading window opens and this window closes.
        GameData.Instance.loadGameData();
        App.UIManager.showWindow(enWinID.WI_LoadingView).onUpdateView(null);
        this.closeCallback();
    }

    private void onWXLoginFail(object eventParams = null)
    {
        App.UIManager.addTips("微信登录失败");
    }

    IEnumerator hideAgreeTips()
    {

        yield return new WaitForSeconds(2f);
        m_agreeTips.SetActive(false);
     
    }
}
