/*
 * Idle input with zeroed controls whose finalizer drops any event listeners.
 */
using UnityEngine;

public class InputNone : InputBase {
	public InputNone() : base()
	{
		Throttle = 0;
		Handbrake = 0;
		Steering = 0;
		isBase = true;
	}
	
	~InputNone()
	{
		inputEvent = null;
	}
}
