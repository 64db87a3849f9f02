/*
 * Holds one car's control values, such as throttle, steering, braking, handbrake and rear
 * steering, which subclasses set and other code reads through properties. Listeners subscribe with
 * AddInputDelegate, and subclasses report key events to them through RaiseInputEvent. The Manual*
 * update hooks and the gizmo hooks are empty virtuals that a caller drives, passing the car in.
 * The base Initialise only sets isInit.
 */
using UnityEngine;

public class InputBase {
	
	public enum InputKeyboardController
	{
		One,
		Two
	}
	
	public delegate void InputEventDelegate(KeyCode key, InputEvent evt);
	protected InputEventDelegate inputEvent;
	
	public enum InputEvent
    {
        None = 0,
        Pressed = 1,
        Released = 2,
        Pressing = 3
    }
	
	protected float throttle = 0f;			// 0 -> 1
	protected float steering = 0f;			// -1 -> 1
	protected float handbrake = 0f;			// 0 -> 1
	protected float rearSteering = 0f;		// -1 -> 1
	protected float braking = 0f;			// 0 -> 1
	protected float trackPercentage = 0f;	// Takes into account current track and current race, between 0 and 1
	protected float trackLength;			// The meters of the track we're on

	protected bool isAI;
	/// <summary>
	/// Starts true; InputKeyboardOne clears it and InputNone sets it true again.
	/// </summary>
	protected bool isBase = true;
	/// <summary>
	/// Starts blocked until some caller clears it through the Blocked property.
	/// </summary>
	protected bool blocked = true;
	
	public bool isInit = false;
	public RacingLine racingLine;
	
	public float RawThrottle{get;set;}
	public RacingLine RacingLine {get{return racingLine;}}
	
	public float TrackPercentage{get{return trackPercentage;}}
	public bool IsBase {get{return isBase;}set{isBase = value;}}
	public bool IsAI{get{return isAI;}}
	public float TrackLength{get{return trackLength;}}
	public bool Blocked{get{return blocked;}set{blocked = value;}}
	
	// Base class for the input
	public float Throttle{
		get{ return throttle;}
		set{ throttle = value;}
	}
	public float Steering{
		get{ return steering;}
		set{ steering = value;}
	}
	public float RearSteering{
		get{ return rearSteering;}
		set{ rearSteering = value;}
	}
	public float Braking{
		get{ return braking;}
		set{ braking = value;}
	}
	public float Handbrake{
		get{ return handbrake;}
		set{ handbrake = value;}
	}
	public void AddInputDelegate(InputEventDelegate inputDelegate)
	{
		// Delegates combine, so adding the same handler twice makes it run twice per event.
		inputEvent += inputDelegate;
	}
	
	protected void RaiseInputEvent(KeyCode key, InputEvent evt)
	{
		// The field stays null until a listener is added, so raising with none is a no-op.
		if(inputEvent != null)
			inputEvent(key, evt);
	}
		
	public virtual void Initialise(CarController t)
	{
		// Overrides that skip the base call leave isInit false.
		isInit = true;
	}

	public virtual void DeInitialise(CarController t)
	{	
	}
	
	/// Misc
	
	public virtual void ManualFixedUpdate(CarController t){}
	
	public virtual void ManualUpdate(CarController t){}
	
	public virtual void ManualSlowUpdate(CarController t){}
	
	public virtual void ManualAIUpdate(CarController t){}

	// OnDrawGizmosSelected
	public virtual void OnDrawGizmosSelected(){}
	
	public virtual void OnDrawGizmos(){}
	
}
