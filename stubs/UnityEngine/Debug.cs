// Stand-in for Unity's UnityEngine.Debug: log lines go to the console and to Engine.Log; rays are kept for the frame in Engine.Rays, lines draw nothing.
using System;

namespace UnityEngine {
	public sealed class Debug {
		static void Write(string text) {
			Console.WriteLine(text);
			Engine.Log.Add(text);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception.Message); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void DrawRay(Vector3 start, Vector3 dir) { DrawRay(start, dir, Color.white); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Engine.Rays.Add((start, dir, color)); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { DrawRay(start, dir, color); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

		public static void Break() { }
	}
}
