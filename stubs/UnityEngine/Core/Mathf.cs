// Part of the Unity engine stand-in: Mathf.
using M = System.MathF;
namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = M.PI, Deg2Rad = M.PI / 180f, Rad2Deg = 180f / M.PI, Epsilon = float.Epsilon;
		public static float Abs(float f) => M.Abs(f);
		public static int Abs(int i) => System.Math.Abs(i);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Min(params float[] values) => values.Length == 0 ? 0 : System.Linq.Enumerable.Min(values);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float InverseLerp(float a, float b, float v) => a != b ? Clamp01((v - a) / (b - a)) : 0f;
		public static float SmoothStep(float from, float to, float t) { t = Clamp01(t); t = -2f * t * t * t + 3f * t * t; return to * t + from * (1f - t); }
		public static float Repeat(float t, float length) => Clamp(t - M.Floor(t / length) * length, 0f, length);
		public static float PingPong(float t, float length) => length - Abs(Repeat(t, length * 2f) - length);
		public static float Sin(float f) => M.Sin(f);
		public static float Cos(float f) => M.Cos(f);
		public static float Tan(float f) => M.Tan(f);
		public static float Acos(float f) => M.Acos(f);
		public static float Atan2(float y, float x) => M.Atan2(y, x);
		public static float Sqrt(float f) => M.Sqrt(f);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static int FloorToInt(float f) => (int)M.Floor(f);
		public static int RoundToInt(float f) => (int)M.Round(f, System.MidpointRounding.ToEven);
	}
}
