// Stand-in for the app store's purchase plug-in: a purchase prints its request and answers unpaid
// unless a test has marked the product paid with SetPaid (nothing in the game or host calls it).
using System;
using System.Collections.Generic;

public static class Store
{
	static readonly HashSet<string> paid = new HashSet<string>();

	/// <summary>
	/// Purchases asked for, and the last product id asked for.
	/// </summary>
	public static int count;
	public static string lastProductId;

	/// <summary>
	/// Asks the store to buy the product; true when it was paid.
	/// </summary>
	public static bool Purchase(string productId)
	{
		count++;
		lastProductId = productId;
		bool result = productId != null && paid.Contains(productId);
		UnityEngine.Engine.Out.WriteLine("[store] Purchase " + productId + (result ? " paid" : " unpaid"));
		return result;
	}

	/// <summary>
	/// For tests only: whether a purchase of the product is answered as paid.
	/// </summary>
	public static void SetPaid(string productId, bool isPaid)
	{
		if (isPaid)
		{
			paid.Add(productId);
		}
		else
		{
			paid.Remove(productId);
		}
	}
}
