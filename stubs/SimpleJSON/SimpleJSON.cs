// Stands in for SimpleJSON (the JSON reader Data_load uses): only the members src calls, parsing handed to System.Text.Json.Nodes.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            return new JSONNode(JsonNode.Parse(aJSON, null, options));
        }
    }

    /// <summary>
    /// One value of a parsed document. A missing key, index or section is a node holding nothing:
    /// it casts to null, 0, 0f and false, has Count 0, and indexing it again gives another such node.
    /// </summary>
    public class JSONNode
    {
        readonly JsonNode node;

        public JSONNode(JsonNode node)
        {
            this.node = node;
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonNode value = null;
                if (node is JsonObject obj)
                {
                    obj.TryGetPropertyValue(aKey, out value);
                }
                return new JSONNode(value);
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (node is JsonArray array && aIndex >= 0 && aIndex < array.Count)
                {
                    return new JSONNode(array[aIndex]);
                }
                return new JSONNode(null);
            }
        }

        /// <summary>Elements of an array or keys of an object; 0 for anything else.</summary>
        public int Count
        {
            get
            {
                if (node is JsonArray array)
                {
                    return array.Count;
                }
                return node is JsonObject obj ? obj.Count : 0;
            }
        }

        /// <summary>The text of a string, number or bool value; null for a missing node, a JSON null, an object or an array.</summary>
        string Text
        {
            get
            {
                if (node is JsonValue value)
                {
                    return value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
                }
                return null;
            }
        }

        double AsDouble
        {
            get
            {
                double result;
                return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Text;
        }

        public static implicit operator int(JSONNode d)
        {
            return d == null ? 0 : (int)d.AsDouble;
        }

        public static implicit operator float(JSONNode d)
        {
            return d == null ? 0f : (float)d.AsDouble;
        }
    }
}
