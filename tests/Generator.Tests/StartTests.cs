/*
 * Cover the game mode machine: the first-launch performance check and the quality defaults kept in
 * a prefs file, pausing, switching modes, and delayed calls that run on the game clock.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	class CountingPausable : Pausable
	{
		public int paused, unpaused;
		public override void OnPause() { paused++; }
		public override void OnUnpause() { unpaused++; }
	}

	class LoggingMode : GameMode
	{
		public string log = "";
		public override void Enter() { log += "enter "; }
		public override void Leave() { log += "leave "; }
		public override void Update() { log += "update "; }
	}

	[Fact]
	public void FirstLaunchChecksPerformanceAndSetsQualityDefaultsLaterLaunchDoesNot()
	{
		// Each run gets its own prefs file, which the second Reset reuses, so the second launch
		// sees the flag the first one stored.
		string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		Engine.Reset(prefs);
		Scene.ForgetTrucks();
		Engine.DeltaTime = 0.05f;
		new GameObject("Game").AddComponent<GameModeMachine>();
		Engine.Run(3.5f);
		// Frames of 0.05 seconds give 20 fps, and that tier's defaults are Simple shadows and Low
		// physics.
		Assert.Equal(20f, PerformanceChecker.MedianFPS, 2);
		Assert.Equal(1, PlayerPrefs.GetInt("PERFORMANCE_CHECKED"));
		Assert.Equal(Quality.ShadowQuality.Simple, Quality.Shadow);
		Assert.Equal(Quality.PhysicsQuality.Low, Quality.Physics);

		Engine.Reset(prefs);
		new GameObject("Game").AddComponent<GameModeMachine>();
		Engine.Run(3.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("PERFORMANCE_CHECKED"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Setting default"));
	}

	[Fact]
	public void PauseStopsTheClockAndTellsEveryPausable()
	{
		Engine.Reset();
		UiScene.Machine(null);
		CountingPausable a = new GameObject("A").AddComponent<CountingPausable>(), b = new GameObject("B").AddComponent<CountingPausable>();
		Engine.Frames(2);
		// While paused, Time.time stays the same across five frames.
		GameModeMachine.Pause(true);
		float paused = Time.time;
		Engine.Frames(5);
		Assert.True(GameModeMachine.IsPaused);
		Assert.Equal(paused, Time.time);
		GameModeMachine.Pause(false);
		Engine.Frames(5);
		Assert.False(GameModeMachine.IsPaused);
		Assert.True(Time.time > paused);
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { a.paused, b.paused, a.unpaused, b.unpaused });
	}

	[Fact]
	public void ModeIsLeftEnteredAndUpdatedEachFrame()
	{
		Engine.Reset();
		GameModeMachine machine = UiScene.Machine(null);
		Assert.Same(machine, GameModeMachine.Instance);
		LoggingMode first = new LoggingMode();
		machine.Mode = first;
		Engine.Frames(2);
		GameModeDrag drag = new GameModeDrag();
		machine.Mode = drag;
		// Setting Mode leaves the old mode and enters the new one, and the machine updates the
		// current mode once per frame.
		Assert.Equal("enter update update leave ", first.log);
		Assert.Same(drag, GameModeDrag.Instance);
		machine.Mode = new GameModeGarage();
		Assert.Null(GameModeDrag.Instance);
	}

	[Fact]
	public void DelayedCallsRunWhenDueOnTheGameClockInTimeOrderAndCallsAddedMeanwhileWait()
	{
		Engine.Reset();
		Engine.DeltaTime = 0.1f;
		UiScene.Machine(null);
		string log = "";
		Delayed.Add(() => log += "b", 0.25f, "StartTests");
		// This call schedules c with zero delay while the delayed calls are being run.
		Delayed.Add<string>(s => { log += s; Delayed.Add(() => log += "c", 0f, "StartTests"); }, "a", 0.15f, "StartTests");
		Delayed.Add(() => log += "x", 0.1f, "Cancelled");
		Delayed.RemoveAll("Cancelled");
		GameModeMachine.Pause(true);
		// Paused frames do not advance the game clock.
		Engine.Frames(3);
		GameModeMachine.Pause(false);
		// Two frames of 0.1 seconds bring the clock to 0.2. At that point a (due at 0.15) runs and
		// b (due at 0.25) waits. c, which was added during a's run, does not run in the same pass.
		Engine.Frames(2);
		Assert.Equal("a", log);
		// At 0.3 both c and b are due, and they run in time order with c first.
		Engine.Frame();
		Assert.Equal("acb", log);
	}
}
