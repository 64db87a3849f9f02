// Stand-in for Unity's UnityEngine.Input: key, button and axis states that the host's part sets for the coming frame(s);
// "down"/"up" compare with the state of the previous frame.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Input {
		static HashSet<string> keys = new HashSet<string>(), previousKeys = new HashSet<string>();
		static HashSet<string> buttons = new HashSet<string>(), previousButtons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		public static void SetKey(string name, bool held) {
			if (held) keys.Add(name.ToLowerInvariant());
			else keys.Remove(name.ToLowerInvariant());
		}

		public static void SetKey(KeyCode key, bool held) { SetKey(KeyName(key), held); }

		public static void SetButton(string name, bool held) {
			if (held) buttons.Add(name);
			else buttons.Remove(name);
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetKey(string name) { return keys.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return keys.Contains(name.ToLowerInvariant()) && !previousKeys.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return !keys.Contains(name.ToLowerInvariant()) && previousKeys.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(KeyName(key)); }

		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName) && !previousButtons.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return !buttons.Contains(buttonName) && previousButtons.Contains(buttonName); }

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0F;
		}

		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static bool anyKey { get { return keys.Count > 0 || buttons.Count > 0; } }

		// Unity's names for keys, as GetKey(string) takes them.
		static string KeyName(KeyCode key) {
			int code = (int)key;
			if (key >= KeyCode.A && key <= KeyCode.Z || key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((char)code).ToString();
			if (key >= KeyCode.Keypad0 && key <= KeyCode.Keypad9) return "[" + (code - (int)KeyCode.Keypad0) + "]";
			if (key >= KeyCode.F1 && key <= KeyCode.F15) return "f" + (code - (int)KeyCode.F1 + 1);
			if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6) return "mouse " + (code - (int)KeyCode.Mouse0);
			if (key >= KeyCode.JoystickButton0 && key <= KeyCode.JoystickButton19) return "joystick button " + (code - (int)KeyCode.JoystickButton0);
			if (key >= KeyCode.Joystick1Button0) return "joystick " + ((code - (int)KeyCode.Joystick1Button0) / 20 + 1) + " button " + (code - (int)KeyCode.Joystick1Button0) % 20;
			switch (key) {
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftShift: return "left shift";
				case KeyCode.RightShift: return "right shift";
				case KeyCode.LeftControl: return "left ctrl";
				case KeyCode.RightControl: return "right ctrl";
				case KeyCode.LeftAlt: return "left alt";
				case KeyCode.RightAlt: return "right alt";
				case KeyCode.PageUp: return "page up";
				case KeyCode.PageDown: return "page down";
				case KeyCode.KeypadEnter: return "enter";
				default: return key.ToString().ToLowerInvariant();
			}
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
			mousePosition = Vector3.zero;
		}
	}
}
