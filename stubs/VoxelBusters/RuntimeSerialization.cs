// Stands in for VoxelBusters Runtime Serialization: RSManager (global namespace, as its callers use it) saves a GameObject's serializable components (and those given a UID) as JSON through Newtonsoft.Json, kept in PlayerPrefs under the key, honouring the RuntimeSerializable attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;
using Object = UnityEngine.Object;

namespace VoxelBusters.RuntimeSerialization
{
	public enum eSaveTarget { PERSISTENT_DATA_PATH }
	public enum SerializationMechanism { SerializeAllMembers, IgnoreNonSerializableMembers }

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class RuntimeSerializableAttribute : Attribute
	{
		public readonly Type baseType;
		public readonly bool allPublic = true, allNonPublic;
		public SerializationMechanism MemberSerializationMechanism { get; set; }
		public RuntimeSerializableAttribute() { }
		public RuntimeSerializableAttribute(Type baseType, bool serializeAllPublicVariables, bool serializeAllNonPublicVariables)
		{
			this.baseType = baseType; allPublic = serializeAllPublicVariables; allNonPublic = serializeAllNonPublicVariables;
		}
	}
	[AttributeUsage(AttributeTargets.Field)] public class RuntimeSerializeFieldAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class NonRuntimeSerializedFieldAttribute : Attribute { }

	public class UIDSystem : MonoBehaviour
	{
		internal static readonly Dictionary<string, Object> objects = new Dictionary<string, Object>();
		internal static readonly Dictionary<Object, string> ids = new Dictionary<Object, string>(ReferenceEqualityComparer.Instance);
		static void Register(Object target, string id) { objects[id] = target; ids[target] = id; }
		public void SetGameObjectUID(string uid) => Register(gameObject, "g" + uid);
		public void Set(Component component, string uid) => Register(component, "c" + uid);
	}
}

public static class RSManager
{
	class Saved { public string root; public Dictionary<string, Dictionary<string, object>> parts = new Dictionary<string, Dictionary<string, object>>(); }

	public static bool ContainsKey(string key) => PlayerPrefs.HasKey(key);
	public static void Remove(string key) => PlayerPrefs.DeleteKey(key);

	public static void Serialize(GameObject root, string key, eSaveTarget target)
	{
		var refs = new References { root = root };
		var saved = new Saved { root = root.name };
		void Walk(Transform t)
		{
			foreach (var c in t.gameObject.GetComponents<Component>()) Save(saved, refs, c);
			foreach (Transform child in t) Walk(child);
		}
		Walk(root.transform);
		foreach (var c in UIDSystem.objects.Values.OfType<Component>().ToList()) Save(saved, refs, c);
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(saved, Settings(refs)));
	}

	public static T Deserialize<T>(string key, T target) where T : class
	{
		if (!PlayerPrefs.HasKey(key)) return null;
		var json = PlayerPrefs.GetString(key);
		var refs = new References { root = target as GameObject ?? GameObject.Find(JsonConvert.DeserializeObject<Saved>(json, new JsonSerializerSettings { MaxDepth = null }).root) };
		foreach (var part in JsonConvert.DeserializeObject<Saved>(json, Settings(refs)).parts)
		{
			if (!(refs.Find(part.Key) is Component c) || c == null) continue;
			foreach (var f in Fields(c.GetType()))
			{
				if (!part.Value.TryGetValue(f.Name, out var v)) continue;
				if (typeof(Object).IsAssignableFrom(f.FieldType) && (v = v is string id ? refs.Find(id) : null) == null) continue;
				f.SetValue(c, v == null || f.FieldType.IsInstanceOfType(v) ? v : f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, v) : Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
			}
		}
		return refs.root as T;
	}

	static void Save(Saved saved, References refs, Component c)
	{
		var id = refs.Id(c);
		if (c != null && id != null && !saved.parts.ContainsKey(id) && c.GetType().IsDefined(typeof(RuntimeSerializableAttribute), true))
			saved.parts[id] = Fields(c.GetType()).ToDictionary(f => f.Name, f => f.GetValue(c));
	}

	static JsonSerializerSettings Settings(References refs) => new JsonSerializerSettings
	{
		ContractResolver = new FieldResolver(), Converters = { refs },
		TypeNameHandling = TypeNameHandling.Auto, PreserveReferencesHandling = PreserveReferencesHandling.Objects, MaxDepth = null,	// a Test's overs, each linked to the last
	};

	static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
		|| t.IsDefined(typeof(RuntimeSerializableAttribute), true) || (t.IsArray ? Serializable(t.GetElementType()) : t.IsGenericType && t.GetGenericArguments().All(Serializable));

	internal static IEnumerable<FieldInfo> Fields(Type type)
	{
		var a = type.GetCustomAttribute<RuntimeSerializableAttribute>(true);
		if (a == null) return type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly);
		var list = new List<FieldInfo>();
		for (var t = type; t != null && t != typeof(object) && t.Assembly != typeof(RSManager).Assembly; t = t == a.baseType ? null : t.BaseType)
			list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f =>
				!f.IsInitOnly && !f.IsDefined(typeof(NonRuntimeSerializedFieldAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
				&& (f.IsDefined(typeof(RuntimeSerializeFieldAttribute)) || (f.IsPublic ? a.allPublic : a.allNonPublic))
				&& (a.MemberSerializationMechanism != SerializationMechanism.IgnoreNonSerializableMembers || Serializable(f.FieldType))));
		return list;
	}

	class FieldResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type t) => Fields(t).Cast<MemberInfo>().ToList();
		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
		{
			var p = base.CreateProperty(member, ms);
			p.Readable = p.Writable = true;
			p.Ignored = false;
			return p;
		}
		protected override JsonObjectContract CreateObjectContract(Type t)
		{
			var c = base.CreateObjectContract(t);
			if (c.DefaultCreator == null && !t.IsAbstract) c.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			return c;
		}
	}

	// Engine objects are written as references: "g"/"c" + UID, or "p" + path from the root + "#" + component type.
	class References : JsonConverter
	{
		public GameObject root;
		public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(Id((Object)value));
		public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer) => reader.Value is string id && Find(id) is Object o && t.IsInstanceOfType(o) ? o : null;
		public string Id(Object o)
		{
			if (o == null) return null;
			if (UIDSystem.ids.TryGetValue(o, out var id)) return id;
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (go == null) return null;
			var path = "";
			for (var t = go.transform; t != root.transform; t = t.parent)
			{
				if (t == null) return null;
				path = path == "" ? t.name : t.name + "/" + path;
			}
			return "p" + path + (o is Component ? "#" + o.GetType().FullName : "");
		}
		public Object Find(string id)
		{
			if (UIDSystem.objects.TryGetValue(id, out var o)) return o;
			if (id[0] != 'p' || root == null) return null;
			var parts = id.Substring(1).Split('#');
			var go = parts[0] == "" ? root : root.transform.Find(parts[0])?.gameObject;
			if (go == null || parts.Length == 1) return go;
			return go.GetComponents<Component>().FirstOrDefault(c => c.GetType().FullName == parts[1]);
		}
	}
}
