// Part of the Unity engine stand-in: Engine, the frame loop that the host and tests drive (lifecycle, coroutines, scenes, clones, placeholders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime { get; set; } = 1f / 30f;
		public static string LoadedScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
		static readonly List<Action> posted = new List<Action>();
		static string pending;
		static bool quitSent;
		static readonly Assembly stubs = typeof(Object).Assembly;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void RegisterScene(string name, Action build) { scenes.RemoveAll(s => s.name == name); scenes.Add((name, build)); }
		public static int LoadedSceneIndex => scenes.FindIndex(s => s.name == LoadedScene);
		public static GameObject Prefab(string name) => new GameObject(name) { asset = true };
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		public static void RegisterResource(string path, Object asset) => resources[path] = asset;
		public static void Post(Action action) { lock (posted) posted.Add(action); }
		public static void Broadcast(string method, params object[] args) { foreach (var b in behaviours.ToArray()) if (b.engineLive) Call(b, method, args); }
		public static int Run(int maxFrames, Func<bool> until = null)
		{
			int n = 0;
			while (n < maxFrames && !QuitRequested && !(until?.Invoke() ?? false)) { Step(); n++; }
			return n;
		}
		public static void Step()
		{
			Load();
			Time.Tick();
			Action[] run;
			lock (posted) { run = posted.ToArray(); posted.Clear(); }
			foreach (var a in run) try { a(); } catch (Exception e) { Debug.LogException(e); }
			var bs = behaviours.ToArray();
			foreach (var b in bs) if (b.engineLive && !b.engineStarted) { b.engineStarted = true; Call(b, "Start"); }
			foreach (var b in bs) if (b.engineLive && b.engineStarted) Call(b, "FixedUpdate");
			Resume(typeof(WaitForFixedUpdate));
			foreach (var b in bs) if (b.engineLive && b.engineStarted) Call(b, "Update");
			Resume(null);
			foreach (var b in bs) if (b.engineLive && b.engineStarted) Call(b, "LateUpdate");
			Resume(typeof(WaitForEndOfFrame));
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToArray()) { doomed.Remove(d); Kill(d.o); }
			if (QuitRequested && !quitSent) { quitSent = true; Broadcast("OnApplicationQuit"); }
			Load();
		}
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear(); resources.Clear();
			lock (posted) posted.Clear();
			pending = LoadedScene = null; QuitRequested = quitSent = false;
			Time.Reset();
		}

		internal static void Request(string name)
		{
			if (scenes.Exists(s => s.name == name)) pending = name;
			else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}
		internal static void Request(int index)
		{
			if (index >= 0 && index < scenes.Count) pending = scenes[index].name;
			else Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
		}
		static bool Keep(GameObject g)
		{
			var r = g.transform.root.gameObject;
			return r.dontDestroy || r.asset || r.placeholderOf != null && !r.placeholderOf.engineDestroyed && Keep(r.placeholderOf.gameObject);
		}
		static void Load()
		{
			var n = pending; pending = null;
			if (n == null) return;
			foreach (var g in objects.Where(g => g.transform.parent == null && !Keep(g)).ToList()) Kill(g);
			LoadedScene = n;
			Time.timeSinceLevelLoad = 0;
			try { scenes.Find(s => s.name == n).build?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			MethodInfo m = null;
			for (var t = type; t != null && m == null; t = t.BaseType) m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return m;
		}
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out var m)) methods[key] = m = Method(b.GetType(), name, args.Length);
			if (m == null) return;
			try { if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e && b.gameObject.activeInHierarchy) Begin(b, e, null); }
			catch (Exception e) { Debug.LogException(e, b); }
		}

		internal static void Refresh(GameObject g) { foreach (var b in g.GetComponentsInChildren<Behaviour>(true)) Refresh(b); }
		internal static void Refresh(Component c)
		{
			if (!(c is Behaviour b) || b.engineDestroyed) return;
			var m = b as MonoBehaviour;
			if (b.gameObject.activeInHierarchy && !b.engineAwoken) { b.engineAwoken = true; if (m != null) Call(m, "Awake"); }
			bool live = b.engineOn && !b.engineDestroyed && b.gameObject.activeInHierarchy;
			if (live == b.engineLive) return;
			b.engineLive = live;
			if (m == null) return;
			if (!b.gameObject.activeInHierarchy) Stop(x => x.owner == m && !x.method.StartsWith("\0"));
			Call(m, live ? "OnEnable" : "OnDisable");
		}
		internal static void Release(GameObject g) { g.asset = false; Refresh(g); }

		internal static void Destroy(Object o, float t) { if (o != null) doomed.Add((o, Time.time + t)); }
		internal static void Kill(Object o)
		{
			if (o == null) return;
			if (o is GameObject g)
			{
				var all = g.GetComponentsInChildren<Component>(true);
				foreach (var b in all.OfType<Behaviour>()) if (b.engineLive) { b.engineLive = false; if (b is MonoBehaviour m) Call(m, "OnDisable"); }
				foreach (var m in all.OfType<MonoBehaviour>()) if (m.engineAwoken && !m.engineDestroyed) Call(m, "OnDestroy");
				var dead = new HashSet<Object>(all.Concat(all.OfType<Transform>().Select(t => (Object)t.gameObject)));
				foreach (var d in dead) d.engineDestroyed = true;
				objects.RemoveAll(dead.Contains); behaviours.RemoveAll(dead.Contains); Stop(x => dead.Contains(x.owner));
				g.transform.Link(null);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				if (c is Behaviour b && b.engineLive) { b.engineLive = false; if (b is MonoBehaviour m) Call(m, "OnDisable"); }
				if (c is MonoBehaviour mb && mb.engineAwoken) Call(mb, "OnDestroy");
				Drop(c);
				c.gameObject.components.Remove(c);
			}
			else o.engineDestroyed = true;
		}
		static void Drop(Component c)
		{
			c.engineDestroyed = true;
			if (c is MonoBehaviour m) { behaviours.Remove(m); Stop(x => x.owner == m); }
		}

		internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var c = new Coroutine { owner = owner, routine = routine, method = method ?? "" };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void Stop(Predicate<Coroutine> which)
		{
			foreach (var c in coroutines) if (which(c)) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}
		static void Advance(Coroutine c)
		{
			c.frame = Time.frameCount;
			while (!c.done && c.stack.Count > 0)
			{
				var e = c.stack.Peek();
				try { if (!e.MoveNext()) { c.stack.Pop(); continue; } }
				catch (Exception x) { Debug.LogException(x, c.owner); break; }
				var y = e.Current;
				if (y is IEnumerator n) { c.stack.Push(n); continue; }
				c.wait = y;
				c.until = y is WaitForSeconds w ? Time.time + w.seconds : 0;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}
		// the coroutines that wait for this point of the frame: after the fixed step, at the frame's end, else (null) after Update
		static void Resume(Type at)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done || (c.wait is WaitForEndOfFrame || c.wait is WaitForFixedUpdate ? c.wait.GetType() : null) != at || at != typeof(WaitForEndOfFrame) && c.frame == Time.frameCount) continue;
				if (c.wait switch { WaitForSeconds _ => Time.time >= c.until, Coroutine k => k.done, AsyncOperation a => a.isDone, _ => true }) Advance(c);
			}
		}

		static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		static bool Plain(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		internal static void Fill(Component c) { if (c.GetType().Assembly != stubs) Fill(c, c, 0); }
		static void Fill(object o, Component owner, int depth)
		{
			for (var t = o.GetType(); t != null && t.Assembly != stubs && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					if (!Serialized(f) || f.GetValue(o) != null) continue;
					var ft = f.FieldType;
					object v = null;
					try
					{
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
						else if (typeof(Object).IsAssignableFrom(ft)) v = ft.Assembly == stubs ? Blank(ft, f.Name, owner) : null;
						else if (depth < 7 && Plain(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) Fill(v = Activator.CreateInstance(ft), owner, depth + 1);
					}
					catch (Exception) { v = null; }
					if (v != null) f.SetValue(o, v);
				}
		}
		static Object Blank(Type t, string name, Component owner)
		{
			if (t.IsAbstract || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				var g = new GameObject(name) { placeholderOf = owner, asset = owner == null };
				return t == typeof(GameObject) ? g : g.AddComponent(t);
			}
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}
		internal static Object Blank(Type t, string name) => Blank(t, name, null);

		internal static Object Clone(Object original, out Transform from, out Transform root)
		{
			from = root = null;
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { var o = original.Shallow(); o.engineDestroyed = false; o.name = original.name + "(Clone)"; return o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var tree = src.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
			var set = new HashSet<GameObject>(tree);
			var extras = objects.Where(g => g.placeholderOf != null && set.Contains(g.placeholderOf.gameObject)).ToList();
			var pairs = new List<(Component, Component)>();
			foreach (var g in tree.Concat(extras))
			{
				var n = new GameObject(g.name) { active = g.active, tag = g.tag };
				if (g.transform is RectTransform) n.AddComponent(typeof(RectTransform));
				n.transform.Take(g.transform);
				map[g] = n; map[g.transform] = n.transform;
				if (g.transform.parent != null && map.TryGetValue(g.transform.parent, out var p)) n.transform.Link((Transform)p);
				foreach (var c in g.components.Where(c => !(c is Transform)))
				{
					var k = c.GetType().Assembly == stubs ? (Component)c.Shallow() : (Component)Activator.CreateInstance(c.GetType(), true);
					k.engineDestroyed = false;
					if (k is Behaviour b) { b.engineOn = ((Behaviour)c).engineOn; b.engineLive = b.engineAwoken = b.engineStarted = false; }
					n.Attach(k);
					map[c] = k;
					pairs.Add((c, k));
				}
			}
			foreach (var g in extras) ((GameObject)map[g]).placeholderOf = (Component)map[g.placeholderOf];
			foreach (var (c, k) in pairs) Copy(c, k, map);
			var r = (GameObject)map[src];
			r.name += "(Clone)";
			r.asset = true;
			foreach (var g in extras) Refresh((GameObject)map[g]);
			from = src.transform; root = r.transform;
			return (Object)map[original];
		}
		static void Copy(object s, object d, Dictionary<object, object> map)
		{
			for (var t = s.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					var v = f.GetValue(s);
					if (t.Assembly == stubs || !(d is Component) || Serialized(f) && (v == null || v is string || v is Object || v.GetType().IsValueType || v is Array || v is IList && v.GetType().IsGenericType || Plain(v.GetType())))
						f.SetValue(d, Map(v, map));
				}
		}
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (map.TryGetValue(v, out var m)) return m;
			var t = v.GetType();
			if (v is Array a && a.Rank == 1)
			{
				var na = (Array)a.Clone(); map[v] = na;
				if (!t.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t); map[v] = nl;
				foreach (var e in l) nl.Add(Map(e, map));
				return nl;
			}
			if (!Plain(t)) return v;
			var c = memberwise.Invoke(v, null); map[v] = c;
			Copy(v, c, map);
			return c;
		}
	}
}
