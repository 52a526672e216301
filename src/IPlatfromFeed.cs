/// <summary>
/// Lets a caller ask an implementer for its ad network and the AdvPlaIsRead flag.
/// </summary>
public interface IPlatfromFeed
{
    AdvPlatfrom GetAdvPlatfrom();

    bool AdvPlaIsRead();
}
