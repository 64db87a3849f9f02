// Stand-in for Unity's UnityEngine.QualitySettings: the current quality level among Unity's default levels.
namespace UnityEngine {
	public sealed class QualitySettings {
		static int level = 3;

		public static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index) {
			if (index >= 0 && index < names.Length) level = index;
		}

		internal static void Reset() { level = 3; }
	}
}
