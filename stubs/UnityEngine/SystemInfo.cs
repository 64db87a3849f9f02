// Stand-in for Unity's UnityEngine.SystemInfo: facts about this machine, read from it where it tells them.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public sealed class SystemInfo {
		public static int systemMemorySize {
			get {
				if (File.Exists("/proc/meminfo"))
					foreach (string line in File.ReadLines("/proc/meminfo"))
						if (line.StartsWith("MemTotal:")) return (int)(long.Parse(line.Substring(9).Trim().Split(' ')[0]) / 1024);
				return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
			}
		}

		// No graphics device is behind this stand-in, so it reports none.
		public static int graphicsMemorySize { get { return 0; } }

		public static string deviceUniqueIdentifier {
			get {
				string source = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(source))).ToLowerInvariant();
			}
		}

		public static string deviceModel {
			get {
				string product = "/sys/class/dmi/id/product_name";
				return File.Exists(product) ? File.ReadAllText(product).Trim() : Environment.MachineName;
			}
		}

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}
