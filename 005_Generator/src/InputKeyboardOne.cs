/*
 * Keyboard input that, on key release, toggles pause, moves to the next camera or respawns the
 * car.
 */
using UnityEngine;


public class InputKeyboardOne : InputBase {

	public InputKeyboardOne() : base()
	{
		isBase = false;
	}
	
	public override void ManualUpdate(CarController t) 
	{
		if ( Input.GetKeyUp("escape") )
		{
			GameModeMachine.Pause(!GameModeMachine.IsPaused);
		}
        if (Input.GetButtonUp("Camera"))
        {
			t.NextCamera(false);
        }
    	if (Input.GetButtonUp("Respawn"))
        {
			t.Respawn();
        }
	}
}
