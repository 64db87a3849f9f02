using UnityEngine;

namespace TouchScript.InputSources
{
    /// <summary>
    /// An <see cref="InputSource"/> utilizing Win8 wm touch pointers.
    /// </summary>
    [AddComponentMenu("TouchScript/Input Sources/Windows 8 Touch Input")]
    public sealed class Win8TouchInput : InputSource
    {
		#region Public properties

		/// <summary>
		/// Tags that identify touch pointers.
		/// </summary>
		public Tags TouchTags = new Tags("Touch");

		/// <summary>
		/// Tags that identify mouse pointers which are fallback for touches.
		/// </summary>
		public Tags MouseTags = new Tags("Mouse");

		/// <summary>
		/// Tags that identify pen pointers (available on Windows only).
		/// </summary>
		public Tags PenTags = new Tags("Pen");

		#endregion

	}
}
