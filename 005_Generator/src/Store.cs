/// <summary>
/// In-app purchases, handed to the platform store.
/// </summary>
public static class Store
{
	public enum PRODUCT_ID
	{
		UNLOCK_EVERYTHING
	}

	public delegate void OnPurchased(PRODUCT_ID product, bool paid);

	public static void PurchaseProduct(PRODUCT_ID product, OnPurchased callback, bool consumable)
	{
		Billing.Purchase(product.ToString(), delegate(string id, bool paid) { callback(product, paid); });
	}
}
