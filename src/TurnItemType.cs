/// <summary>
/// Three size tiers, small zero through big two, by declaration order.
/// </summary>
public enum TurnItemType
{
    small,
    mid,
    big,
}
