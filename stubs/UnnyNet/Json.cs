// Stand-in for UnnyNet's MiniJSON (a small JSON reader): Deserialize gives dictionaries (string keys), lists,
// strings, longs, doubles, bools and nulls, as the callers read them.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnnyNetMiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try { using (var doc = JsonDocument.Parse(json)) return Read(doc.RootElement); }
            catch (JsonException) { return null; }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
