// Stand-in for Unity's UnityEngine.LayerMask: a 32-bit layer mask and the layer-name table, which is
// Unity's built-in layers plus the project's user layers from <app folder>/Resources/Layers.txt
// (lines "N Name"), read once on first use.
using System;
using System.IO;

namespace UnityEngine {
	public struct LayerMask {
		int m_Mask;

		static string[] s_Names;

		public int value { get { return m_Mask; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal) {
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		static string[] Names {
			get {
				if (s_Names == null) {
					string[] names = new string[32];
					names[0] = "Default";
					names[1] = "TransparentFX";
					names[2] = "Ignore Raycast";
					names[4] = "Water";
					names[5] = "UI";
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Layers.txt");
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							string text = line.Trim();
							int space = text.IndexOf(' ');
							int layer;
							if (space > 0 && int.TryParse(text.Substring(0, space), out layer) && layer >= 0 && layer < 32)
								names[layer] = text.Substring(space + 1).Trim();
						}
					}
					s_Names = names;
				}
				return s_Names;
			}
		}

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(Names, layerName);
		}

		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			foreach (string name in layerNames) {
				int layer = NameToLayer(name);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
