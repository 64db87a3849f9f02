// Stand-in for Unity's UnityEngine.Application: the platform, language and editor flag, which the host's part may set.
namespace UnityEngine {
	public sealed class Application {
		public static RuntimePlatform platform { get; set; }
		public static bool isEditor { get; set; }
		public static SystemLanguage systemLanguage { get; set; }

		internal static void Reset() {
			platform = RuntimePlatform.WindowsPlayer;
			isEditor = false;
			systemLanguage = SystemLanguage.English;
		}

		static Application() { Reset(); }
	}
}
