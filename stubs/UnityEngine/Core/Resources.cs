// Part of the Unity engine stand-in: Resources (what the host registered, and TextAsset files read from the Resources folder beside the running assembly; other assets come back as blank placeholders) and TextAsset.
using System;
using System.IO;
using System.Linq;
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public TextAsset() : this("") { }
		public TextAsset(string text) { bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] data, string name) { bytes = data; this.name = name; }
		public override string ToString() => text;
	}
	public static class Resources
	{
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
		static string FileOf(string path)
		{
			var d = Path.GetDirectoryName(Path.Combine(Root, path));
			return Directory.Exists(d) ? Directory.GetFiles(d, Path.GetFileName(path) + ".*").Concat(Directory.GetFiles(d, Path.GetFileName(path))).FirstOrDefault() : null;
		}
		public static Object Load(string path) => Load(path, typeof(TextAsset));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Engine.resources.TryGetValue(path, out var r) && systemTypeInstance.IsInstanceOfType(r)) return r;
			if (systemTypeInstance != typeof(TextAsset)) return Engine.Blank(systemTypeInstance, path);
			var f = FileOf(path);
			return f == null ? null : new TextAsset(File.ReadAllBytes(f), Path.GetFileName(path));
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			// what the host registered under that folder, then what ships in it
			var d = Path.Combine(Root, path);
			var registered = Engine.resources.Where(r => r.Key.StartsWith(path.TrimEnd('/') + "/") && r.Value is T).Select(r => (T)r.Value);
			var shipped = Directory.Exists(d) ? Directory.GetFiles(d).Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))) : new T[0];
			return registered.Concat(shipped).Where(o => o != null).Distinct().ToArray();
		}
	}
}
