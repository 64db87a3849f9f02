// Stand-in for Unity's UnityEngine.PlayerPrefs: int and string settings kept in memory and written on Save() to the
// file the host bound (Engine.Reset), as one JSON object.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine {
	public sealed class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static readonly string defaultFile = Path.Combine(Path.GetTempPath(), "playerprefs-" + System.Environment.ProcessId + ".json");
		/// <summary>
		/// Save writes to this file, but nothing is read from a file until Bind is called, so
		/// without Bind the settings start empty on each run, unlike Unity, which keeps saved prefs
		/// between runs.
		/// </summary>
		static string file = defaultFile;

		internal static void Bind(string path) {
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
				foreach (JsonProperty property in document.RootElement.EnumerateObject()) {
					JsonElement value = property.Value;
					if (value.ValueKind == JsonValueKind.String) values[property.Name] = value.GetString();
					else values[property.Name] = value.GetInt32();
				}
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		static T Get<T>(string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void Save() {
			using (MemoryStream stream = new MemoryStream()) {
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) {
					writer.WriteStartObject();
					foreach (KeyValuePair<string, object> entry in values) {
						writer.WritePropertyName(entry.Key);
						if (entry.Value is string) writer.WriteStringValue((string)entry.Value);
						else writer.WriteNumberValue((int)entry.Value);
					}
					writer.WriteEndObject();
				}
				File.WriteAllText(file, Encoding.UTF8.GetString(stream.ToArray()));
			}
		}
	}
}
