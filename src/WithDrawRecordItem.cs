/*
 * List row that shows one withdrawal record: request time, arrival time and amount.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using AppFrameWork;

public class WithDrawRecordItem : BaseItem {

    [SerializeField]
    private Text m_time1;
    [SerializeField]
    private Text m_time2;
    [SerializeField]
    private Text m_num;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public override void onUpdateInfo(object data = null, int index = 0)
    {
        base.onUpdateInfo(data, index);
        // as yields null for any other type, so the next line throws when data is missing or of
        // the wrong type.
        WithDrawItemData record = data as WithDrawItemData;
        m_time1.text = record.WithDrawTime;
        m_time2.text = record.ArriveTime;
        // The amount is shown with the 元 currency suffix.
        m_num.text = record.WithDrawNum+"元";
    }
}
