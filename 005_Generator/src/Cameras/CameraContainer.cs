using UnityEngine;

/// <summary>
/// A registered camera with its name, owner and whether the player may switch to it.
/// </summary>
public class CameraContainer
{
	private UnityEngine.Object owner;
	private CameraBase camera;
	private string name;
	private bool playerCanUse;

	public CameraContainer(UnityEngine.Object owner, CameraBase cam, string name, bool playerCanUse)
	{
		this.owner = owner;
		this.camera = cam;
		this.name = name;
		this.playerCanUse = playerCanUse;
	}

	public CameraBase Camera
	{
		get { return camera; }
	}

	public string Name
	{
		get { return name; }
	}

	public UnityEngine.Object Owner
	{
		get { return owner; }
	}

	public bool PlayerCanUse
	{
		get { return playerCanUse; }
	}
}
