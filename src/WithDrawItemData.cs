/// <summary>
/// Plain data holders: a click-count reward entry, and one withdrawal record with its request time,
/// arrival time and amount.
/// </summary>
public class ClickDataItem{
    public string type;
    public int awrad;
    public int clickNum;
}
public class WithDrawItemData{
    public string WithDrawTime;
    public string ArriveTime;
    public float WithDrawNum;
}
