// Stand-in for Unity's UnityEngine.Random: a seedable pseudo-random source; float Range includes both
// ends, int Range excludes the maximum.
namespace UnityEngine {
	public static class Random {
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Random = new System.Random(s_Seed);

		public static int seed {
			get { return s_Seed; }
			set {
				s_Seed = value;
				s_Random = new System.Random(value);
			}
		}

		public static float value { get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max) {
			if (min < max) return min + s_Random.Next(0, max - min);
			if (min > max) return min - s_Random.Next(0, min - max);
			return min;
		}
	}
}
