// Stand-in for Unity's UnityEngine.Screen and Resolution: the window size (SetResolution changes it), the display's
// native resolution (settable by the host) and the screen settings the game writes.
namespace UnityEngine {
	public struct Resolution {
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public sealed class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }
		public static Resolution currentResolution { get; set; }
		public static int sleepTimeout { get; set; }
		public static float dpi { get { return 96F; } }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset() {
			SetResolution(1280, 720, false);
			currentResolution = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
			sleepTimeout = -2;
		}

		static Screen() { Reset(); }
	}
}
