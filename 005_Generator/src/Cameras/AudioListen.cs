using UnityEngine;

/// <summary>
/// The one object the game listens from; Generator.Cameras hangs it on the camera shown.
/// </summary>
public class AudioListen : MonoBehaviour
{
	private static AudioListen instance;

	public static AudioListen Instance
	{
		get
		{
			// A destroyed listener counts as missing, so a new one is found or made.
			if (!instance)
			{
				instance = (AudioListen)FindObjectOfType(typeof(AudioListen));
				if (!instance)
				{
					instance = new GameObject("AudioListen").AddComponent<AudioListen>();
				}
			}
			return instance;
		}
	}
}
