using AppFrameWork;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 红包提示节点
/// </summary>
public class GameTipsRedBagItem : MonoBehaviour
{
    [SerializeField] GameObject m_gold;
    #region Unity回调

    void Awake() {
        onInintPlatfrom();
    }
    /// <summary>
    /// Use this for initialization
    /// 回调函数1
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called once per frame
    /// 回调函数2
    /// </summary>
    void Update()
    {

    }
    #endregion

    private void onInintPlatfrom() {
        m_gold.SetActive(GlobalConfig.isMarketAPK);
    }

}
