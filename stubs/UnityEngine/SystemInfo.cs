// Stand-in for Unity's UnityEngine.SystemInfo: this machine's memory size, read from it.
using System;
using System.IO;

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
	}
}
