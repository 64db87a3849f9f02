/*
 * Holds one waiting dent for a DamageTarget; the constructor copies each argument into the field
 * of the same name, and those names match DamageTarget's own damage fields.
 */
using UnityEngine;

/// <summary>
/// One damage waiting for its target's turn to deform.
/// </summary>
public class DamageQueue
{
	public DamageTarget target;
	/// <summary>
	/// Only the array reference is stored, so later changes the caller makes to it show here.
	/// </summary>
	public Vector3[] position;
	public Vector3 direction;
	public float power;
	public Vector3 normal;
	public Vector3 velocity;
	public bool reverse;
	public bool bypassAnimation;

	public DamageQueue(DamageTarget target, Vector3[] position, Vector3 direction, float power, Vector3 normal, Vector3 velocity, bool reverse, bool bypassAnimation)
	{
		this.target = target;
		this.position = position;
		this.direction = direction;
		this.power = power;
		this.normal = normal;
		this.velocity = velocity;
		this.reverse = reverse;
		this.bypassAnimation = bypassAnimation;
	}
}
