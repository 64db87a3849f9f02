// Stand-in for Unity's UnityEngine.Time: the clock the frame loop in Engine advances.
namespace UnityEngine {
	public sealed class Time {
		internal static double now, fixedNow, unscaledNow;
		internal static float delta, scale = 1F;
		internal static int frames;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		public static float fixedTime { get { return (float)fixedNow; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		/// <summary>
		/// Leaves fixedNow unchanged, unlike Unity, whose fixedTime advances.
		/// </summary>
		internal static void Advance(float frameTime) {
			delta = frameTime * scale;
			now += delta;
			unscaledNow += frameTime;
			frames++;
		}

		internal static void Reset() {
			now = fixedNow = unscaledNow = 0;
			delta = 0F;
			scale = 1F;
			frames = 0;
		}
	}
}
