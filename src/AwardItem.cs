/*
 * A reward cell that shows one of three icons based on the AwardData type, plus the amount as
 * text. In market builds, a red-bag reward shows the gold icon in its place.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardItem : MonoBehaviour
{

    [SerializeField]
    private Image[] m_awardImage;
    [SerializeField]
    private Text m_awardNum;
    [SerializeField]
    private Image m_Gold;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onUpdateNode(AwardData data){
        // 0-金币 1-红包 2-钻石
        m_awardImage[0].gameObject.SetActive(data.type == AwardDataType.money);
        m_awardImage[1].gameObject.SetActive(data.type == AwardDataType.redbag);
        m_awardImage[2].gameObject.SetActive(data.type == AwardDataType.ingots);
        m_awardNum.text = data.num.ToString();
        //4-24 用金币图标与红包图标进行交换
        m_Gold.gameObject.SetActive(false);
        if (m_awardImage[1].gameObject.activeSelf && GlobalConfig.isMarketAPK){
            m_awardImage[1].gameObject.SetActive(false);
            m_Gold.gameObject.SetActive(true);
        }
    }
}
