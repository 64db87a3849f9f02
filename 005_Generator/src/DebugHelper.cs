using UnityEngine;

public static class DebugHelper
{
	/// <summary>
	/// Echoes an analytics event to the log.
	/// </summary>
	public static void FlurryLog(string message)
	{
		Debug.Log("Flurry: " + message);
	}
}
