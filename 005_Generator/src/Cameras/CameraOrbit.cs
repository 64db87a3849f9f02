using UnityEngine;

/// <summary>
/// Circles its target about axis at speed degrees per second, facing it when lookAt is set.
/// </summary>
public class CameraOrbit : CameraBase
{
	public Vector3 axis;
	public float speed;
	public bool lookAt;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		thisTransform.position = target.position + Quaternion.AngleAxis(speed * Time.deltaTime, axis) * (thisTransform.position - target.position);
		if (lookAt)
		{
			thisTransform.LookAt(target);
		}
	}
}
