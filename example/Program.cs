/*
 * Runs three demos in turn, each starting with Engine.Reset. The controller demo builds the
 * objects CharacterMovement looks up by name, drives MogaInput through connected and released
 * states, and prints light, model and part poses. The library run calls quality defaults, profile
 * cash, a receipt parser and an interstitial ad. The game run launches GameModeMachine twice on
 * one prefs file, then pauses and resumes it.
 */
extern alias P001;
using System;
using GameEntities;
using IAPC.Metro.Core;
using IAPC.Metro.Util;
using UnityEngine;
using UNITYWP8;

// The host's part: builds the scenes the parts expect, runs frames, and calls into the library parts.
static class Program
{
	static void Main()
	{
		RunControllerDemo();
		RunLibraries();
		RunGame();
	}

	// The controller demo scene (002): the named models and parts CharacterMovement finds, the light, the
	// detecting plane, and MogaInput beside CharacterMovement.
	static void BuildControllerScene()
	{
		new GameObject("Directional light").AddComponent<Light>();
		new GameObject("Detecting").AddComponent<MeshRenderer>();
		Model("Controller_Model", "A", "B", "X", "Y", "Start", "Select", "Left_Stick", "Right_Stick", "LeftNubOrigin", "RightNubOrigin", "Left_Trigger", "Right_Trigger");
		Model("Controller_Model_Pro", "A_Pro", "B_Pro", "X_Pro", "Y_Pro", "Start_Pro", "Select_Pro", "Left_Nub_Pro", "Right_Nub_Pro", "DPadX", "DPadY", "L1_Pro", "R1_Pro", "L2_Pro", "R2_Pro");
		GameObject demo = new GameObject("Demo");
		demo.AddComponent<MogaInput>();
		demo.AddComponent<CharacterMovement>();
	}

	/// <summary>
	/// Gives the model a Rigidbody and one empty child per part name; later lookups find these
	/// parts by name, so the names must match exactly.
	/// </summary>
	static void Model(string name, params string[] parts)
	{
		GameObject model = new GameObject(name);
		model.AddComponent<Rigidbody>();
		foreach (string part in parts)
			new GameObject(part).transform.parent = model.transform;
	}

	static void RunControllerDemo()
	{
		Engine.Reset();
		BuildControllerScene();
		// MogaInput state is still 0 here, not ACTION_STATE_CONNECTED, so this printout shows the
		// scene with no controller.
		Engine.Frames(10);
		Console.WriteLine("no controller: light {0}, detecting plane shown {1}",
			GameObject.Find("Directional light").light.intensity, GameObject.Find("Detecting").renderer.enabled);

		// These static setters act on the MogaInput that woke last, the one on Demo, so they must
		// come after BuildControllerScene.
		MogaInput.SetState((int)MogaMotionStates.ACTION_STATE_CONNECTED);
		MogaInput.SetSupportedVersion((int)MogaSupportedControllers.APP_MOGAPRO_SUPPORT);
		// 96 is the device key code the printout calls A; it counts only if a Unity key was mapped
		// to it through RegisterInputKey.
		MogaInput.SetKey(96, true);
		MogaInput.SetAxis((int)MogaMotionAxis.AXIS_X, 1);
		MogaInput.SetAxis((int)MogaMotionAxis.AXIS_RTRIGGER, 0.6f);
		Engine.Frames(30);
		Console.WriteLine("MOGA Pro connected, A held, left stick right, right trigger 0.6, for 30 frames:");
		// GameObject.Find only returns active objects, so a non-null result means that model is
		// shown.
		Console.WriteLine("  Pro model shown {0}, standard model shown {1}, light {2}",
			GameObject.Find("Controller_Model_Pro") != null, GameObject.Find("Controller_Model") != null,
			GameObject.Find("Directional light").light.intensity);
		PrintParts("  ");

		// Releases the key and zeroes both axes, then one frame lets the parts react to the
		// release.
		MogaInput.SetKey(96, false);
		MogaInput.SetAxis((int)MogaMotionAxis.AXIS_X, 0);
		MogaInput.SetAxis((int)MogaMotionAxis.AXIS_RTRIGGER, 0);
		Engine.Frame();
		PrintParts("released: ");
	}

