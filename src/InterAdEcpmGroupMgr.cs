/*
 * Lazily created single EcpmGroupBase for the instl type, so it reads instlJson and the instl
 * counter keys.
 */
using UnityEngine;

public class InterAdEcpmGroupMgr : EcpmGroupBase
{
    private static InterAdEcpmGroupMgr instance;

    public static InterAdEcpmGroupMgr getInstance()
    {
        if (instance == null)
        {
            instance = new InterAdEcpmGroupMgr();
        }
        return instance;
    }

    protected override string getAdType()
    {
        return AdType.instl.ToString();
    }

}
