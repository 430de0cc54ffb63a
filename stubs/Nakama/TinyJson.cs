// Stands in for the Nakama 0.10 client's Nakama.TinyJson (FromJson/ToJson), handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Nakama.TinyJson
{
    public static class JsonParser { public static T FromJson<T>(this string json) => JsonConvert.DeserializeObject<T>(json); }
    public static class JsonWriter { public static string ToJson(this object item) => JsonConvert.SerializeObject(item); }
}
