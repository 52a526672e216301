/*
 * Keeps a registry of UI windows by enWinID, places each under one of five layer roots (normal,
 * fixed, popup, tips, guide) and tracks which windows are shown. Awake publishes the instance and
 * runs InitWindowManager, which resets both dictionaries, fits the layer roots to the device safe
 * area and initialises the windows assigned in the inspector. Windows not yet registered are
 * loaded on demand through UIResourceDefine; every show passes through readyToShowBaseWindow,
 * which moves the window to the end of its layer, and then realShowWindow, which activates it and
 * records it as shown.
 */
namespace AppFrameWork{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    
    public class UIManager : EventEmitter
    {
		private static UIManager _instance;
        public static UIManager Instance {
			get {
				return _instance;
			}
		}

        // 窗口分层
        [SerializeField]
        RectTransform UI_Normal;
        [SerializeField]
        RectTransform UI_Fixed;
        [SerializeField]
        RectTransform UI_Popup;
        [SerializeField]
        RectTransform UI_Tips;
        [SerializeField]
        RectTransform UI_Guide;

        [SerializeField]
        List<UIWindow> windowAry = new List<UIWindow>();

        /// <summary>
        /// allWindows holds every registered window; shownWindows is the subset shown through this
        /// manager or already active when registered.
        /// </summary>
        protected Dictionary<enWinID, UIWindow> allWindows;
        protected Dictionary<enWinID, UIWindow> shownWindows;
        
        int fixedWindowDepth    = 100;  // 比较少 固定窗口的深度往前移动
        int popUpWindowDepth    = 150;  // 弹出框形式的窗口
        int normalWindowDepth   = 2;    // 大量的正常用于展示的窗口，从最低层往前移动
		
        protected virtual void Awake()
        {
            _instance = this;
            InitWindowManager();
        }

        /// <summary>
        /// 初始化窗口管理器
        /// </summary>
        public virtual void InitWindowManager()
        {
            // Both dictionaries are created on first use and cleared on any later call, so running
            // this method again forgets all registered windows.
            if (null == allWindows) {
                allWindows = new Dictionary<enWinID, UIWindow>();
            }

            if (null == shownWindows) {
                shownWindows = new Dictionary<enWinID, UIWindow>();
            }

            if (allWindows != null) {
                allWindows.Clear();
            }

            if (shownWindows != null) {
                shownWindows.Clear();
            }
            
            // Converts the safe area from pixels to 0..1 anchors; on a 1000x2000 screen with a
            // safe area at (0,100) of size 1000x1800 the anchors are (0,0.05) and (1,0.95).
            var safeArea = Screen.safeArea;
            var minAnchor = safeArea.position;
            var maxAnchor = safeArea.position + safeArea.size;

            minAnchor.x /= Screen.width;
            minAnchor.y /= Screen.height;
            maxAnchor.x /= Screen.width;
            maxAnchor.y /= Screen.height;

            // Roots not assigned in the inspector are created here and appended under this object
            // in the order normal, fixed, popup, tips, guide, so under a canvas the later roots
            // draw over the earlier ones.
            if (null == UI_Normal) {
                UI_Normal = new GameObject("UI_Normal").AddComponent<RectTransform>();
                UI_Normal.SetParent(gameObject.transform);
            }
            UI_Normal.anchorMin = minAnchor;
            UI_Normal.anchorMax = maxAnchor;
            // Zero offsets make each root fill exactly the anchored safe-area rectangle.
            UI_Normal.offsetMin = Vector2.zero;
            UI_Normal.offsetMax = Vector2.zero;

			UI_Normal.gameObject.layer = 5;

            if (null == UI_Fixed) {
                UI_Fixed = new GameObject("UI_Fixed").AddComponent<RectTransform>();
                UI_Fixed.SetParent(gameObject.transform);
            }
            UI_Fixed.anchorMin = minAnchor;
            UI_Fixed.anchorMax = maxAnchor;
            UI_Fixed.offsetMin = Vector2.zero;
            UI_Fixed.offsetMax = Vector2.zero;
            
			UI_Fixed.gameObject.layer = 5;

            if (null == UI_Popup) {
                UI_Popup = new GameObject("UI_Popup").AddComponent<RectTransform>();
                UI_Popup.SetParent(gameObject.transform);
            }
            UI_Popup.anchorMin = minAnchor;
            UI_Popup.anchorMax = maxAnchor;
            UI_Popup.offsetMin = Vector2.zero;
            UI_Popup.offsetMax = Vector2.zero;
            
			UI_Popup.gameObject.layer = 5;

            if (null == UI_Tips) {
                UI_Tips = new GameObject("UI_Tips").AddComponent<RectTransform>();
                UI_Tips.SetParent(gameObject.transform);
            }
            UI_Tips.anchorMin = minAnchor;
            UI_Tips.anchorMax = maxAnchor;
            UI_Tips.offsetMin = Vector2.zero;
            UI_Tips.offsetMax = Vector2.zero;
            UI_Tips.gameObject.layer = 5;

            if (null == UI_Guide) {
                UI_Guide = new GameObject("UI_Guide").AddComponent<RectTransform>();
                UI_Guide.SetParent(gameObject.transform);
            }

            UI_Guide.anchorMin = minAnchor;
            UI_Guide.anchorMax = maxAnchor;
            UI_Guide.offsetMin = Vector2.zero;
            UI_Guide.offsetMax = Vector2.zero;
            UI_Guide.gameObject.layer = 5;

            // Null entries in the inspector list are skipped; UIWindow.onInit registers a window
            // with a valid ID through App.UIManager.addWindowInControl, which reparents it under
            // its layer root.
            for (int i = 0; i < windowAry.Count; i++) {
                if (!windowAry[i]) {
                    continue;
                }
                
                windowAry[i].GetComponent<UIWindow>().onInit();
            }
        }

