/*
 * Holds snapshot records that pair a Unity particle emitter, rigidbody or behaviour with the
 * motion values and enabled or emit flags read from it.
 */
using UnityEngine;

public class FreezerParticleEmitter{
	public ParticleEmitter particleEmitter;
	public Vector3[] particleVelocity;
	public float[] particleAngularVelocity;
	public bool emit;
	public bool enabled;
	
	public FreezerParticleEmitter(ParticleEmitter particleEmitter){
		this.particleEmitter=particleEmitter;
		//Get the particle's velocity and angularVelocity and the component's settings
		this.particleAngularVelocity=new float[particleEmitter.particles.Length];
		this.particleVelocity=new Vector3[particleEmitter.particles.Length];
		this.emit=particleEmitter.emit;
		this.enabled=particleEmitter.enabled;
	}
}
public class FreezerRigidbody{
	public Rigidbody rigidbody;
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public bool isKinematic;
	
	public FreezerRigidbody(Rigidbody rigidbody){
		this.rigidbody=rigidbody;
		//Get the velocity, angularVelocity, and isKinematic
		this.velocity=rigidbody.velocity;
		this.angularVelocity=rigidbody.angularVelocity;
		this.isKinematic=rigidbody.isKinematic;
	}
}
/// <summary>
/// Has no constructor, so the caller must set both fields itself.
/// </summary>
public class FreezerMonoBehaviour{
	public MonoBehaviour behaviour;
	public bool enabled;
}
