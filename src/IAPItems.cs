/*
 * Holds a static table of purchasable products and attaches purchase-success callbacks to entries
 * by array index, so InitAction depends on the order of productList.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class IAPItems
{
	public IAPItems()
	{
		
	}

	public static void InitAction()
	{
		// On success, the non-consumable first entry logs and then calls RemoveAdvertisement.
		productList[0].OnPurchaseSucceed = delegate
		{
			Log("Success purchasing remove ads item.\nNow block the ads");
			JalmevanAPI.Purchaser.RemoveAdvertisement();
		};
		productList[1].OnPurchaseSucceed = delegate
		{
			Log("Success purchasing coin pack 1.\nNow give the player some coins");
		};
	}

	private static void Log(string message)
	{
		// A fixed prefix marks these messages in the Unity console.
		Debug.Log("[Purchaser] " + message);
	}

	/// <summary>
	/// Reordering these entries changes which callbacks InitAction attaches to them.
	/// </summary>
	public static ProductData[] productList = new ProductData[]{
		new ProductData("Remove Ads", ProductType.NonConsumable, "com.oblabex.gumballmachinesurpriseeggs.removeads", "com.oblabex.gumballmachinesurpriseeggs.removeads", null, null),
		new ProductData("Product 1 Name", ProductType.Consumable, "com.sydano.yourgamename.product1", "com.sydano.yourgamename.product1iOS", null, null),
		new ProductData("Product 2 Name", ProductType.Consumable, "com.sydano.yourgamename.product2", string.Empty, null, null)
	};
}