	static void PrintParts(string heading)
	{
		// DeltaAngle(0, x) turns a 0–360 Euler angle into the range -180 to 180, so 350 prints as
		// -10.0.
		Console.WriteLine(heading + "A_Pro at z {0:F2}, Left_Nub_Pro turned {1:F1} deg, R2_Pro turned {2:F1} deg",
			Part("A_Pro").localPosition.z, Mathf.DeltaAngle(0, Part("Left_Nub_Pro").localEulerAngles.y),
			Mathf.DeltaAngle(0, Part("R2_Pro").localEulerAngles.z));
	}

	static Transform Part(string name)
	{
		// Throws a NullReferenceException when the part is missing or inactive, because Find
		// returns null.
		return GameObject.Find(name).transform;
	}

	static void RunLibraries()
	{
		Engine.Reset();
		P001::Quality.SetDefaults(5f);
		P001::QualitySettingsCollection quality = P001::Quality.CurrentSettings();
		Console.WriteLine("001 quality at 5 fps: shadows {0}, physics {1}, effects {2}; screen {3}x{4}",
			quality.shadowQuality, quality.physicsQuality, quality.effectsQuality, Screen.width, Screen.height);
		Console.WriteLine("001 device id: " + P001::UnitySystemInfo.deviceUniqueIdentifier);
		Console.WriteLine("001 Bladepad: " + P001::Bladepad.instance.status);

		// Spends 1500 from a balance of 1000, so the printout shows how AddCash handles going
		// below zero.
		LevelInfo level = new LevelInfo { minSplit = new float[] { 2.1f, 3.4f, 4.0f } };
		Profile profile = new Profile { cash = 1000 };
		profile.AddCash(-1500);
		Console.WriteLine("003 min drag time {0}, truck cost {1}, cash after spending 1500 of 1000: {2}",
			level.MinDragTime, new TruckInfo { cost = 12500 }.Cost, profile.cash);

		IAPCrossMetro store = IAPCrossMetro.Instance;
		PurchaseTemplate.ReceiptParser receipt = new PurchaseTemplate.ReceiptParser(
			"<Receipt><ProductReceipt ProductId=\"coins\" ProductType=\"Consumable\" PurchasePrice=\"$0.99\" /></Receipt>");
		Console.WriteLine("004 licence for coins active: {0}; receipt: {1} {2} {3}",
			store.IsProductLicenceActive("coins"), receipt.ProductId, receipt.ProductType, receipt.PurchasePrice);

		WP8Admob ad = new WP8Admob("ad-unit", () => Console.WriteLine("006 ad received"), () => Console.WriteLine("006 ad dismissed"), null, true);
		ad.RequestInterstitial();
		ad.ShowInterstial();
	}

	// The game (005): the scene object holding GameModeMachine, on a first launch and on a later one.
	static void RunGame()
	{
		// The prefs file is deleted once before the loop, so launch 1 starts with no saved prefs
		// and launch 2 reads what launch 1 saved.
		string prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "example-playerprefs.json");
		System.IO.File.Delete(prefs);
		for (int launch = 1; launch <= 2; launch++)
		{
			Engine.Reset(prefs);
			new GameObject("GameModeMachine").AddComponent<GameModeMachine>();
			Engine.Run(5f);
			Console.WriteLine("005 launch {0}: performance checks run {1}, median {2:F0} fps, shadows {3}, effects {4}, trucks left {5}",
				launch, PlayerPrefs.GetInt("PERFORMANCE_CHECKED", 0), PerformanceChecker.MedianFPS,
				Quality.Shadow, Quality.Effects, UnityEngine.Object.FindObjectsOfType(typeof(CarController)).Length);
		}
		GameModeMachine.Pause(true);
		// The Time.time difference over one second of running shows whether the pause stopped the
		// game clock.
		float before = Time.time;
		Engine.Run(1f);
		Console.WriteLine("005 paused: clock moved {0:F2} s in one second, paused {1}", Time.time - before, GameModeMachine.IsPaused);
		GameModeMachine.Pause(false);
		Engine.Run(1f);
		Console.WriteLine("005 unpaused: clock at {0:F2} s", Time.time);
	}
}
