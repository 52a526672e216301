/*
 * Base class for windows managed by UIManager: it carries the window's ID and layer type,
 * registers itself in onInit, and shows or hides by switching its GameObject on or off.
 */
namespace AppFrameWork{
    using UnityEngine;
    
    public class UIWindow : EventEmitter
    {
        protected enWinID windowID;
        /// <summary>
        /// Defaults to the popup layer unless a subclass assigns another type.
        /// </summary>
        protected enWinType windowType = enWinType.WT_PopUp;
        protected enWinShowType showMode;

        public enWinID winID {
            get {
                // An invalid ID is only logged; the value is still returned.
                if (windowID == enWinID.WI_Invaild) {
                    Debug.LogError("window id is " + enWinID.WI_Invaild);
                }

                return windowID;
            }
        }

        public enWinType winType {
            get {
                return windowType;
            }
        }

        public bool active {
            get {
                // Uses activeSelf, so a window counts as active even when a parent is inactive.
                return gameObject.activeSelf;
            }
        }

        public virtual void onInit() {
            // Windows left with WI_Invaild are neither registered nor stretched, and UIManager
            // cannot find them by ID.
            if (enWinID.WI_Invaild != windowID) {
                App.UIManager.addWindowInControl(windowID, this);
                var rectTransform = this.transform as RectTransform;
                rectTransform.anchorMin = Vector2.zero;
                rectTransform.anchorMax = Vector2.one;
                rectTransform.offsetMin = Vector2.zero;
                rectTransform.offsetMax = Vector2.zero;
            }
        }

        public virtual void showWindow()
        {
            gameObject.SetActive(true);
        }

        public virtual void hideWindow()
        {
            gameObject.SetActive(false);
        }

        public virtual void panelCallback()
        {

        }

        public virtual void closeCallback()
        {
            App.Music.playButtonAudio("cancel");
            App.UIManager.hideWindow(windowID);
        }

        public virtual void onUpdateView(object values = null) {}
    }
}
