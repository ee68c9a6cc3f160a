using System.Text.Json;
using System.Text.Json.Nodes;

namespace LorreVia.BDJson
{
    /// <summary>
    /// Thin wrapper over System.Text.Json nodes that lets lookups and string conversions run
    /// without null checks at each step.
    /// </summary>
    public static class JSON
    {
        /// <summary>
        /// Parse JSON text, null when the text is not JSON
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static JSONNode Parse(string text)
        {
            try
            {
                // Only malformed text gives null. The text "null" parses to a null JsonNode, which
                // comes back wrapped rather than as null.
                return new JSONNode(JsonNode.Parse(text));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class JSONNode
    {
        private JsonNode mNode;

        public JSONNode(JsonNode node)
        {
            mNode = node;
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonObject obj = mNode as JsonObject;
                // A non-object or a missing key yields a wrapper over null, so chained lookups
                // like json["a"]["b"] never throw here and convert to a null string.
                return new JSONNode(obj == null ? null : obj[key]);
            }
        }

        public void Add(string key, JSONNode value)
        {
            // DeepClone is needed because a JsonNode can have only one parent, so attaching the
            // other wrapper's node directly would fail if it already sits in a tree.
            mNode.AsObject()[key] = value == null || value.mNode == null ? null : value.mNode.DeepClone();
        }

        public static implicit operator string(JSONNode node)
        {
            if (node == null || node.mNode == null)
            {
                return null;
            }
            // JSON strings come back unquoted. Other values come back as JSON text, so 5 gives "5"
            // and {"a":1} gives "{\"a\":1}".
            return node.mNode.GetValueKind() == JsonValueKind.String ? node.mNode.GetValue<string>() : node.mNode.ToJsonString();
        }

        public static implicit operator JSONNode(string value)
        {
            return new JSONNode(value == null ? null : JsonValue.Create(value));
        }

        public override string ToString()
        {
            return mNode == null ? "null" : mNode.ToJsonString();
        }
    }
}
