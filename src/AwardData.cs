/// <summary>
/// One reward entry: what kind it is, and an amount that may be fractional.
/// </summary>
public class AwardData{
    public AwardDataType type;
    public float num;
}
