/*
 * Holds one input snapshot: fourteen button flags as bools and two joysticks as X/Y doubles; being
 * a struct, it is copied on assignment.
 */
using UnityEngine;

public struct CBPDeviceControlState
{
	public bool arrowUp;
	public bool arrowLeft;
	public bool arrowDown;
	public bool arrowRight;
	public bool buttonX;
	public bool buttonY;
	public bool buttonA;
	public bool buttonB;
	public bool buttonSelect;
	public bool buttonStart;
	public bool buttonL1;
	public bool buttonL2;
	public bool buttonR1;
	public bool buttonR2;
	public double leftJoystickX;
	public double leftJoystickY;
	public double rightJoystickX;
	public double rightJoystickY;
}
