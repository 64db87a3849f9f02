using UnityEngine;

/// <summary>
/// The upgrade parts fitted to a truck.
/// </summary>
public class TruckUpgrades : MonoBehaviour
{
	public GameObject[] parts;

	/// <summary>
	/// Shows the upgrade parts when fitted, hides them otherwise (a stock truck).
	/// </summary>
	public void Initialise(bool fitted)
	{
		foreach (GameObject part in parts)
			part.SetActive(fitted);
	}
}
