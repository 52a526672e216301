/// <summary>
/// Reward source kinds; none is zero, so it is the default.
/// </summary>
public enum ItemType
{
    none,
    video,
    turn,
    tree,
}
