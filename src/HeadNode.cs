/*
 * Turns the avatar into a button that plays a sound and opens the withdraw window.
 */
using AppFrameWork;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class HeadNode : MonoBehaviour
{
    [SerializeField] private Image m_headImage;
    [SerializeField] private Button m_clickBtn;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // The listener is added in Start, not Awake, so clicks are handled only once the object
        // has started.
        m_clickBtn.onClick.AddListener(onHeadClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onUpdateNode()
    {

    }

    /// <summary>
    /// 点击头像
    /// </summary>
    private void onHeadClick()
    {
        App.Music.playButtonAudio("button");
        Debug.Log("点击头像");
        App.UIManager.showWindow(AppFrameWork.enWinID.WI_WithDrawView).onUpdateView();
    }
}
