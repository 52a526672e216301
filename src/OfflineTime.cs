/// <summary>
/// A plain holder of hour, minute and count values, with no behaviour.
/// </summary>
public class OfflineTime{
    public int hour;
    public int min;
    public int count;
}
