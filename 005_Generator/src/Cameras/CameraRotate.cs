using UnityEngine;

/// <summary>
/// Turntable camera: looks down on its target from idealYAngle degrees at distance, turning
/// round it by rotateXSpeed turns a second while autoRotate is set.
/// </summary>
public class CameraRotate : CameraBase
{
	public float idealYAngle;
	public float rotateXSpeed;
	public float defaultFov;
	public float distance;
	public float originalFov;
	public bool autoRotate;

	private float yaw;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		if (autoRotate)
		{
			yaw += rotateXSpeed * 360f * Time.deltaTime;
		}
		thisTransform.position = target.position - Quaternion.Euler(idealYAngle, yaw, 0f) * Vector3.forward * distance;
		thisTransform.LookAt(target);
	}
}
