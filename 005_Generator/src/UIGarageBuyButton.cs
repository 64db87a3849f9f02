/*
 * Buy panel for a garage upgrade part. Its back button or the escape key clears all objects of
 * type "upgrade_part" and hides the panel.
 */
using UnityEngine;

public class UIGarageBuyButton : Menu
{
    public SpriteText part;
    public SpriteText power;
    public SpriteText inapp;
    public SpriteText ingame;
	public UIButton3D back;
	public UIButton3D buy;
    public UIButton3D inappButton;
	
    public GameObject loadedObject;
    public Transform objectPosition;
    public float objectScale;

    public UIAnimation inGameError;

	private void Awake()
	{
		this.back.SetInputDelegate(this.BackDelegate);
	}
	
	private void BackDelegate(ref POINTER_INFO ptr)
	{
		// Only taps act; all other pointer events are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
            Generator.Objects.ClearAllFromType("upgrade_part");
			this.Visibility = false;
		}
	}

    protected override void OnEscapeKey()
    {
        // Escape builds a tap so it follows exactly the same path as tapping back.
        POINTER_INFO ptr = new POINTER_INFO();

        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;

        this.BackDelegate(ref ptr);
    }
}
