using UnityEngine;

/// <summary>
/// Follows its target from behind at a distance and height, pulling out as the target speeds up, and stays inside
/// its bounds collider while one is set.
/// </summary>
public class CameraFollow : CameraBase
{
	public bool lerpToTarget;
	public float lerpTargetDamping;
	public float distance;
	public float height;
	public float heightDamping;
	public float LookAtHeight;
	public Rigidbody parentRigidbody;
	public bool freeRotation;
	public float rotationSnapTime;
	public float distanceSnapTimeIn;
	public float distanceSnapTimeOut;
	public float distanceMultiplier;
	public Collider bounds;

	private float currentDistance;
	private Vector3 lookPoint;

	void Start()
	{
		Reset();
	}

	/// <summary>
	/// Places the camera straight behind the target at the set distance and height.
	/// </summary>
	public override void Reset()
	{
		if (target == null)
		{
			return;
		}
		currentDistance = distance;
		lookPoint = target.position;
		thisTransform.position = lookPoint - Quaternion.Euler(0f, target.eulerAngles.y, 0f) * Vector3.forward * distance + Vector3.up * height;
		thisTransform.LookAt(lookPoint + Vector3.up * LookAtHeight);
	}

	public override void SetLookAtRigidbody(Rigidbody targetRigidbody)
	{
		parentRigidbody = targetRigidbody;
		base.SetLookAtRigidbody(targetRigidbody);
	}

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		float speed = parentRigidbody != null ? parentRigidbody.velocity.magnitude : 0f;
		float wantedDistance = distance + speed * distanceMultiplier;
		currentDistance = Mathf.Lerp(currentDistance, wantedDistance, Step(wantedDistance > currentDistance ? distanceSnapTimeOut : distanceSnapTimeIn));
		float yaw = thisTransform.eulerAngles.y;
		if (!freeRotation)
		{
			yaw = Mathf.LerpAngle(yaw, target.eulerAngles.y, Step(rotationSnapTime));
		}
		lookPoint = lerpToTarget ? Vector3.Lerp(lookPoint, target.position, lerpTargetDamping * Time.deltaTime) : target.position;
		Vector3 position = lookPoint - Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * currentDistance;
		position.y = Mathf.Lerp(thisTransform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
		thisTransform.position = bounds != null ? bounds.ClosestPointOnBounds(position) : position;
		thisTransform.LookAt(lookPoint + Vector3.up * LookAtHeight);
	}

	/// <summary>
	/// Share of the way to go this frame when the whole way takes snapTime seconds; zero snaps.
	/// </summary>
	private static float Step(float snapTime)
	{
		return snapTime > 0f ? Time.deltaTime / snapTime : 1f;
	}
}
