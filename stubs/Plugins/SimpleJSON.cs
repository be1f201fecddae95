// Stand-in for the SimpleJSON utility: JSON.Parse and the node indexer, handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>
        /// Parses the text into a node. Text that is empty or not JSON gives an empty node, whose
        /// Value is "" and whose every key is missing.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new JSONNode(null);
            }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(text))
                {
                    return new JSONNode(document.RootElement.Clone());
                }
            }
            catch (JsonException)
            {
                return new JSONNode(null);
            }
        }
    }

    public class JSONNode
    {
        // Null for a missing key (or text that did not parse).
        readonly JsonElement? element;

        internal JSONNode(JsonElement? element)
        {
            this.element = element;
        }

        /// <summary>
        /// The member of an object node. A missing key, or a node that is not an object, gives a
        /// node whose Value is "".
        /// </summary>
        public JSONNode this[string key]
        {
            get
            {
                JsonElement member;
                if (element.HasValue && element.Value.ValueKind == JsonValueKind.Object
                    && key != null && element.Value.TryGetProperty(key, out member))
                {
                    return new JSONNode(member);
                }
                return new JSONNode(null);
            }
        }

        /// <summary>
        /// A string's text, a number's or true/false's JSON text, and "" for anything else
        /// (missing, null, object, array).
        /// </summary>
        public string Value
        {
            get
            {
                if (!element.HasValue)
                {
                    return "";
                }
                switch (element.Value.ValueKind)
                {
                    case JsonValueKind.String:
                        return element.Value.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        return element.Value.GetRawText();
                    default:
                        return "";
                }
            }
        }

        public override string ToString()
        {
            return element.HasValue ? element.Value.GetRawText() : "";
        }
    }
}
