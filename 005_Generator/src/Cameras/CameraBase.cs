using UnityEngine;

/// <summary>
/// Base of every camera that Generator.Cameras creates and switches between.
/// </summary>
public class CameraBase : MonoBehaviour
{
	public delegate void OnReset();

	public string displayName;
	public Transform target;

	public bool cameraExists
	{
		get { return camera != null; }
	}

	public Transform thisTransform
	{
		get { return transform; }
	}

	/// <summary>
	/// Turns the camera on or off.
	/// </summary>
	public virtual bool Enabled
	{
		set
		{
			if (cameraExists)
			{
				camera.enabled = value;
			}
		}
	}

	/// <summary>
	/// Puts the camera back to its starting view.
	/// </summary>
	public virtual void Reset()
	{
	}

	public virtual void SetLookAtRigidbody(Rigidbody targetRigidbody)
	{
		SetLookAtTransform(targetRigidbody.transform);
	}

	public virtual void SetLookAtTransform(Transform targetTransform)
	{
		target = targetTransform;
	}
}
