// Stand-in for Unity's UnityEngine.Screen and Resolution: the window size (SetResolution changes it), the display's
// native resolution (settable by the host) and the sleep timeout the game writes.
namespace UnityEngine {
	public struct Resolution {
		public int width { get; set; }
		public int height { get; set; }
	}

	public sealed class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static Resolution currentResolution { get; set; }
		public static int sleepTimeout { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}

		internal static void Reset() {
			SetResolution(1280, 720, false);
			currentResolution = new Resolution { width = 1920, height = 1080 };
			sleepTimeout = -2;
		}

		static Screen() { Reset(); }
	}
}
