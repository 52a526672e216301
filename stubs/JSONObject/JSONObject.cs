// Replacement for the JSONObject plug-in (own code, written from what the game scripts call): a JSON
// value that is an object, array, string, number, bool or null. new JSONObject() is an empty object;
// new JSONObject(text) parses the text with System.Text.Json (empty or broken text gives a null
// value). Fields keep their insertion order. ToString() is JSON text, so a string field prints with
// its quotes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    private enum Kind { Null, Object, Array, String, Number, Bool }

    private Kind m_Kind;
    private readonly List<string> m_Keys = new List<string>();
    private readonly List<JSONObject> m_Items = new List<JSONObject>();
    private string m_NumberText;   // a number as it was read or written

    /// <summary>The text of a string value (null for other kinds).</summary>
    public string str;
    /// <summary>The value of a number (0 for other kinds).</summary>
    public float n;
    private bool m_Bool;

    public JSONObject()
    {
        m_Kind = Kind.Object;
    }

    public JSONObject(string json)
    {
        m_Kind = Kind.Null;
        if (string.IsNullOrWhiteSpace(json))
        {
            return;
        }
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                Fill(this, doc.RootElement);
            }
        }
        catch (JsonException e)
        {
            Console.Error.WriteLine("JSONObject: cannot parse JSON, using null: " + e.Message);
            m_Kind = Kind.Null;
            m_Keys.Clear();
            m_Items.Clear();
        }
    }

    private JSONObject(Kind kind)
    {
        m_Kind = kind;
    }

    private static void Fill(JSONObject target, JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                target.m_Kind = Kind.Object;
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    JSONObject child = new JSONObject(Kind.Null);
                    Fill(child, p.Value);
                    target.SetField(p.Name, child);
                }
                break;
            case JsonValueKind.Array:
                target.m_Kind = Kind.Array;
                foreach (JsonElement item in e.EnumerateArray())
                {
                    JSONObject child = new JSONObject(Kind.Null);
                    Fill(child, item);
                    target.m_Items.Add(child);
                }
                break;
            case JsonValueKind.String:
                target.m_Kind = Kind.String;
                target.str = e.GetString();
                break;
            case JsonValueKind.Number:
                target.m_Kind = Kind.Number;
                target.m_NumberText = e.GetRawText();
                target.n = (float)e.GetDouble();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                target.m_Kind = Kind.Bool;
                target.m_Bool = e.GetBoolean();
                break;
            default:
                target.m_Kind = Kind.Null;
                break;
        }
    }

    public void AddField(string name, string val)
    {
        JSONObject child;
        if (val == null)
        {
            child = new JSONObject(Kind.Null);
        }
        else
        {
            child = new JSONObject(Kind.String);
            child.str = val;
        }
        SetField(name, child);
    }

    public void AddField(string name, float val)
    {
        JSONObject child = new JSONObject(Kind.Number);
        child.n = val;
        child.m_NumberText = float.IsNaN(val) || float.IsInfinity(val) ? null : val.ToString("R", CultureInfo.InvariantCulture);
        SetField(name, child);
    }

    public void AddField(string name, bool val)
    {
        JSONObject child = new JSONObject(Kind.Bool);
        child.m_Bool = val;
        SetField(name, child);
    }

    public void AddField(string name, JSONObject obj)
    {
        SetField(name, obj ?? new JSONObject(Kind.Null));
    }

    // Adds the field at the end, or replaces its value where it stands. A null or array value
    // becomes an object first, as fields only live in objects.
    private void SetField(string name, JSONObject value)
    {
        if (m_Kind != Kind.Object)
        {
            m_Kind = Kind.Object;
            m_Items.Clear();
            m_Keys.Clear();
            str = null;
            n = 0;
        }
        int i = m_Keys.IndexOf(name);
        if (i >= 0)
        {
            m_Items[i] = value;
        }
        else
        {
            m_Keys.Add(name);
            m_Items.Add(value);
        }
    }

    public bool HasField(string name)
    {
        return m_Kind == Kind.Object && m_Keys.IndexOf(name) >= 0;
    }

    /// <summary>The value of a field, or null when there is no such field.</summary>
    public JSONObject this[string name]
    {
        get
        {
            if (m_Kind != Kind.Object)
            {
                return null;
            }
            int i = m_Keys.IndexOf(name);
            return i >= 0 ? m_Items[i] : null;
        }
    }

    /// <summary>True only for a JSON true (false for null or any other kind).</summary>
    public static explicit operator bool(JSONObject o)
    {
        return o != null && o.m_Kind == Kind.Bool && o.m_Bool;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    private void Write(StringBuilder sb)
    {
        switch (m_Kind)
        {
            case Kind.Object:
                sb.Append('{');
                for (int i = 0; i < m_Keys.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    SimpleJSON.JSONNode.WriteString(sb, m_Keys[i]);
                    sb.Append(':');
                    m_Items[i].Write(sb);
                }
                sb.Append('}');
                break;
            case Kind.Array:
                sb.Append('[');
                for (int i = 0; i < m_Items.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    m_Items[i].Write(sb);
                }
                sb.Append(']');
                break;
            case Kind.String:
                SimpleJSON.JSONNode.WriteString(sb, str);
                break;
            case Kind.Number:
                // NaN and infinities are no JSON numbers.
                sb.Append(m_NumberText ?? "null");
                break;
            case Kind.Bool:
                sb.Append(m_Bool ? "true" : "false");
                break;
            default:
                sb.Append("null");
                break;
        }
    }
}
