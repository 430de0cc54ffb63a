// Part of the Unity engine stand-in: AudioSource, AudioClip, AudioListener (they hold the values set on them; no sound is made).
namespace UnityEngine
{
	public enum AudioSourceCurveType { CustomRolloff, SpatialBlend, ReverbZoneMix, Spread }
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}
	public class AudioSource : Behaviour
	{
		bool playing;
		float started;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying => playing && clip != null && (loop || clip.length <= 0 || Time.time - started < clip.length);
		public void Play() { playing = true; started = Time.time; }
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { }
	}
}
