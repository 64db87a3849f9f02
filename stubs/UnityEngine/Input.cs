// Stand-in for Unity's UnityEngine.Input: key, button and axis states that the host's part sets for the coming frame(s);
// "down"/"up" compare with the state of the previous frame.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Input {
		static HashSet<string> keys = new HashSet<string>(), previousKeys = new HashSet<string>();
		static HashSet<string> buttons = new HashSet<string>(), previousButtons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void SetKey(string name, bool held) {
			if (held) keys.Add(name.ToLowerInvariant());
			else keys.Remove(name.ToLowerInvariant());
		}

		public static void SetButton(string name, bool held) {
			if (held) buttons.Add(name);
			else buttons.Remove(name);
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }

		/// <summary>
		/// Unknown key, button or axis names give false or 0 here; Unity throws an
		/// ArgumentException for them.
		/// </summary>
		public static bool GetKeyUp(string name) { return !keys.Contains(name.ToLowerInvariant()) && previousKeys.Contains(name.ToLowerInvariant()); }

		public static bool GetButtonUp(string buttonName) { return !buttons.Contains(buttonName) && previousButtons.Contains(buttonName); }

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0F;
		}

		internal static void EndFrame() {
			previousKeys = new HashSet<string>(keys);
			previousButtons = new HashSet<string>(buttons);
		}

		internal static void Reset() {
			keys.Clear();
			previousKeys.Clear();
			buttons.Clear();
			previousButtons.Clear();
			axes.Clear();
		}
	}
}
