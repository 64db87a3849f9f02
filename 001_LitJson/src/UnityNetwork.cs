using UnityEngine;

/// <summary>
/// This machine's addresses as the engine's network layer reports them.
/// </summary>
public static class UnityNetwork
{
	public static string ipAddress
	{
		get { return Network.player.ipAddress; }
	}

	public static string externalIP
	{
		get { return Network.player.externalIP; }
	}
}