		public UIWindow getWindow(enWinID id)
		{
            if (allWindows.ContainsKey(id)) {
                return allWindows[id];
            }

            return null;
		}

        /// <summary>
        /// 添加窗口到管理器中
        /// </summary>
        /// <param name="id"></param>
        /// <param name="baseWindow"></param>
        public void addWindowInControl(enWinID id, UIWindow baseWindow)
		{
            UIWindow window = getWindow(id);
            // A second registration of the same id is logged and ignored, leaving the first window
            // in place.
            if (window) {
                Debug.LogError("window id[" + id + "]" + "已注册!");
                return;
            }

            allWindows[id] = baseWindow;

            // Normal is the fallback, so any window type not matched below lands under UI_Normal.
            Transform parent = UI_Normal;
            if (baseWindow.winType == enWinType.WT_Fixed) {
                parent = UI_Fixed;
            } else if (baseWindow.winType == enWinType.WT_PopUp) {
                parent = UI_Popup;
            } else if (baseWindow.winType == enWinType.WT_Tips) {
                parent = UI_Tips;
            } else if (baseWindow.winType == enWinType.WT_Guide) {
                parent = UI_Guide;
            }

            baseWindow.gameObject.transform.SetParent(parent);

            // A window that is already active when registered counts as shown, so hideWindow and
            // hideAllShownWindow will reach it.
            if (baseWindow.active) {
                shownWindows[id] = baseWindow;
            }
		}

        // 返回打开的窗口
        public UIWindow getShowWindow(enWinID id)
		{
			UIWindow baseWindow = null;
            if (shownWindows.ContainsKey(id)) {
                baseWindow = shownWindows[id];
            }

			return baseWindow;
		}

        /// <summary>
        /// 打开一个窗口
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UIWindow showWindow(enWinID id)
		{
            // Returns null when the window is neither registered nor loadable; otherwise the
            // window is activated and recorded as shown.
            UIWindow window = readyToShowBaseWindow(id);
            if (window != null) {
                realShowWindow(window, id);
            }

			return window;
		}

        protected UIWindow readyToShowBaseWindow(enWinID id)
		{
            UIWindow window = getWindow(id);
            // Only ids listed in UIResourceDefine.windowPrefabPath can be loaded on demand; the
            // path is the prefix plus the map entry, for example "Prefabs/UI/Common/Tips".
            if (!window && UIResourceDefine.windowPrefabPath.ContainsKey(id)) {
                GameObject uiObject = Resources.Load<GameObject>(UIResourceDefine.UIPrefabPath + UIResourceDefine.windowPrefabPath[id]);
				if (uiObject != null) {
					GameObject windowObject = GameObject.Instantiate(uiObject);
					window = windowObject.GetComponent<UIWindow>();
                    // For a valid window ID, onInit registers the new instance and parents it
                    // under its layer root, so the stretch below is relative to that root.
                    window.onInit();

					RectTransform rectTransform = windowObject.GetComponent<RectTransform>();
					rectTransform.anchorMin = Vector2.zero;
					rectTransform.anchorMax = Vector2.one;
					rectTransform.offsetMin = Vector2.zero;
					rectTransform.offsetMax = Vector2.zero;
					rectTransform.localScale = Vector3.one;
				}
            }

            // Covers both a missing map entry and a failed prefab load; the caller receives null.
            if (window == null) {
                Debug.LogError("[window instance is null.]" + id);
                return window;
            }

            adjustBaseWindowDepth(window);
            
            return window;
		}

