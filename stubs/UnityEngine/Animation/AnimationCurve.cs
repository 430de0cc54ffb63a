// Part of the Unity engine stand-in: AnimationCurve and Keyframe (linear interpolation between keys, clamped at the ends).
using System.Collections.Generic;
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}
	[System.Serializable]
	public class AnimationCurve
	{
		readonly List<Keyframe> list = new List<Keyframe>();
		public int AddKey(float time, float value)
		{
			int i = list.FindIndex(k => k.time >= time);
			if (i >= 0 && list[i].time == time) return -1;
			if (i < 0) i = list.Count;
			list.Insert(i, new Keyframe(time, value));
			return i;
		}
		public float Evaluate(float time)
		{
			if (list.Count == 0) return 0;
			if (time <= list[0].time) return list[0].value;
			for (int i = 1; i < list.Count; i++)
				if (time <= list[i].time)
				{
					Keyframe a = list[i - 1], b = list[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return list[list.Count - 1].value;
		}
	}
}
