// Stand-in for SimpleJSON: JSON.Parse and JSONNode, reading through System.Text.Json.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(doc.RootElement.Clone(), true);
            }
        }
    }

    /// <summary>
    /// One value of a parsed document. A missing key or index gives an empty node (Count 0, AsInt 0,
    /// string ""), never null.
    /// </summary>
    public class JSONNode
    {
        static readonly JSONNode Empty = new JSONNode(default(JsonElement), false);

        readonly JsonElement m_element;
        readonly bool m_exists;

        internal JSONNode(JsonElement element, bool exists)
        {
            m_element = element;
            m_exists = exists;
        }

        JsonValueKind Kind
        {
            get { return m_exists ? m_element.ValueKind : JsonValueKind.Undefined; }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement value;
                if (Kind == JsonValueKind.Object && m_element.TryGetProperty(aKey, out value)) return new JSONNode(value, true);
                // A missing key gives this shared empty node rather than null, and this JSONNode
                // defines no == operator, so node["x"] == null is false here. In SimpleJSON a
                // missing key gives a lazily created node that compares equal to null.
                return Empty;
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= Count) return Empty;
                if (Kind == JsonValueKind.Array) return new JSONNode(m_element[aIndex], true);
                return new JSONNode(m_element.EnumerateObject().ElementAt(aIndex).Value, true);
            }
        }

        public int Count
        {
            get
            {
                if (Kind == JsonValueKind.Array) return m_element.GetArrayLength();
                if (Kind == JsonValueKind.Object) return m_element.EnumerateObject().Count();
                return 0;
            }
        }

        /// <summary>The text of a string, number or bool; "" for anything else.</summary>
        public string Value
        {
            get
            {
                switch (Kind)
                {
                    case JsonValueKind.String: return m_element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return m_element.GetRawText();
                    default: return "";
                }
            }
        }

        public double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
        }

        public int AsInt
        {
            get
            {
                int i;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : (int)AsDouble;
            }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        /// <summary>true/false as written; a number (or numeric string) is true when not 0; any other non-empty string is true.</summary>
        public bool AsBool
        {
            get
            {
                bool b;
                if (bool.TryParse(Value, out b)) return b;
                double d;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d != 0.0;
                return !string.IsNullOrEmpty(Value);
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        /// <summary>The node as JSON text ("" for a missing node).</summary>
        public override string ToString()
        {
            return m_exists ? m_element.GetRawText() : "";
        }
    }
}
