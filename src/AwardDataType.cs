/// <summary>
/// Reward currency kinds; implicit values run from money, zero, to ingots, two.
/// </summary>
public enum AwardDataType
{
    money,
    redbag,
    ingots
}
