// The truck's driving physics (engine, gears, wheels, suspension forces) is not rebuilt here: this
// holds the parts of the truck and what the game's other scripts ask of it (set-up, input,
// layers, cameras, respawn).
using System.Collections.Generic;
using UnityEngine;
using GameEntities;

public class CarController : MonoBehaviour
{
	public Transform TruckChassis;
	public Transform TruckFront;
	public Transform purchaseRope;
	/// <summary>
	/// Height of the chassis above the front axle.
	/// </summary>
	public float suspensionHeight = 0.5f;
	public TruckUpgrades TruckUpgrades;
	public TruckBody TruckBody;
	public TruckInfo TruckInfo;
	public Collider[] Colliders;
	public InputBase inputController;

	Level level;
	bool initialised;
	Vector3 startPosition;
	Quaternion startRotation;

	/// <summary>
	/// Puts the chassis at its suspension height above the front axle.
	/// </summary>
	public void UpdateSuspension()
	{
		Vector3 p = TruckChassis.localPosition;
		TruckChassis.localPosition = new Vector3(p.x, TruckFront.localPosition.y + suspensionHeight, p.z);
	}

	/// <summary>
	/// Every collider under the truck goes on the layer.
	/// </summary>
	public void SetColliderLayers(int layer)
	{
		foreach (Collider c in GetComponentsInChildren<Collider>())
			c.gameObject.layer = layer;
	}

	/// <summary>
	/// Keeps the level and where the truck stands (for Respawn) and starts its input; a truck
	/// given no input controller is driven from the keyboard.
	/// </summary>
	public void Initialise(bool isAI, bool isRemote, Level level)
	{
		this.level = level;
		startPosition = transform.position;
		startRotation = transform.rotation;
		if (inputController == null)
			inputController = new InputKeyboardOne();
		inputController.Initialise(this);
		initialised = true;
	}

	public void DeInitialise()
	{
		if (initialised)
			inputController.DeInitialise(this);
		initialised = false;
	}

	/// <summary>
	/// Puts the truck back where Initialise found it, at rest.
	/// </summary>
	public void Respawn()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
		if (rigidbody != null)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Enables the next (or previous) camera the player can use.
	/// </summary>
	public void NextCamera(bool previous)
	{
		List<CameraContainer> cameras = Generator.Cameras.UsableCameraList;
		if (cameras.Count == 0)
			return;
		int i = cameras.FindIndex(c => c.Camera == Generator.Cameras.CurrentCamera());
		i = (i + (previous ? cameras.Count - 1 : 1)) % cameras.Count;
		Generator.Cameras.EnableCamera(cameras[i].Name);
	}

	void Update()
	{
		if (initialised)
			inputController.ManualUpdate(this);
	}

	void FixedUpdate()
	{
		if (initialised)
			inputController.ManualFixedUpdate(this);
	}
}
