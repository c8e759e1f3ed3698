// Stand-in for the OpenIAB billing plugin (namespace OnePF and OpenIABEventManager): a billing
// SERVICE stand-in. It reports billing as supported and answers every purchase unpaid
// (purchaseFailedEvent). Only a test's own call to OpenIAB.PayForTest(true) makes it pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_SKIP }
	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int discoveryTimeoutMs;
		public int checkInventoryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class Purchase
	{
		public string Sku { get; internal set; }
		public string DeveloperPayload { get; internal set; }
	}

	public class Inventory
	{
		readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();
		public Purchase GetPurchase(string sku) => purchases.TryGetValue(sku, out var p) ? p : null;
	}

	public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }
	public static class OpenIAB_iOS { public const string STORE = "appstore"; }

	public static class OpenIAB
	{
		static bool pays;

		/// <summary>For tests only: whether the next purchases are paid.</summary>
		public static void PayForTest(bool paid) { pays = paid; }

		/// <summary>
		/// Does nothing here, unlike OpenIAB, which maps the SKU to that store's own SKU.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { }

		/// <summary>
		/// The options are ignored and billing is always reported as supported, unlike OpenIAB,
		/// which connects to a store and can report it as not supported.
		/// </summary>
		public static void init(Options options) => Engine.Post(() => OpenIABEventManager.Raise(OpenIABEventManager.billingSupportedEvent));

		public static void purchaseProduct(string sku, string developerPayload = "")
		{
			Engine.Log("OpenIAB purchase " + sku + (pays ? ": paid" : ": unpaid"));
			if (pays) Engine.Post(() => OpenIABEventManager.purchaseSucceededEvent?.Invoke(new Purchase { Sku = sku, DeveloperPayload = developerPayload }));
			else Engine.Post(() => OpenIABEventManager.purchaseFailedEvent?.Invoke(6, "Payment not made"));
		}

		public static void consumeProduct(Purchase purchase) =>
			Engine.Post(() => OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase));
	}
}

public static class OpenIABEventManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<OnePF.Inventory> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<OnePF.Purchase> purchaseSucceededEvent;
	public static Action<int, string> purchaseFailedEvent;
	public static Action<OnePF.Purchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;

	internal static void Raise(Action a) => a?.Invoke();
}
