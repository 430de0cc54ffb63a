// Part of the Unity engine stand-in: legacy Animation and AnimationClip (no clip is sampled; Animation holds whether it plays).
namespace UnityEngine
{
	public class AnimationClip : Object { }
	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() => isPlaying = true;
		public bool Play(string animation) => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
