/*
 * Withdrawal flags and a time for red-bag payouts, converted to and from JSON.
 */
using SimpleJSON;

public class RedBagWithDrawData
{
    public bool Draw1;
    public bool Draw2;
    public bool Draw3;
    public bool Draw4;
    public int Draw1Time;

    /// <summary>
    /// Only Draw1, Draw2 and Draw1Time are read and written, so Draw3 and Draw4 keep whatever value
    /// they hold in memory.
    /// </summary>
    public void parseData(JSONNode data)
    {
        Draw1 = data["Draw1"].AsBool;
        Draw2 = data["Draw2"].AsBool;
        Draw1Time = data["Draw1Time"].AsInt;
    }
    public JSONClass toJson()
    {
        JSONClass plist = new JSONClass();
        plist["Draw1"] = new JSONData(Draw1);
        plist["Draw2"] = new JSONData(Draw2);
        plist["Draw1Time"] = new JSONData(Draw1Time);
        return plist;
    }
}
