using UnityEngine;

/// <summary>
/// A game mode run by GameModeMachine: entered when it becomes the mode, updated each frame,
/// left when another mode replaces it.
/// </summary>
public class GameMode
{
	public virtual void Enter() {}

	public virtual void Leave() {}

	public virtual void Update() {}
}

/// <summary>
/// The drag race mode; Instance is the running one, dragInstance its race screen.
/// </summary>
public class GameModeDrag : GameMode
{
	public static GameModeDrag Instance;

	public UIDrag dragInstance;

	public override void Enter()
	{
		Instance = this;
	}

	public override void Leave()
	{
		Instance = null;
	}
}

/// <summary>
/// The garage mode.
/// </summary>
public class GameModeGarage : GameMode
{
	/// <summary>
	/// The store's answer to a purchase: a paid product is kept, and the wait message comes down
	/// either way.
	/// </summary>
	public void InAppPurchased(Store.PRODUCT_ID product, bool paid)
	{
		if (paid)
		{
			PlayerPrefs.SetInt(product.ToString(), 1);
			PlayerPrefs.Save();
		}
		Generator.UI.Info(string.Empty, string.Empty);
	}
}
