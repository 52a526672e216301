/// <summary>
/// Reward source kinds; None is zero, so it is the default.
/// </summary>
public enum ItemType
{
    None,
    video,
    turn,
    tree,
}
