/*
 * Swaps between a default node and a selected node whenever the sibling Toggle changes; either
 * node may be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToggleButton : MonoBehaviour
{
    [SerializeField] [Tooltip("默认时节点")] private GameObject m_DefaultObj;

    [SerializeField] [Tooltip("选中时节点")] private GameObject m_SelectObj;
    // Use this for initialization
    private void Awake()
    {
        // Only a change fires the swap, so both nodes keep their scene state until the first
        // toggle.
        transform.GetComponent<Toggle>().onValueChanged.AddListener(OnToggleClick);
    }

    private void OnToggleClick(bool isOn)
    {
        if (m_DefaultObj)
        {
            m_DefaultObj.SetActive(!isOn);
        }
        if (m_SelectObj)
        {
            m_SelectObj.SetActive(isOn);
        }
    }

}
