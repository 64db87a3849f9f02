/*
 * Keeps one shared progress panel behind static members: Create builds it on first call and resets
 * bar and text, and Progress and Message then act on that panel, so Create must run first.
 */
using System;
using UnityEngine;


public class UIProgress : MonoBehaviour 
{
	[SerializeField] private UIProgressBar	progressBar;
	[SerializeField] private SpriteText		message;
	
	private static	UIProgress	instance	= null;
	
	
	public static float Progress 
	{
		get { return instance.progressBar.Value; }
		set { instance.progressBar.Value = value; }
	}
	
	public static string Message 
	{
		set { instance.message.Text = value; }
	}
	
	
	// -------------------------------------------------------------------
	// PUBLIC API
	
	public static void Create(string message) 
	{
		// Repeat calls reuse the panel.
		if (instance == null) 
		{
			instance		                    = Generator.UI.CreateImmediate("ui_progress", "ui_progress", "ui_progress", null, Vector3.zero, Quaternion.identity).GetComponent<UIProgress>();
		}
		
		UIProgress.Progress	= 0.0f;
		
		instance.message.Text = message;
	}
	
}
