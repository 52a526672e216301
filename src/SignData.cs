/*
 * Sign-in record with a time and a running count. parseData reads it from JSON and toJson writes
 * it back, both under the same two keys.
 */
using SimpleJSON;
public class SignData
{
    public int SignTime;
    public int SignCount;
    public void parseData(JSONNode data)
    {
        SignTime = data["SignTime"].AsInt;
        SignCount = data["SignCount"].AsInt;
    }
    public JSONClass toJson()
    {
        JSONClass plist = new JSONClass();
        plist["SignTime"] = new JSONData(SignTime);
        plist["SignCount"] = new JSONData(SignCount);
        return plist;
    }
}
