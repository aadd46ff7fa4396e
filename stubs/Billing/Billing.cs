// Stand-in for the app store billing service (Google Play in-app billing; no store here): it answers unpaid - nothing purchased,
// no subscription - unless a test's own call sets a purchase or a subscription. A subscription request prints a line and buys nothing.
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
	static List<string> purchased = new List<string>();
	static bool subscribed;

	public static bool IsPurchased(string purchaseId)
	{
		return purchaseId != null && purchased.Contains(purchaseId);
	}

	public static bool IsSubscribed()
	{
		return subscribed;
	}

	// The store's subscription flow: the child's parent would pay there; the stand-in does not.
	public static void RequestSubscription()
	{
		Debug.Log("billing: subscription offered (store stand-in: not bought)");
	}

	// For tests: a purchase made in the store.
	public static void SetPurchased(string purchaseId)
	{
		if (!purchased.Contains(purchaseId))
			purchased.Add(purchaseId);
	}

	// For tests: a subscription bought in the store.
	public static void SetSubscribed(bool value)
	{
		subscribed = value;
	}

	// For tests: back to unpaid.
	public static void Reset()
	{
		purchased.Clear();
		subscribed = false;
	}
}
