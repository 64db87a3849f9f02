// Stand-in for Unity's UnityEngine.Resources: Load reads the game's prefab files shipped beside the program
// (Resources/<path>.json); a path with no file gives a blank placeholder GameObject named after its last segment.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public sealed class Resources {
		internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

		public static Object Load(string path) {
			GameObject prefab;
			if (cache.TryGetValue(path, out prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (File.Exists(file)) prefab = Prefab.Load(file);
			else prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
			cache[path] = prefab;
			return prefab;
		}
	}
}
