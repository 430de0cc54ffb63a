// Part of the Unity engine stand-in: Object, the base of every engine object, and ScriptableObject.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	public class Object
	{
		string objName;
		public virtual string name { get => objName; set => objName = value; }
		internal bool engineDestroyed;
		public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.engineDestroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && engineDestroyed;
		public override int GetHashCode() => GetInstanceID();
		public override string ToString() => name + " (" + GetType().FullName + ")";
		internal Object Shallow() => (Object)MemberwiseClone();

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.Kill(obj);
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.Kill(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.dontDestroy = true;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> activeObjects = Engine.objects.Where(g => g.activeInHierarchy).ToArray();
			return type == typeof(GameObject) ? activeObjects.ToArray() : activeObjects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
		{
			var c = (T)Engine.Clone(original, out Transform o, out Transform t);
			if (t != null)
			{
				t.SetParent(parent, false);
				if (instantiateInWorldSpace) { t.position = o.position; t.rotation = o.rotation; }
				Engine.Release(t.gameObject);
			}
			return c;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			var c = (T)Engine.Clone(original, out _, out Transform t);
			if (t != null)
			{
				t.SetParent(parent, false);
				t.position = position; t.rotation = rotation;
				Engine.Release(t.gameObject);
			}
			return c;
		}
	}
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { var o = (T)Activator.CreateInstance(typeof(T), true); o.name = ""; return o; }
	}
}
