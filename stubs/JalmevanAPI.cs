// Stand-in for the JalmevanAPI billing and ads framework. Billing answers unpaid, so no purchase runs a product's
// OnPurchaseSucceed: only a test's own call does. RemoveAdvertisement turns the ads off from then on.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace JalmevanAPI
{
	public static class Purchaser
	{
		public static bool adsRemoved;

		public static void RemoveAdvertisement()
		{
			adsRemoved = true;
			Debug.Log("[Ads] removed");
		}

		public static bool BuyProduct(ProductData product)
		{
			Debug.Log("[Billing] " + product.name + ": unpaid");
			return false;
		}
	}
}

public class ProductData
{
	public string name;
	public ProductType type;
	public string androidId;
	public string iosId;
	public Action OnPurchaseSucceed;
	public Action OnPurchaseFailed;

	public ProductData(string name, ProductType type, string androidId, string iosId, Action onPurchaseSucceed, Action onPurchaseFailed)
	{
		this.name = name;
		this.type = type;
		this.androidId = androidId;
		this.iosId = iosId;
		OnPurchaseSucceed = onPurchaseSucceed;
		OnPurchaseFailed = onPurchaseFailed;
	}
}
