using UnityEngine;

/// <summary>
/// The body of a truck, set on its chassis.
/// </summary>
public class TruckBody : MonoBehaviour
{
	/// <summary>
	/// Every collider under the body goes on the layer.
	/// </summary>
	public void SetColliderLayers(int layer)
	{
		foreach (Collider c in GetComponentsInChildren<Collider>())
			c.gameObject.layer = layer;
	}
}
