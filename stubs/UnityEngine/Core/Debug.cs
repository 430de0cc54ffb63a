// Part of the Unity engine stand-in: Debug, each log written to Console.Out as one line.
using System;
using System.Linq;
namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message) => Console.Out.WriteLine(kind + (message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", " | "));
		public static void Log(object message) => Write("", message);
		public static void Log(object message, Object context) => Write("", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogWarning(object message, Object context) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogError(object message, Object context) => Write("Error: ", message);
		public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
		public static void LogException(Exception exception) => Write("Exception: ", string.Join("\n", exception.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_"))));
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
	}
}
