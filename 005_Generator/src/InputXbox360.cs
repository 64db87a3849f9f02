/*
 * InputBase subclass that adds nothing; all behaviour is inherited.
 */
using UnityEngine;

public class InputXbox360 : InputBase {

	public InputXbox360() : base()
	{
	}
}
