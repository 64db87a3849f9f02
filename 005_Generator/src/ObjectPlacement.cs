using UnityEngine;

/// <summary>
/// A prop's parts and their first pose, kept so the prop can be put back.
/// </summary>
public class ObjectPlacement : MonoBehaviour
{
	public bool allowReset;
	public Collider[] originalColliders;
	public Rigidbody[] originalRigidbody;
	public Transform[] originalTransform;
	public Breakable[] originalBreakable;
	public Vector3[] originalPosition;
	public Quaternion[] originalRotation;
	public int transformCount;
}
