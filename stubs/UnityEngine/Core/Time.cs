// Part of the Unity engine stand-in: Time, advanced by the Engine frame loop (simulated clock).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static int renderedFrameCount => frameCount;
		internal static void Tick()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime; timeSinceLevelLoad += deltaTime; realtimeSinceStartup += unscaledDeltaTime;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
			frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}
}
