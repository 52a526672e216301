/*
 * Downloads three tiered-strategy JSON configs (reward, interstitial, feed) once at startup and
 * keeps their text in public fields for EcpmGroupBase.getData to parse. The requests run one after
 * another in a single coroutine, and a failed request only logs and leaves its field unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EcpmDataMgr : MonoBehaviour
{

    [HideInInspector]
    public string rewardJson;
    [HideInInspector]
    public string instlJson;
    [HideInInspector]
    public string flowJson;

    public static EcpmDataMgr instance;

    void Awake()
    {
        instance = this;
        // Started by name, so renaming the enumerator method breaks this call without a compile
        // error.
        StartCoroutine("enumerator");
    }

    IEnumerator enumerator()
    {
        WWW www = new WWW("http://config.example/apk/reward.json");
        yield return www;
        if (Constant.IsNullStr(www.error))
        {
            rewardJson = www.text;
        }
        else {
            Debug.Log("激励视屏分级策略没有配置");
        }
        www.Dispose();


        www = new WWW("http://config.example/apk/instl.json");
        yield return www;
        if (Constant.IsNullStr(www.error))
        {
            instlJson = www.text;
        }
        else {
            Debug.Log("插屏分级策略没有配置");
        }
        www.Dispose();

        www = new WWW("http://config.example/apk/flow.json");
        yield return www;
        if (Constant.IsNullStr(www.error))
        {
            flowJson = www.text;
        }
        else {
            Debug.Log("信息流分级策略没有配置");
        }
        www.Dispose();





    }


}
