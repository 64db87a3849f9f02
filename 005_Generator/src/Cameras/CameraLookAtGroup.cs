using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no camera of its own: while enabled it shows whichever of its CameraLookAt cameras is
/// nearest the target, switching no sooner than minimumCameraTime and only to a camera at least
/// minimumCameraDistance away from the one shown.
/// </summary>
public class CameraLookAtGroup : CameraBase
{
	public int groupNumber;
	public float minimumCameraTime;
	public float minimumCameraDistance;
	public List<CameraLookAt> cameras = new List<CameraLookAt>();

	private bool on;
	private CameraLookAt current;
	private float switchTime;

	public override bool Enabled
	{
		set
		{
			on = value;
			if (current != null)
			{
				current.Enabled = false;
				current = null;
			}
		}
	}

	void LateUpdate()
	{
		if (!on || target == null)
		{
			return;
		}
		CameraLookAt nearest = null;
		foreach (CameraLookAt c in cameras)
		{
			if (nearest == null || Vector3.Distance(c.transform.position, target.position) < Vector3.Distance(nearest.transform.position, target.position))
			{
				nearest = c;
			}
		}
		if (nearest == null || nearest == current)
		{
			return;
		}
		if (current != null)
		{
			if (Time.time - switchTime < minimumCameraTime || Vector3.Distance(nearest.transform.position, current.transform.position) < minimumCameraDistance)
			{
				return;
			}
			current.Enabled = false;
		}
		nearest.Enabled = true;
		current = nearest;
		switchTime = Time.time;
	}
}
