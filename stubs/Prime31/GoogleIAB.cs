// Stand-in for Prime31's Google billing plug-in (Android). Billing is supported, the inventory holds
// no purchase, and every purchase answers failed (unpaid), unless a test's own call to
// GoogleIAB.succeedNextPurchaseForTest has said that the next one succeeds. Everything is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public string purchaseToken;
	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void Raise(Action a) { Engine.Later(a); }
	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void InventoryQueried(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string e) { if (purchaseFailedEvent != null) purchaseFailedEvent(e); }
	internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void ConsumeFailed(string e) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }

	internal static void Clear()
	{
		billingSupportedEvent = null; billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
		purchaseCompleteAwaitingVerificationEvent = null; purchaseSucceededEvent = null; purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
	}
}

public static class GoogleIAB
{
	static readonly List<GooglePurchase> s_Owned = new List<GooglePurchase>();
	static bool s_NextPurchaseSucceeds;

	static GoogleIAB()
	{
		Engine.resetting += () => { s_Owned.Clear(); s_NextPurchaseSucceeds = false; GoogleIABManager.Clear(); };
	}

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void succeedNextPurchaseForTest() { s_NextPurchaseSucceeds = true; }

	public static void init(string publicKey)
	{
		Engine.Log("GoogleIAB.init");
		// This stub always reports billing supported, while the plug-in asks Google Play and can
		// raise billingNotSupportedEvent instead.
		GoogleIABManager.Raise(GoogleIABManager.BillingSupported);
	}

	public static void queryInventory(string[] skus)
	{
		Engine.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
		List<GoogleSkuInfo> info = skus.Select(s => new GoogleSkuInfo { productId = s }).ToList();
		// The inventory here never lists an owned purchase and leaves price null, while the
		// plug-in returns what Google Play reports.
		GoogleIABManager.Raise(() => GoogleIABManager.InventoryQueried(new List<GooglePurchase>(), info));
	}

	/// <summary>
	/// A fixed true here, while the plug-in asks the device.
	/// </summary>
	public static bool areSubscriptionsSupported() { return true; }

	public static void purchaseProduct(string sku)
	{
		// No purchase dialog is shown, unlike the plug-in, which opens Google Play's purchase
		// screen. Here only the flag from succeedNextPurchaseForTest decides the outcome, and this
		// call uses it up.
		bool paid = s_NextPurchaseSucceeds;
		s_NextPurchaseSucceeds = false;
		Engine.Log("GoogleIAB.purchaseProduct: " + sku + (paid ? " (paid)" : " (unpaid)"));
		if (paid)
		{
			GooglePurchase p = new GooglePurchase { productId = sku, orderId = "stand-in." + s_Owned.Count };
			s_Owned.Add(p);
			GoogleIABManager.Raise(() => GoogleIABManager.PurchaseSucceeded(p));
		}
		else GoogleIABManager.Raise(() => GoogleIABManager.PurchaseFailed("Purchase not paid: " + sku));
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase p = s_Owned.FirstOrDefault(o => o.productId == sku);
		Engine.Log("GoogleIAB.consumeProduct: " + sku + (p != null ? "" : " (not owned)"));
		if (p != null)
		{
			s_Owned.Remove(p);
			GoogleIABManager.Raise(() => GoogleIABManager.ConsumeSucceeded(p));
		}
		else GoogleIABManager.Raise(() => GoogleIABManager.ConsumeFailed("Item not owned: " + sku));
	}
}
