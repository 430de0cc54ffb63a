// Part of the Unity engine stand-in: Animator, AnimatorStateInfo (parameters held by name hash; state time taken from the frame loop, a state lasting 1 s;
// the controller's transitions, as the host lists them: from a state (null: any) on a trigger (0: after exit time, to another state) when a test holds, to a state whose entry sends an event to the object).
using System.Collections.Generic;
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string name;
		internal float time;
		static string Short(string n) => n.Substring(n.LastIndexOf('.') + 1);
		public int shortNameHash => name == null ? 0 : Animator.StringToHash(Short(name));
		public int fullPathHash => name == null ? 0 : Animator.StringToHash(name);
		public float normalizedTime => time;
		public bool IsName(string n) => name != null && Short(n) == Short(name);
	}
	public class Animator : Behaviour
	{
		readonly List<(int id, object v)> values = new List<(int id, object v)>();
		string state;
		float stateStart = Time.time;
		public readonly List<(string from, int trigger, float exit, string to, string evt, System.Func<Animator, bool> when)> transitions = new List<(string, int, float, string, string, System.Func<Animator, bool>)>();
		void Advance()
		{
			for (int n = 0; n < 8; n++)
			{
				var t = transitions.Find(t => (t.from == null || t.from == state) && (t.trigger == 0 ? t.to != state && Time.time - stateStart >= t.exit : Get<bool>(t.trigger)) && (t.when == null || t.when(this)));
				if (t.to == null) return;
				if (t.trigger != 0) Set(t.trigger, false);
				stateStart = t.trigger == 0 ? stateStart + t.exit : Time.time;
				state = t.to;
				if (t.evt != null) foreach (var b in GetComponents<MonoBehaviour>()) Engine.Call(b, t.evt);
			}
		}
		public float speed { get; set; } = 1;
		public float playbackTime { get; set; }
		public float recorderStartTime { get; set; }
		public float recorderStopTime { get; set; }
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}
		T Get<T>(int id) => values.Find(p => p.id == id).v is T t ? t : default;
		void Set(int id, object v) { values.RemoveAll(p => p.id == id); values.Add((id, v)); }
		public void SetBool(string name, bool value) => Set(StringToHash(name), value);
		public void SetBool(int id, bool value) => Set(id, value);
		public void SetFloat(string name, float value) => Set(StringToHash(name), value);
		public void SetFloat(int id, float value) => Set(id, value);
		public void SetInteger(string name, int value) => Set(StringToHash(name), value);
		public void SetInteger(int id, int value) => Set(id, value);
		public void SetTrigger(string name) => Set(StringToHash(name), true);
		public void SetTrigger(int id) => Set(id, true);
		public void ResetTrigger(string name) => Set(StringToHash(name), false);
		public void ResetTrigger(int id) => Set(id, false);
		public bool GetBool(string name) => Get<bool>(StringToHash(name));
		public bool GetBool(int id) => Get<bool>(id);
		public float GetFloat(string name) => Get<float>(StringToHash(name));
		public float GetFloat(int id) => Get<float>(id);
		public int GetInteger(string name) => Get<int>(StringToHash(name));
		public int GetInteger(int id) => Get<int>(id);
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; stateStart = Time.time - normalizedTime; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { Advance(); return new AnimatorStateInfo { name = state, time = (Time.time - stateStart) * speed }; }
		public void Update(float deltaTime) => stateStart -= deltaTime;
		public void Rebind() { values.Clear(); state = null; }
		public void StartRecording(int frameCount) => recorderStartTime = Time.time;
		public void StopRecording() => recorderStopTime = Time.time;
		public void StartPlayback() => playbackTime = recorderStartTime;
		public void StopPlayback() { }
	}
}
