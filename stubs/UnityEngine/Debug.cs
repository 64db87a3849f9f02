// Stand-in for Unity's UnityEngine.Debug: log lines go to the console and to Engine.Log; rays are kept for the frame in Engine.Rays.
using System;

namespace UnityEngine {
	public sealed class Debug {
		static void Write(string text) {
			Console.WriteLine(text);
			Engine.Log.Add(text);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception.Message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Engine.Rays.Add((start, dir, color)); }
	}
}
