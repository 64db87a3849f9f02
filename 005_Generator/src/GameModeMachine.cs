using System.Collections;
using UnityEngine;

/// <summary>
/// The game's start: the scene object that owns the current game mode, pauses the game and each
/// frame runs what nothing else runs (Delayed calls, timers and cameras, the mode). On the first
/// launch it measures the frame rate and sets the quality defaults from it.
/// </summary>
public class GameModeMachine : MonoBehaviour
{
	public static GameModeMachine Instance;

	GameMode mode;

	/// <summary>
	/// Setting a mode leaves the old one and enters the new one.
	/// </summary>
	public GameMode Mode
	{
		get { return mode; }
		set
		{
			if (mode != null)
				mode.Leave();
			mode = value;
			if (mode != null)
				mode.Enter();
		}
	}

	/// <summary>
	/// The game is paused while the clock is stopped.
	/// </summary>
	public static bool IsPaused
	{
		get { return Time.timeScale == 0f; }
	}

	/// <summary>
	/// Stops or restarts the game clock and tells every Pausable in the scene.
	/// </summary>
	public static void Pause(bool pause)
	{
		Time.timeScale = pause ? 0f : 1f;
		foreach (Pausable p in FindObjectsOfType(typeof(Pausable)))
		{
			if (pause)
				p.OnPause();
			else
				p.OnUnpause();
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// PERFORMANCE_CHECKED counts the checks run; only the first launch has none.
		if (PlayerPrefs.GetInt("PERFORMANCE_CHECKED", 0) == 0)
			StartCoroutine(CheckPerformance());
	}

	IEnumerator CheckPerformance()
	{
		yield return StartCoroutine(PerformanceChecker.TestPerformance());
		Quality.SetDefaults(PerformanceChecker.MedianFPS);
		PlayerPrefs.Save();
	}

	void Update()
	{
		Delayed.Update();
		Generator.Global.ManualUpdate();
		if (mode != null)
			mode.Update();
	}
}
