// Stands in for More Effective Coroutines (MovementEffects.Timing): IEnumerator<float> coroutines run on the engine stand-in's frame loop by a hidden DontDestroyOnLoad object.
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
	public enum Segment { Update, LateUpdate }
	public struct CoroutineHandle { internal int id; }
	public class Timing : MonoBehaviour
	{
		public const float WaitForOneFrame = float.NegativeInfinity;
		class Routine { public int id, frame; public IEnumerator<float> steps; public Segment segment; public float resumeAt; }
		static Timing instance;
		static int lastId;
		readonly List<Routine> routines = new List<Routine>();
		public static float WaitForSeconds(float seconds) => Time.time + seconds;
		public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment = Segment.Update)
		{
			if (instance == null) { var go = new GameObject("Timing"); DontDestroyOnLoad(go); instance = go.AddComponent<Timing>(); }
			var routine = new Routine { id = ++lastId, steps = coroutine, segment = segment };
			instance.routines.Add(routine);
			instance.Advance(routine);
			return new CoroutineHandle { id = routine.id };
		}
		public static void KillCoroutines(CoroutineHandle handle) { if (instance != null) instance.routines.RemoveAll(r => r.id == handle.id); }
		void Advance(Routine routine)
		{
			bool more;
			routine.frame = Time.frameCount;
			try { more = routine.steps.MoveNext(); } catch (System.Exception e) { more = false; Debug.LogException(e); }
			if (more) routine.resumeAt = routine.steps.Current;
			else routines.Remove(routine);
		}
		void Run(Segment segment)
		{
			foreach (var routine in routines.ToArray())
				if (routine.segment == segment && routine.frame != Time.frameCount && Time.time >= routine.resumeAt && routines.Contains(routine)) Advance(routine);
		}
		void Update() => Run(Segment.Update);
		void LateUpdate() => Run(Segment.LateUpdate);
	}
}

public static class MECExtensionMethods
{
	public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
	{
		while (gameObject && gameObject.activeInHierarchy && coroutine.MoveNext()) yield return coroutine.Current;
	}
}
