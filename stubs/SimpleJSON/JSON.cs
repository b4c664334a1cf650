// Stand-in for the SimpleJSON library, which no package registry serves. System.Text.Json does the
// parsing; JSONNode gives the game's scripts the reads they make.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return new JSONNode(doc.RootElement.Clone());
            }
        }
    }

    // A missing key or index gives an empty node: 0, false, a null string and Count 0.
    public class JSONNode
    {
        readonly JsonElement element;

        internal JSONNode(JsonElement element) { this.element = element; }

        public JSONNode this[string key] => element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement v) ? new JSONNode(v) : new JSONNode(default);

        public JSONNode this[int index] => element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength() ? new JSONNode(element[index]) : new JSONNode(default);

        public int Count => element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;

        // A string's text, or a number's or a boolean's as written.
        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return element.GetRawText();
                    default: return null;
                }
            }
        }

        public float AsFloat => float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
        public int AsInt => (int)AsFloat;
        public bool AsBool => element.ValueKind == JsonValueKind.True || (element.ValueKind == JsonValueKind.String && bool.TryParse(Value, out bool b) && b);

        public static implicit operator string(JSONNode node) => node?.Value;

        // JSON text: a string keeps its quotes.
        public override string ToString() => element.ValueKind == JsonValueKind.Undefined ? "" : element.GetRawText();
    }
}
