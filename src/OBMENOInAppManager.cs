/*
 * Runs Google in-app billing: Start initializes it with the configured key, attaches handlers to
 * the billing events and queries inventory for every configured SKU. A successful purchase is
 * consumed right away, and only a confirmed consume passes it to OBMENOInApps.purchaseSucessEvent,
 * which grants the reward. Each inventory query also consumes every item already owned, so earlier
 * unconsumed purchases get granted then, and a failed purchase starts a new query. storeProducts
 * keeps the SKU details from the latest successful query.
 */
using UnityEngine;
using System.Collections.Generic;

public class OBMENOInAppManager : MonoBehaviour
{
	/// <summary>
	/// Null until the first successful inventory query; each later success replaces it.
	/// </summary>
	public static List<GoogleSkuInfo> storeProducts;

	void Start ()
	{
		// With no key, init is skipped but the handlers are still attached and the query still
		// sent.
		if (!string.IsNullOrEmpty (OBMENOInApps.Instance.key)) {
			GoogleIAB.init (OBMENOInApps.Instance.key);
		}

		// listen for key events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// prepare all the items available for sale
		GoogleIAB.queryInventory (OBMENOInApps.Instance.allSkus);
		print ("InApp initialize the store");
	}

	void billingSupportedEvent ()
	{
		Debug.Log("InApp billingSupportedEvent");
	}

	void billingNotSupportedEvent (string error)
	{
		Debug.Log ("InApp billingNotSupportedEvent: " + error);
	}

	void purchaseSucceededEvent (GooglePurchase purchase)
	{
		Debug.Log ("InApp purchased Item=" + purchase.productId);
		// Consuming is what leads to the reward; the grant waits for
		// consumePurchaseSucceededEvent.
		GoogleIAB.consumeProduct (purchase.productId);
	}
	
	void purchaseFailedEvent (string error, int response)
	{
		Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
		// A new query finds any bought but unconsumed item, which then gets consumed and granted.
		GoogleIAB.queryInventory (OBMENOInApps.Instance.allSkus);
	}

	void queryInventoryFailedEvent (string error)
	{
	
	}

	void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		storeProducts = skus;
		Debug.Log (string.Format ("queryInventorySucceededEvent.=="));

		Prime31.Utils.logObject (purchases);
		Prime31.Utils.logObject (skus);

		// Owned items left over from earlier are consumed here, which in turn grants their
		// rewards.
		foreach (var ownedItem in purchases) {
			Debug.Log ("InApp found owned Item Warning..###" + ownedItem.productId);
			GoogleIAB.consumeProduct (ownedItem.productId);
		}

		foreach (var product in skus) {
			Debug.Log ("InApp found items and price =" + product.price);				
		}
	}

	void consumePurchaseSucceededEvent (GooglePurchase purchase)
	{
		Debug.Log ("consumePurchaseSucceededEvent: " + purchase.productId);
		OBMENOInApps.Instance.purchaseSucessEvent (purchase);
	}

	void consumePurchaseFailedEvent (string error)
	{
		Debug.Log ("consumePurchaseFailedEvent: " + error);
	}
}
