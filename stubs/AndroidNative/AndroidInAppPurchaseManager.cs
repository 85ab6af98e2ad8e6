// Stand-in for the Android native plug-in: in-app billing against the store console's four products; purchases are declined (unpaid).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate {
	public string SKU;
}

public class GoogleProductTemplate {
	public string SKU;
	public string price;
}

public class BillingResult {
	public bool isSuccess;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult(bool isSuccess, string message, string sku = null) {
		this.isSuccess = isSuccess;
		this.message = message;
		purchase = new GooglePurchaseTemplate();
		purchase.SKU = sku;
	}
}

public class AndroidInventory {
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public List<string> purchases = new List<string>();

	public bool IsProductPurchased(string sku) { return purchases.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {

	// Set by test code only: purchases are paid.
	public static bool testPurchasesSucceed = false;

	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	// The plug-in's settings: the product ids the project registers (src/Scenes.cs).
	public static readonly List<string> InAppProducts = new List<string>();
	// The prices the store console holds, by the product id's last part.
	private static readonly Dictionary<string, string> prices = new Dictionary<string, string> {
		{ "noads", "1,99 €" }, { "10hearts", "0,99 €" }, { "25hearts", "1,99 €" }, { "100hearts", "4,99 €" },
	};

	public AndroidInventory inventory = new AndroidInventory();

	static AndroidInAppPurchaseManager() {
		Engine.Resetting += () => {
			testPurchasesSucceed = false;
			ActionBillingSetupFinished = null;
			ActionRetrieveProducsFinished = null;
			ActionProductPurchased = null;
			ActionProductConsumed = null;
		};
	}

	public void loadStore() {
		// Setup is reported as successful at once, with no store connection, whereas the plug-in
		// first connects to Google Play billing and reports that outcome.
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(true, "Setup successful."));
	}

	public void retrieveProducDetails() {
		inventory.products.Clear();
		foreach (string sku in InAppProducts) {
			string price;
			if (!prices.TryGetValue(sku.Substring(sku.LastIndexOf('.') + 1), out price)) continue;
			GoogleProductTemplate p = new GoogleProductTemplate();
			p.SKU = sku;
			p.price = price;
			inventory.products.Add(p);
		}
		if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(true, "Inventory refresh done."));
	}

	/// <summary>
	/// Unless testPurchasesSucceed is set, every purchase is declined here at once; the plug-in
	/// instead opens Google Play's purchase flow.
	/// </summary>
	public void purchase(string sku) {
		BillingResult result;
		if (!testPurchasesSucceed) {
			Console.WriteLine("[billing] purchase " + sku + " declined");
			result = new BillingResult(false, "Payment declined: this device has no payment method", sku);
		} else if (inventory.products.Find(p => p.SKU == sku) == null) {
			Console.WriteLine("[billing] purchase " + sku + " unavailable");
			result = new BillingResult(false, "Item unavailable", sku);
		} else {
			inventory.purchases.Add(sku);
			Console.WriteLine("[billing] purchase " + sku + " paid");
			result = new BillingResult(true, "Success", sku);
		}
		if (ActionProductPurchased != null) ActionProductPurchased(result);
	}

	public void consume(string sku) {
		bool owned = inventory.purchases.Remove(sku);
		if (ActionProductConsumed != null) ActionProductConsumed(new BillingResult(owned, owned ? "Success" : "Item not owned", sku));
	}
}
