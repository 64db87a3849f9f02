// Stand-in for Unity's immediate-mode GUI (only the debug overlay uses it). Nothing is drawn: the text of
// every box and label is appended to GUI.Drawn, and GUI.Button reports a click the host queued for that
// label with GUI.QueueClick.
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUILayoutOption {
	}

	public static class GUI {
		public static Color color = Color.white;
		public static Color contentColor = Color.white;

		// Text of every box, label and button drawn so far.
		public static readonly List<string> Drawn = new List<string>();
		static readonly List<string> clicks = new List<string>();

		// Host: the next Button drawn with this label returns true once.
		public static void QueueClick(string label) { clicks.Add(label); }

		internal static void Reset() {
			Drawn.Clear();
			clicks.Clear();
			color = Color.white;
			contentColor = Color.white;
		}

		internal static bool Clicked(string label) {
			Drawn.Add(label);
			return clicks.Remove(label);
		}

		public static void Box(Rect position, string text, GUIStyle style) { Drawn.Add(text); }
		public static bool Button(Rect position, string text) { return Clicked(text); }
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) {
		}

		public static void EndArea() {
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

		public static void EndScrollView() {
		}

		public static void BeginVertical(params GUILayoutOption[] options) {
		}

		public static void EndVertical() {
		}

		public static void BeginHorizontal(params GUILayoutOption[] options) {
		}

		public static void EndHorizontal() {
		}

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Drawn.Add(text); }
	}
}
