/*
 * Menu screen that shows a text message through its Message property and ignores language updates.
 */
using UnityEngine;

public class UILocked : Menu
{
	public SpriteText message;

	public string Message
	{
		get { return message.Text; }
		set { message.Text = value; }
	}

	void Start ()
	{
		base.Start ();
	}
	
	public override void OnUpdateLanguage ()
	{
	}

}
