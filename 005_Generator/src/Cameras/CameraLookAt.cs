using UnityEngine;

/// <summary>
/// Stays where it is and turns to its target while the target is within maxDistance, zooming in
/// as the target gets farther when fieldOfView is set.
/// </summary>
public class CameraLookAt : CameraBase
{
	public int groupNumber;
	public float damping;
	public float maxDistance;
	public bool hasTarget;
	public bool fieldOfView;
	public int fieldOfViewStart;
	public int fieldOfViewEnd;
	public float fieldOfViewDamping;
	public float TrackingLead;
	public Rigidbody TrackRigidbody;

	private Vector3 lookPoint;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		float targetDistance = Vector3.Distance(thisTransform.position, target.position);
		hasTarget = targetDistance <= maxDistance;
		if (!hasTarget)
		{
			return;
		}
		// Leads a moving target by its velocity times TrackingLead.
		Vector3 point = target.position;
		if (TrackRigidbody != null)
		{
			point += TrackRigidbody.velocity * TrackingLead;
		}
		lookPoint = Vector3.Lerp(lookPoint, point, damping * Time.deltaTime);
		thisTransform.LookAt(lookPoint);
		if (fieldOfView)
		{
			float wantedFov = Mathf.Lerp(fieldOfViewStart, fieldOfViewEnd, targetDistance / maxDistance);
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, wantedFov, fieldOfViewDamping * Time.deltaTime);
		}
	}
}
