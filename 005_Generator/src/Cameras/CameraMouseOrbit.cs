using UnityEngine;

/// <summary>
/// While it is shown, the mouse swings the camera round its target at a fixed distance.
/// </summary>
public class CameraMouseOrbit : CameraBase
{
	public float distance;

	private float yaw;
	private float pitch;

	void LateUpdate()
	{
		if (!camera.enabled || target == null)
		{
			return;
		}
		yaw += Input.GetAxis("Mouse X") * 5f;
		pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * 5f, -20f, 80f);
		Quaternion rotation = Quaternion.Euler(pitch, yaw, 0f);
		thisTransform.rotation = rotation;
		thisTransform.position = target.position - rotation * Vector3.forward * distance;
	}
}
