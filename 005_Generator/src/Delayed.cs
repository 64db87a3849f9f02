using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Calls made later on the game clock, each under a tag so a group can be cancelled. Update,
/// run each frame by GameModeMachine, makes the due calls in order of their time; a call added
/// while they run waits for the next frame.
/// </summary>
public static class Delayed
{
	class Call
	{
		public Action action;
		public float time;
		public string tag;
	}

	static List<Call> calls = new List<Call>();

	public static void Add(Action action, float delay, string tag)
	{
		calls.Add(new Call { action = action, time = Time.time + delay, tag = tag });
	}

	public static void Add<T>(Action<T> action, T arg, float delay, string tag)
	{
		Add(delegate() { action(arg); }, delay, tag);
	}

	public static void RemoveAll(string tag)
	{
		calls.RemoveAll(c => c.tag == tag);
	}

	public static void Update()
	{
		List<Call> due = calls.Where(c => c.time <= Time.time).OrderBy(c => c.time).ToList();
		foreach (Call c in due)
		{
			// A call removed by an earlier one in this run is skipped.
			if (calls.Remove(c))
				c.action();
		}
	}
}
