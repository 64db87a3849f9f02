// Stand-in for the platform store's billing service (the app store that sells in-app products):
// a purchase answers unpaid unless a test's own call sets Paid.
using System;

public static class Billing
{
	/// <summary>
	/// What the store answers; false (unpaid) unless a test sets it.
	/// </summary>
	public static bool Paid = false;

	/// <summary>
	/// Asks the store for the product and hands its answer to done.
	/// </summary>
	public static void Purchase(string productId, Action<string, bool> done)
	{
		done(productId, Paid);
	}
}