        /// <summary>
        /// Virtual so derived managers can change how a window becomes visible; the shownWindows
        /// entry made here is what hideWindow and hideAllShownWindow use later.
        /// </summary>
        protected virtual void realShowWindow(UIWindow baseWindow, enWinID id) {
            baseWindow.showWindow();
            shownWindows[id] = baseWindow;
        }    
        
        /// <summary>
        /// 隐藏一个窗口
        /// </summary>
        /// <param name="id"></param>
		public void hideWindow(enWinID id)
		{
            UIWindow baseWindow = getWindow(id);
            // Unregistered ids are ignored; hiding a registered window that was never shown still
            // deactivates it.
            if (!baseWindow) {
                return;
            }

            baseWindow.hideWindow();
            if (shownWindows.ContainsKey(id)){
                shownWindows.Remove(id);
            }
        }

        /// <summary>
        /// 隐藏管理器中已显示的所有窗口
        /// </summary>
        /// <param name="includeFixed">是否包含固定窗口</param>
		public void hideAllShownWindow(bool includeFixed = true)
		{
			List<enWinID> removeAry = null;
            // Keys are gathered first because removing entries from a Dictionary while enumerating
            // it throws.
            if (!includeFixed) { // 不隐藏固定窗口
                foreach (var kv in shownWindows) {
                    if (kv.Value.winType != enWinType.WT_Fixed) {
                        if (removeAry == null) {
                            removeAry = new List<enWinID>();
                        }
                        removeAry.Add(kv.Key);
                    }
                }

                if (removeAry != null) {
                    for (int i = 0; i < removeAry.Count; i++) {
                        // These windows are deactivated directly with SetActive(false), so any
                        // hideWindow override on them does not run.
                        shownWindows[removeAry[i]].gameObject.SetActive(false);
                        shownWindows.Remove(removeAry[i]);
                    }
                    return;
                }
            } else {
                // Only values are read during the enumeration; the dictionary is cleared after the
                // loop finishes.
                foreach (var key in shownWindows.Keys) {
                    shownWindows[key].gameObject.SetActive(false);
                }

                shownWindows.Clear();
            }
		}
        
        public void showMessageBox(string msg, enMsgType type = enMsgType.None, Action confirm = null, Action cancel = null)
        {
            UIWindow uiWindow = readyToShowBaseWindow(enWinID.WI_MessageBox);
            // The message is set before the box is shown, so it appears with its text and
            // callbacks already in place.
            if (uiWindow != null) {
                (uiWindow as UIMessageBox).setMsg(msg, type, confirm, cancel);
                realShowWindow(uiWindow, enWinID.WI_MessageBox);
            }
        }
        
        public void closeMessageBox()
        {
            hideWindow(enWinID.WI_MessageBox);
        }  
        
        /// <summary>
        /// 打开等待界面
        /// </summary>
        public void showAwait()
        {
            showWindow(enWinID.WI_Await);
        }

        public void hideAwait()
        {
            hideWindow(enWinID.WI_Await);
        }

        public void addRevole(string msg)
        {
            UIWindow window = readyToShowBaseWindow(enWinID.WI_Revolve);
            if (window != null) {
                // Unlike showMessageBox, the window is shown first and the tip is added
                // afterwards.
                realShowWindow(window, enWinID.WI_Revolve);
                (window as UIRevolve).addTips(msg);
            }
        }

        public void addTips(string msg)
        {
            UITips window = readyToShowBaseWindow(enWinID.WI_Tips) as UITips;
            if (window != null) {
                realShowWindow(window, enWinID.WI_Tips);
                window.addTips(msg);
            }
        }

        public void addTipsByKey(string key, params object[] values)
        {
            string str = App.i18n.t(key);
            // A translation of "NONE" is treated as missing and becomes an empty tip.
            if (str == "NONE") {
                str = "";
            }
            // Formatting runs only when values are given: a key translating to "Got {0} coins"
            // with 5 yields "Got 5 coins", and text containing braces is left untouched when no
            // values are passed.
            if (values.Length > 0) {
                str = string.Format(str, values);
            }
            addTips(str);
        }

        public void removeTips()
        {
            // This may load and instantiate the Tips window and moves it to the top of its layer,
            // but it does not show it.
            UITips window = readyToShowBaseWindow(enWinID.WI_Tips) as UITips;
            if (window != null) {
                window.removeTips();
            }
        }

        /// <summary>
        /// 调整窗口深度
        /// </summary>
        /// <param name="baseWindow"></param>
        private void adjustBaseWindowDepth(UIWindow baseWindow)
        {
            var uiTransForm = baseWindow.GetComponent<RectTransform>();
            // The last sibling is drawn over the others, so each newly readied window sits above
            // the other windows in the same layer root.
            uiTransForm.SetAsLastSibling();
        }
    }
}
