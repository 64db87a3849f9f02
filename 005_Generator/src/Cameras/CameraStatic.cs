using UnityEngine;

/// <summary>
/// Stays where it is put. With hasTarget it turns to its target, keeping the start angle on
/// each axis that lockAxis marks non-zero.
/// </summary>
public class CameraStatic : CameraBase
{
	public bool hasTarget;
	public Vector3 lockAxis;

	private Vector3 startAngles;

	/// <summary>
	/// Takes the camera's present angles as the ones the locked axes keep.
	/// </summary>
	public void Init()
	{
		startAngles = thisTransform.eulerAngles;
	}

	void LateUpdate()
	{
		if (!hasTarget || target == null)
		{
			return;
		}
		thisTransform.LookAt(target);
		Vector3 angles = thisTransform.eulerAngles;
		thisTransform.rotation = Quaternion.Euler(lockAxis.x != 0f ? startAngles.x : angles.x, lockAxis.y != 0f ? startAngles.y : angles.y, lockAxis.z != 0f ? startAngles.z : angles.z);
	}
}
