// Replacement for the SimpleJSON plug-in (own code, written from what the game scripts call): a
// small JSON tree. JSON.Parse reads JSON text through System.Text.Json; JSONClass is an object that
// keeps its keys in insertion order (the int indexer reads the i-th value), JSONArray a list,
// JSONData a number or bool, JSONString a string. ToString() of an object or array is JSON text
// that JSON.Parse reads back; of a leaf it is the bare value. A missing key reads as a node that
// == null and reads as 0 / false / "". Numbers are written and read in the invariant culture;
// AsInt truncates a fraction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public abstract class JSONNode : IEnumerable<JSONNode>
    {
        public virtual JSONNode this[string key]
        {
            get { return new JSONMissing(); }
            // Setting a key on a leaf, a JSON null or a missing node throws in this stub. In the
            // SimpleJSON library the base setter does nothing, and a missing node from an object's
            // lookup adds that key to the object when it is assigned.
            set { throw new InvalidOperationException("SimpleJSON: cannot set key \"" + key + "\" on " + GetType().Name); }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONMissing(); }
            set { throw new InvalidOperationException("SimpleJSON: cannot set index " + index + " on " + GetType().Name); }
        }

        public virtual int Count { get { return 0; } }

        public virtual void Add(string key, JSONNode item)
        {
            // Adding to a leaf, a JSON null or a missing node throws here, where the library's
            // base Add does nothing.
            throw new InvalidOperationException("SimpleJSON: cannot add to " + GetType().Name);
        }

        public virtual void Add(JSONNode item)
        {
            Add("", item);
        }

        // The text of a leaf: a number as written, "true"/"false", or the string itself.
        internal virtual string Value { get { return ""; } }

        // True for a missing key and for a JSON null: such nodes compare equal to null.
        internal virtual bool IsNullLike { get { return false; } }

        public int AsInt
        {
            get
            {
                double d;
                if (TryNumber(out d))
                {
                    if (double.IsNaN(d)) return 0;
                    // The library reads the text with int.TryParse, so "2.7" and "true" give 0
                    // there. Here a fraction is truncated toward zero: "2.7" gives 2, "-2.7" gives
                    // -2 and "true" gives 1. Values past the int range clamp to int.MinValue or
                    // int.MaxValue.
                    if (d >= int.MaxValue) return int.MaxValue;
                    if (d <= int.MinValue) return int.MinValue;
                    return (int)Math.Truncate(d);
                }
                return 0;
            }
        }

        public float AsFloat
        {
            get
            {
                double d;
                return TryNumber(out d) ? (float)d : 0f;
            }
        }

        public bool AsBool
        {
            get
            {
                string v = Value;
                bool b;
                if (bool.TryParse(v, out b))
                {
                    return b;
                }
                // Text that is not a bool counts as true here only when it is a nonzero number, so
                // "0" and "abc" give false. The library gives true for any non-empty text that is
                // not a bool.
                double d;
                return TryNumber(out d) && d != 0.0;
            }
        }

        public JSONClass AsObject { get { return this as JSONClass; } }

        public JSONArray AsArray { get { return this as JSONArray; } }

        private bool TryNumber(out double d)
        {
            string v = Value;
            if (v == "true") { d = 1; return true; }
            if (v == "false") { d = 0; return true; }
            return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        public virtual IEnumerator<JSONNode> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return Value;
        }

        // Writes this node as JSON text.
        internal abstract void WriteJson(StringBuilder sb);

        public static implicit operator string(JSONNode node)
        {
            return ReferenceEquals(node, null) ? null : node.Value;
        }

        public static bool operator ==(JSONNode a, JSONNode b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsNullLike;
            bool bNull = ReferenceEquals(b, null) || b.IsNullLike;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, JSONNode b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return IsNullLike;
            }
            JSONNode other = obj as JSONNode;
            return !ReferenceEquals(other, null) && this == other;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20)
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }

    // An object: keys in insertion order.
    public class JSONClass : JSONNode
    {
        private readonly List<string> m_Keys = new List<string>();
        private readonly Dictionary<string, JSONNode> m_Values = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                if (key != null && m_Values.TryGetValue(key, out node))
                {
                    return node;
                }
                return new JSONMissing();
            }
            set
            {
                Add(key, value);
            }
        }

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_Keys.Count)
                {
                    return new JSONMissing();
                }
                return m_Values[m_Keys[index]];
            }
            set
            {
                if (index < 0 || index >= m_Keys.Count)
                {
                    // An index past the last key throws here, while the library's setter ignores
                    // it and changes nothing.
                    throw new ArgumentOutOfRangeException("index");
                }
                m_Values[m_Keys[index]] = value ?? new JSONNull();
            }
        }

        public override int Count { get { return m_Keys.Count; } }

        // Adds the key at the end, or replaces its value where it stands.
        public override void Add(string key, JSONNode item)
        {
            if (key == null)
            {
                key = "";
            }
            if (!m_Values.ContainsKey(key))
            {
                m_Keys.Add(key);
            }
            m_Values[key] = ReferenceEquals(item, null) ? new JSONNull() : item;
        }

        public override void Add(JSONNode item)
        {
            // No key given: a fresh one keeps earlier values.
            Add(Guid.NewGuid().ToString("N"), item);
        }

        public bool hasKey(string key)
        {
            return key != null && m_Values.ContainsKey(key);
        }

        public override IEnumerator<JSONNode> GetEnumerator()
        {
            foreach (string key in m_Keys.ToArray())
            {
                yield return m_Values[key];
            }
        }

        internal override void WriteJson(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                WriteString(sb, m_Keys[i]);
                sb.Append(':');
                m_Values[m_Keys[i]].WriteJson(sb);
            }
            sb.Append('}');
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            WriteJson(sb);
            return sb.ToString();
        }

        internal override string Value { get { return ToString(); } }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_List.Count)
                {
                    return new JSONMissing();
                }
                return m_List[index];
            }
            set
            {
                JSONNode item = ReferenceEquals(value, null) ? new JSONNull() : value;
                if (index < 0 || index >= m_List.Count)
                {
                    m_List.Add(item);
                }
                else
                {
                    m_List[index] = item;
                }
            }
        }

        public override JSONNode this[string key]
        {
            get { return new JSONMissing(); }
            set { Add(value); }
        }

        public override int Count { get { return m_List.Count; } }

        // An array has no keys: the item goes at the end.
        public override void Add(string key, JSONNode item)
        {
            m_List.Add(ReferenceEquals(item, null) ? new JSONNull() : item);
        }

        public override IEnumerator<JSONNode> GetEnumerator()
        {
            foreach (JSONNode node in m_List.ToArray())
            {
                yield return node;
            }
        }

        internal override void WriteJson(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                m_List[i].WriteJson(sb);
            }
            sb.Append(']');
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            WriteJson(sb);
            return sb.ToString();
        }

        internal override string Value { get { return ToString(); } }
    }

    // A number or a bool, kept as its JSON text.
    public class JSONData : JSONNode
    {
        private readonly string m_Text;

        public JSONData(int value)
        {
            m_Text = value.ToString(CultureInfo.InvariantCulture);
        }

        public JSONData(float value)
        {
            m_Text = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public JSONData(bool value)
        {
            m_Text = value ? "true" : "false";
        }

        // Number text as read by the parser.
        internal JSONData(string jsonText, bool fromParser)
        {
            m_Text = jsonText;
        }

        internal override string Value { get { return m_Text; } }

        internal override void WriteJson(StringBuilder sb)
        {
            double d;
            if (m_Text == "true" || m_Text == "false"
                || (double.TryParse(m_Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && !double.IsNaN(d) && !double.IsInfinity(d)))
            {
                sb.Append(m_Text);
            }
            else
            {
                // NaN and infinities are no JSON numbers: they go out as strings, which AsFloat reads back.
                WriteString(sb, m_Text);
            }
        }
    }

    public class JSONString : JSONNode
    {
        private readonly string m_Value;

        public JSONString(string value)
        {
            m_Value = value ?? "";
        }

        internal override string Value { get { return m_Value; } }

        internal override void WriteJson(StringBuilder sb)
        {
            WriteString(sb, m_Value);
        }
    }

    // A JSON null value: equal to null, reads as 0 / false / "".
    internal sealed class JSONNull : JSONNode
    {
        internal override bool IsNullLike { get { return true; } }

        internal override void WriteJson(StringBuilder sb)
        {
            sb.Append("null");
        }
    }

    // What reading a key or index that is not there gives: equal to null, reads as 0 / false / "",
    // and reading further keys from it gives more missing nodes.
    internal sealed class JSONMissing : JSONNode
    {
        internal override bool IsNullLike { get { return true; } }

        internal override void WriteJson(StringBuilder sb)
        {
            sb.Append("null");
        }
    }

    public static class JSON
    {
        // Reads JSON text, handing the parsing on to System.Text.Json. Empty text gives null; text
        // that is not JSON throws.
        public static JSONNode Parse(string aJSON)
        {
            if (aJSON == null || aJSON.Trim().Length == 0)
            {
                return null;
            }
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
            {
                return FromElement(doc.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj.Add(p.Name, FromElement(p.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray arr = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        arr.Add(FromElement(item));
                    }
                    return arr;
                case JsonValueKind.String: return new JSONString(e.GetString());
                case JsonValueKind.Number: return new JSONData(e.GetRawText(), true);
                case JsonValueKind.True: return new JSONData(true);
                case JsonValueKind.False: return new JSONData(false);
                default: return new JSONNull();
            }
        }
    }
}
