// Part of the Unity engine stand-in: GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, dontDestroy, asset;
		internal Component placeholderOf;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform t) { transform = t; components.Insert(0, t); }
			else components.Add(c);
			if (c is MonoBehaviour m) Engine.behaviours.Add(m);
		}
		public bool activeSelf => active;
		bool Active(bool assets) => active && !engineDestroyed && (assets || !asset) && (transform.parent == null || transform.parent.gameObject.Active(assets));
		public bool activeInHierarchy => Active(false);
		public void SetActive(bool value) { if (active != value && !engineDestroyed) { active = value; Engine.Refresh(this); } }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			if (type == typeof(RectTransform))
			{
				if (transform is RectTransform r) return r;
				var n = new RectTransform(); var o = transform; var p = o.parent; int i = o.GetSiblingIndex();
				n.Take(o); components.Remove(o); Attach(n);
				if (p != null) { o.Link(null); n.Link(p); n.SetSiblingIndex(i); }
				foreach (Transform k in o) k.Link(n);
				o.engineDestroyed = true;
				return n;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Fill(c);
			Engine.Refresh(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		IEnumerable<GameObject> Tree(bool all, bool first = true)
		{
			if (!all && !(first ? Active(true) : active)) yield break;
			yield return this;
			foreach (Transform k in transform) foreach (var g in k.gameObject.Tree(all, false)) yield return g;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent) if (t.gameObject.Active(true) && t.gameObject.GetComponent<T>() is T c) return c;
			return default;
		}

		public static GameObject Find(string name)
		{
			foreach (var g in Engine.objects) if (g.activeInHierarchy && (name.StartsWith("/") ? Path(g) == name.Substring(1) : Path(g) == name || Path(g).EndsWith("/" + name))) return g;
			return null;
		}
		static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}
}
