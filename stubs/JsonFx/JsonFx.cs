// Stands in for JsonFx (the Pathfinding.Serialization.JsonFx build and JsonFx.Json): hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value) => JsonConvert.DeserializeObject<T>(value);
	}
	public static class JsonWriter
	{
		public static string Serialize(object value) => JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
	}
}

// src only imports JsonFx.Json (MpMatchSettingsScreen), so it holds one empty type.
namespace JsonFx.Json { public static class JsonReader { } }
