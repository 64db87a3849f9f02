using UnityEngine;

/// <summary>
/// A shadow cast straight down onto its target from height above it, turned with the target's
/// yaw; Generator.Cameras keeps its target (Cameras.shadowTarget) in front of the camera shown.
/// </summary>
public class CharacterShadow : MonoBehaviour
{
	public Transform target;
	public float height = 10f;

	/// <summary>
	/// Points the shadow down at the target, turned with the target's yaw.
	/// </summary>
	public void OrientToEncloseTarget()
	{
		transform.rotation = Quaternion.Euler(90f, target.eulerAngles.y, 0f);
	}

	/// <summary>
	/// Places the shadow above the target.
	/// </summary>
	public void Move()
	{
		transform.position = target.position + Vector3.up * height;
	}

	void LateUpdate()
	{
		if (target != null)
		{
			OrientToEncloseTarget();
			Move();
		}
	}
}
