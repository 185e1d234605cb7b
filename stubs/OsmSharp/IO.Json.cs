// Stand-in for OsmSharp's Android map UI (no rendering): OsmSharp.IO.Json.JsonConvert, the JSON converter the
// library carries, handing on to System.Text.Json (public fields included, names matched in any case).
using System;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace OsmSharp.IO.Json
{
    public static class JsonConvert
    {
        // Types with one public constructor that takes parameters are built through it, each parameter
        // filled from the member of the same name.
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static string SerializeObject(object value)
        {
            if (value == null)
            {
                return "null";
            }
            return JsonSerializer.Serialize(value, value.GetType(), Options);
        }

        public static T DeserializeObject<T>(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            return JsonSerializer.Deserialize<T>(value, Options);
        }
    }
}
