using UnityEngine;

/// <summary>
/// Rides behind its frame target (target) at distance and height while turning smoothly to
/// look at lookAtTarget, led by trackRigidbody's velocity times trackingLead.
/// </summary>
public class CameraSmoothLookFrame : CameraBase
{
	public Transform lookAtTarget;
	public float distance;
	public float height;
	public float damping;
	public float rotationDamping;
	public float trackingLead;
	public Rigidbody trackRigidbody;

	private Vector3 lookPoint;

	public override void SetLookAtRigidbody(Rigidbody targetRigidbody)
	{
		trackRigidbody = targetRigidbody;
		lookAtTarget = targetRigidbody.transform;
	}

	public override void SetLookAtTransform(Transform targetTransform)
	{
		lookAtTarget = targetTransform;
	}

	void LateUpdate()
	{
		if (target == null || lookAtTarget == null)
		{
			return;
		}
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		thisTransform.position = Vector3.Lerp(thisTransform.position, wanted, damping * Time.deltaTime);
		Vector3 point = lookAtTarget.position;
		if (trackRigidbody != null)
		{
			point += trackRigidbody.velocity * trackingLead;
		}
		lookPoint = Vector3.Lerp(lookPoint, point, rotationDamping * Time.deltaTime);
		thisTransform.LookAt(lookPoint);
	}
}
