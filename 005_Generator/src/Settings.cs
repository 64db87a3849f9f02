using UnityEngine;

/// <summary>
/// The game's tuning values: the follow camera's defaults and UI placements.
/// </summary>
public class Settings
{
	public class CameraSettings
	{
		public float distance = 6f;
		public float distanceMultiplier = 1.5f;
		public float distanceSnapTimeIn = 0.5f;
		public float distanceSnapTimeOut = 1f;
		public float height = 2f;
		public float heightDamping = 2f;
		public float lerpTargetDamping = 3f;
		public float lookAtHeight = 1f;
		public bool freeRotation = false;
		public bool lerpToTarget = true;
	}

	public class UISettings
	{
		/// <summary>
		/// Where the truck selection sits, relative to the UI camera.
		/// </summary>
		public Vector3 TruckSelectionPosition = new Vector3(0f, 0f, 20f);
	}

	static Settings instance;

	public CameraSettings Cameras = new CameraSettings();
	public UISettings UI = new UISettings();

	public static Settings Instance
	{
		get
		{
			if (instance == null)
				instance = new Settings();
			return instance;
		}
	}
}
