// Stand-in for Unity's UnityEngine.Time: the clock the frame loop in Engine advances.
namespace UnityEngine {
	public sealed class Time {
		internal static double now, fixedNow, unscaledNow;
		internal static float delta, unscaledDelta, scale = 1F;
		internal static int frames;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		public static float fixedTime { get { return (float)fixedNow; } }
		public static float fixedDeltaTime { get { return Engine.FixedDeltaTime; } set { Engine.FixedDeltaTime = value; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float realtimeSinceStartup { get { return (float)unscaledNow; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static int frameCount { get { return frames; } }
		public static float timeSinceLevelLoad { get { return (float)now; } }

		internal static void Advance(float frameTime) {
			delta = frameTime * scale;
			now += delta;
			unscaledDelta = frameTime;
			unscaledNow += frameTime;
			frames++;
		}

		internal static void Reset() {
			now = fixedNow = unscaledNow = 0;
			delta = unscaledDelta = 0F;
			scale = 1F;
			frames = 0;
		}
	}
}
