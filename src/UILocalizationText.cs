/*
 * Fills a Text from a translation key and re-fills it whenever the i18n service raises onLocalize.
 * The subscription starts in Awake and ends in OnDestroy. Start waits for App.checkInit before the
 * first fill. Arguments passed to setTextValue are kept in m_aryValues, so later language changes
 * reformat with the same values.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// 多语言挂件
/// </summary>
public class UILocalizationText : MonoBehaviour
{
	[SerializeField]
    private Text m_LocalText;
    
    [SerializeField]
	private string m_KeyString = "";

	/// <summary>
	/// 获取Text组件中的字符串
	/// </summary>
	public string text { get { return m_LocalText.text; } }


	protected object[] m_aryValues;

	void Awake()
    {
        m_LocalText = gameObject.GetComponent<Text>();
		AppFrameWork.App.i18n.onLocalize += onLocalize;
	}

    void Start()
    {
		AppFrameWork.App.checkInit(()=>{
			onLocalize();
		});
	}

	void OnDestroy()
	{
		AppFrameWork.App.i18n.onLocalize -= onLocalize;
	}

	public void onLocalize()
	{
		// Once setTextValue has run, even with no arguments, m_aryValues is non-null and this path
		// re-applies the formatting.
		if (null == m_aryValues) {
			// 没有带上参数
			m_LocalText.text = AppFrameWork.App.i18n.t (m_KeyString);
		}
		else {
			setTextValue (m_aryValues);
		}
	}

	public void setTextValue( params object[] values )
	{
		m_aryValues = values;

		string strTranslate = AppFrameWork.App.i18n.t (m_KeyString);
		// A translation of "NONE" is shown as empty text.
		if(strTranslate == "NONE") {
			strTranslate = "";
		}

		// string.Format runs only when values exist, so translations containing braces are safe
		// with no arguments.
		if (values.Length>0) {
			strTranslate = string.Format(strTranslate, values);
		} 

		if (null != m_LocalText) {
			m_LocalText.text = strTranslate;
		}	
	}

	public void setText( string key, params object[] values)
	{
		m_KeyString = key;
		setTextValue (values);
	}

	public void setColor( Color color)
	{
        m_LocalText.color = color;
	}

	public void setColor( string color)
	{
		Color _color = new Color();
		ColorUtility.TryParseHtmlString (color, out _color);
		setColor (_color);
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
