using UnityEngine;

/// <summary>
/// Free camera while it is shown: the mouse turns it, the movement axes fly it.
/// </summary>
public class CameraMouse : CameraBase
{
	public float lookSpeed;
	public float moveSpeed;

	void LateUpdate()
	{
		if (!camera.enabled)
		{
			return;
		}
		Vector3 angles = thisTransform.eulerAngles;
		thisTransform.rotation = Quaternion.Euler(angles.x - Input.GetAxis("Mouse Y") * lookSpeed, angles.y + Input.GetAxis("Mouse X") * lookSpeed, 0f);
		thisTransform.position += (thisTransform.forward * Input.GetAxis("Vertical") + thisTransform.right * Input.GetAxis("Horizontal")) * moveSpeed * Time.deltaTime;
	}
}
