// Part of the Unity engine stand-in: Input with no device behind it (no touches unless a test sets Input.touches, the first as the mouse button; no keys, mouse at 0), Screen and Random.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27, A = 97, B = 98 }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public float deltaTime { get; set; }
	}
	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		// the first finger plays the left mouse button, as Unity's touch-to-mouse simulation does
		public static bool GetMouseButton(int button) => button == 0 && touchCount > 0 && touches[0].phase < TouchPhase.Ended;
		public static bool GetMouseButtonDown(int button) => button == 0 && touchCount > 0 && touches[0].phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && touchCount > 0 && touches[0].phase >= TouchPhase.Ended;
	}
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static float dpi => 96f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + value * (max - min);
		public static float value => rng.Next(0x1000001) / (float)0x1000000;
	}
}
