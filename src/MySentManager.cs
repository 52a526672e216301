/*
 * Sends asynchronous requests to the Android native side and routes the replies back to C#
 * callbacks. Each call registers a Handler under a fresh key. It then packs the action name, that
 * key and any params into JSON and posts the string through a static Java bridge method. The
 * native side answers through OnMessageReceive with a JSON string carrying the same key. That
 * method picks the success or error callback and, by default, drops the handler afterwards.
 * onWXLogin turns the login result into UI events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AppFrameWork;

public class MySentManager : MonoBehaviour
{
    private static MySentManager _instance;
    public static MySentManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MySentManager();
            }
            return _instance;
        }
    }
    
    public void CallAndroidNativeAsyncFunc(string actionName, Action<JSONObject> cbSuccess = null, Action<string> cbFail = null, JSONObject data = null)
    {
        // The handler is registered before the message is posted, so its key is already in the
        // table when the reply comes back.
        string handlerKey = AddMessageHandler(cbSuccess, cbFail);
        JSONObject message = new JSONObject();
        message.AddField("action_name", actionName);
        message.AddField("handler", handlerKey);
        if (data != null){
            message.AddField("params_data", data);
        }
        
        //android-sdk异步调用方式
        using (AndroidJavaClass ajc = new AndroidJavaClass(Constant.ANDROIDCLASS))
        {
            ajc.CallStatic("postMessage", message.ToString());
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance. Dictionary.Add throws on a repeated key, so
    /// Constant.GetEventKay must return a new key on each call.
    /// </summary>
    private static readonly Dictionary<string, Handler> _eventDictionary = new Dictionary<string, Handler>();
	
    private class Handler
    {
        private readonly Action<JSONObject> _cbSuccess;
        private readonly Action<string> _cbFail;
        public readonly bool autoRemove;
		
        public Handler(Action<JSONObject> cbSuccess = null, Action<string> cbFail = null, bool autoRemove = true)
        {
            _cbSuccess = cbSuccess;
            _cbFail = cbFail;
            this.autoRemove = autoRemove;
        }
		
        public void Invoke(JSONObject data = null)
        {
            if (_cbSuccess != null)
                _cbSuccess(data);
        }
		
        public void ErrorInvoke(string error)
        {
            if (_cbFail != null)
                _cbFail(error);
        }
    }

    public string AddMessageHandler(Action<JSONObject> cbSuccess = null, Action<string> cbFail = null, bool autoRemove = true)
    {
        string handlerKey = Constant.GetEventKay();
        Handler hd = new Handler(cbSuccess, cbFail, autoRemove);
        _eventDictionary.Add(handlerKey, hd);
        return handlerKey;
    }
	
	
    public void OnMessageReceive(params object[] ags)
    {
        // ags[0] must be a JSON string with a "handler" field. Any "error" field sends the reply
        // to the fail callback, even if "data" is present. A key with no registered handler
        // throws.
        JSONObject resultInfo = new JSONObject((string)ags[0]);
        string handlerKey = resultInfo["handler"].str;
        Handler hd;
        if (_eventDictionary.TryGetValue(handlerKey, out hd))
        {
            if (!resultInfo.HasField("error"))
            {
                hd.Invoke(resultInfo["data"]);
            }
            else
            {
                hd.ErrorInvoke(resultInfo["error"].str);
            }
            // Handlers added with autoRemove false stay registered, so the same key can receive
            // more than one reply.
            if (hd.autoRemove)
            {
                _eventDictionary.Remove(handlerKey);
            }
        }
        else
        {
            throw new Exception("SentManager-------msg has no corresponding handler.");
        }
    }

    public void onWXLogin(){
        // Both callbacks ignore the reply content and only raise the success or fail event.
        this.CallAndroidNativeAsyncFunc("loginWx", (JSONObject res)=>{
            App.UIManager.emit(EventConst.WX_LOGIN_SUCCESS, null);
        }, (string err)=>{
            App.UIManager.emit(EventConst.WX_LOGIN_FAIL, null);
        }, null);
    }
}
