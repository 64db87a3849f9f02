using UnityEngine;

namespace Generator
{
	/// <summary>
	/// The UI twin of Objects: UI prefabs live in their own folder and are tracked with the
	/// other objects by type.
	/// </summary>
	public static class UI
	{
		public static string UIPath()
		{
			return "UI";
		}

		public static GameObject CreateImmediate(string name, string type, string path, Transform parent, Vector3 position, Quaternion rotation)
		{
			return Objects.CreateImmediate(name, type, UIPath() + "/" + path, parent, position, rotation);
		}

		public static void ClearAllFromType(string type)
		{
			Objects.ClearAllFromType(type);
		}

		/// <summary>
		/// Shows a message on the progress popup; an empty title and message take it down.
		/// </summary>
		public static void Info(string title, string message)
		{
			if (string.IsNullOrEmpty(title) && string.IsNullOrEmpty(message))
			{
				ClearAllFromType("ui_progress");
				return;
			}
			UIProgress.Create(string.IsNullOrEmpty(message) ? title : title + "\n" + message);
		}
	}
}
