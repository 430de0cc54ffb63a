// Part of the Unity engine stand-in: JsonUtility, handing on to Newtonsoft.Json with public and [SerializeField] fields only, as Unity does:
// a field holding an engine object (UnityEngine.Object) is written as its {"instanceID"} and left as it was when read; lists and arrays are replaced when read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
namespace UnityEngine
{
	public static class JsonUtility
	{
		class Fields : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type type)
			{
				var r = new List<MemberInfo>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					r.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))));
				return r;
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				Type item = p.PropertyType.IsArray ? p.PropertyType.GetElementType() : p.PropertyType.IsGenericType ? p.PropertyType.GetGenericArguments()[0] : null;
				if (typeof(Object).IsAssignableFrom(p.PropertyType))
					p.Converter = Reference.Instance;
				else if (item != null && typeof(Object).IsAssignableFrom(item))
					p.ItemConverter = Reference.Instance;
				if (p.PropertyType != typeof(string) && typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType))
					p.ObjectCreationHandling = ObjectCreationHandling.Replace;
				return p;
			}
		}
		class Reference : JsonConverter
		{
			public static readonly Reference Instance = new Reference();
			public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
			public override void WriteJson(JsonWriter w, object value, JsonSerializer s)
			{
				w.WriteStartObject();
				w.WritePropertyName("instanceID");
				w.WriteValue((Object)value ? ((Object)value).GetInstanceID() : 0);
				w.WriteEndObject();
			}
			public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
			{
				r.Skip();
				return existing;
			}
		}
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Fields(), ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings);
		public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
	}
}
