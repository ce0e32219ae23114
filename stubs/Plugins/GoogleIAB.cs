// Stand-in for the Prime31 Google In-App Billing plug-in; NOT the real billing service: no store, nothing is paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Billing calls. Every answer is synchronous and, unless a test called answerPaidForTests(true),
/// unpaid: a purchase fails through purchaseFailedEvent.
/// </summary>
public static class GoogleIAB
{
	static bool answerPaid;
	static readonly List<string> owned = new List<string> ();

	/// <summary>
	/// For tests only (nothing in the game or the host calls it): with true, purchases succeed and
	/// are owned until consumed. Either way, purchases still owned are forgotten.
	/// </summary>
	public static void answerPaidForTests (bool paid)
	{
		answerPaid = paid;
		owned.Clear ();
	}

	public static void init (string publicKey)
	{
		Debug.Log ("billing started (stand-in, no store) with key " + publicKey);
	}

	/// <summary>Answers with no owned purchases and no sku infos: there is no store to price them.</summary>
	public static void queryInventory (string[] skus)
	{
		GoogleIABManager.raiseQueryInventorySucceeded (new List<GooglePurchase> (), new List<GoogleSkuInfo> ());
	}

	public static void purchaseProduct (string sku)
	{
		if (!answerPaid) {
			Debug.Log ("billing: purchase " + sku + " answered unpaid");
			GoogleIABManager.raisePurchaseFailed ("purchase of " + sku + " not paid (billing stand-in)", 1);
			return;
		}
		Debug.Log ("billing: purchase " + sku + " answered paid");
		owned.Add (sku);
		GoogleIABManager.raisePurchaseSucceeded (new GooglePurchase { productId = sku });
	}

	/// <summary>Succeeds for an owned purchase (which is then no longer owned), else fails.</summary>
	public static void consumeProduct (string sku)
	{
		if (owned.Remove (sku))
			GoogleIABManager.raiseConsumePurchaseSucceeded (new GooglePurchase { productId = sku });
		else
			GoogleIABManager.raiseConsumePurchaseFailed ("consume of " + sku + " failed: not owned");
	}
}

/// <summary>
/// Billing answers. Each is delivered only to handlers whose target is not a destroyed
/// UnityEngine.Object, so components of an earlier run get nothing.
/// </summary>
public static class GoogleIABManager
{
#pragma warning disable 67 // never raised by this stand-in
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore 67
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void raisePurchaseSucceeded (GooglePurchase purchase)
	{
		deliver (purchaseSucceededEvent, handler => handler (purchase));
	}

	internal static void raisePurchaseFailed (string error, int response)
	{
		deliver (purchaseFailedEvent, handler => handler (error, response));
	}

	internal static void raiseQueryInventorySucceeded (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		deliver (queryInventorySucceededEvent, handler => handler (purchases, skus));
	}

	internal static void raiseConsumePurchaseSucceeded (GooglePurchase purchase)
	{
		deliver (consumePurchaseSucceededEvent, handler => handler (purchase));
	}

	internal static void raiseConsumePurchaseFailed (string error)
	{
		deliver (consumePurchaseFailedEvent, handler => handler (error));
	}

	static void deliver<T> (T handlers, Action<T> call) where T : Delegate
	{
		if (handlers == null)
			return;
		foreach (Delegate handler in handlers.GetInvocationList ()) {
			UnityEngine.Object owner = handler.Target as UnityEngine.Object;
			if (!ReferenceEquals (owner, null) && owner == null)
				continue;
			call ((T)handler);
		}
	}
}

public class GooglePurchase
{
	public string productId { get; set; }

	public override string ToString ()
	{
		return "GooglePurchase productId: " + productId;
	}
}

public class GoogleSkuInfo
{
	public string price { get; set; }

	public override string ToString ()
	{
		return "GoogleSkuInfo price: " + price;
	}
}

namespace Prime31
{
	public static class Utils
	{
		/// <summary>Prints the object with Debug.Log; a list prints as [item, item].</summary>
		public static void logObject (object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string) {
				Debug.Log (obj);
				return;
			}
			StringBuilder text = new StringBuilder ("[");
			foreach (object item in items) {
				if (text.Length > 1)
					text.Append (", ");
				text.Append (item);
			}
			Debug.Log (text.Append ("]").ToString ());
		}
	}
}
