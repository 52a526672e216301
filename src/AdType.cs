/// <summary>
/// Names the ad formats; members have implicit values zero through four.
/// </summary>
public enum AdType
{
    flow,
    reward,
    instl,
    fullvideo,
    splash
}
