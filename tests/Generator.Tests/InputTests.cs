/*
 * Checks that the player truck reacts to keys and buttons only while initialised. Escape toggles
 * pause, Camera switches between two static cameras, and Respawn puts the truck back at its spawn
 * point. Truck resets the engine and the truck list, then creates truck 1 at (0, 0, 5).
 */
using System;
using Generator;
using UnityEngine;
using Xunit;

public class InputTests
{
	/// <summary>
	/// Holds the input for one frame and releases it on the next.
	/// </summary>
	static void Tap(Action<bool> hold)
	{
		hold(true);
		Engine.Frame();
		hold(false);
		Engine.Frame();
	}

	static CarController Truck()
	{
		Engine.Reset();
		Scene.ForgetTrucks();
		GameEntities.TruckInfo info;
		Database.Truck(1, out info);
		return Trucks.Create("player", info, new Vector3(0, 0, 5), Quaternion.identity, null, 1);
	}

	[Fact]
	public void KeyboardPausesSwitchesCameraAndRespawnsTheTruck()
	{
		CarController truck = Truck();
		Cameras.ClearAll();
		CameraBase first = Cameras.CreateStatic("first", truck, null, 60, false, 5, true);
		CameraBase second = Cameras.CreateStatic("second", truck, null, 60, false, 5, true);
		Cameras.EnableCamera("first");
		truck.Initialise(false, false, null);

		Tap(held => Input.SetKey("escape", held));
		Assert.True(GameModeMachine.IsPaused);
		Tap(held => Input.SetKey("escape", held));
		Assert.False(GameModeMachine.IsPaused);

		Tap(held => Input.SetButton("Camera", held));
		Assert.Same(second, Cameras.CurrentCamera());
		Tap(held => Input.SetButton("Camera", held));
		// The two cameras alternate, so a second press returns to the first.
		Assert.Same(first, Cameras.CurrentCamera());

		truck.transform.position = new Vector3(40, 3, 0);
		truck.rigidbody.velocity = Vector3.one;
		Tap(held => Input.SetButton("Respawn", held));
		Assert.Equal(new Vector3(0, 0, 5), truck.transform.position);
		// Respawn restores the position the truck was created at and clears its velocity.
		Assert.Equal(Vector3.zero, truck.rigidbody.velocity);
	}

	[Fact]
	public void OnlyAnInitialisedTruckTakesKeys()
	{
		CarController truck = Truck();
		// The truck has not been initialised yet, so escape does not pause.
		Tap(held => Input.SetKey("escape", held));
		Assert.False(GameModeMachine.IsPaused);
		truck.Initialise(false, false, null);
		truck.DeInitialise();
		Tap(held => Input.SetKey("escape", held));
		Assert.False(GameModeMachine.IsPaused);
	}
}
