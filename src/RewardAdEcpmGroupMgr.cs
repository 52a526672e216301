/*
 * Lazily created singleton whose getAdType override reports the reward ad type name to the
 * EcpmGroupBase logic.
 */
using UnityEngine;

public class RewardAdEcpmGroupMgr : EcpmGroupBase
{
    static RewardAdEcpmGroupMgr instance;
    public static RewardAdEcpmGroupMgr getInstance()
    {
        if (instance == null)
        {
            instance = new RewardAdEcpmGroupMgr();
        }
        return instance;
    }
    protected override string getAdType()
    {
        return AdType.reward.ToString();
    }
}
