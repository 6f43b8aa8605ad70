// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB, GooglePurchase, GoogleSkuInfo),
// used by StoreManager. It answers unpaid: billing is supported, the store lists the products its
// console was given (AddSku; the host gives the app's coral packs), the inventory holds no purchase,
// and a purchase attempt ends in purchaseFailedEvent. Only a test's own call (TestSetPurchased) lets
// a purchase succeed.
// Results arrive as GoogleIABManager's events on a later frame.
using System.Collections.Generic;

public static class GoogleIAB
{
	/// <summary>Google Play's response code for a purchase the user did not complete.</summary>
	const int RESPONSE_USER_CANCELED = 1;

	static readonly List<GoogleSkuInfo> s_Catalogue = new List<GoogleSkuInfo>();
	static readonly HashSet<string> s_Paid = new HashSet<string>();
	static readonly Dictionary<string, GooglePurchase> s_Owned = new Dictionary<string, GooglePurchase>();

	public static void init(string publicKey)
	{
		GoogleIABManager.Raise(GoogleIABManager.RaiseBillingSupported);
	}

	/// <summary>Lists the requested products the store knows and the unconsumed purchases among them.</summary>
	public static void queryInventory(string[] skus)
	{
		var wanted = new HashSet<string>(skus);
		var purchases = new List<GooglePurchase>();
		foreach (var p in s_Owned.Values)
			if (wanted.Contains(p.productId)) purchases.Add(p);
		var infos = s_Catalogue.FindAll(s => wanted.Contains(s.productId));
		GoogleIABManager.Raise(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
	}

	public static void purchaseProduct(string sku) { purchaseProduct(sku, string.Empty); }

	/// <summary>Fails with nothing paid, unless a test has set the product paid.</summary>
	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!s_Paid.Remove(sku)) {
			GoogleIABManager.Raise(() => GoogleIABManager.RaisePurchaseFailed("no payment taken: the billing stand-in sells nothing", RESPONSE_USER_CANCELED));
			return;
		}
		var purchase = new GooglePurchase() {
			productId = sku,
			signature = string.Empty,
			originalJson = PurchaseJson(sku, developerPayload)
		};
		s_Owned[sku] = purchase;
		GoogleIABManager.Raise(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
	}

	/// <summary>Uses up an owned purchase; the game passes the product id.</summary>
	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (s_Owned.TryGetValue(sku, out purchase)) {
			s_Owned.Remove(sku);
			GoogleIABManager.Raise(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
		} else {
			GoogleIABManager.Raise(() => GoogleIABManager.RaiseConsumePurchaseFailed("item not owned: " + sku));
		}
	}

	/// <summary>The store's console: the store lists this product from now on (once, with the latest details).</summary>
	public static void AddSku(string productId, string title, string description, long priceAmountMicros)
	{
		s_Catalogue.RemoveAll(s => s.productId == productId);
		s_Catalogue.Add(new GoogleSkuInfo() { productId = productId, title = title, description = description, priceAmountMicros = priceAmountMicros });
	}

	/// <summary>Test only: the next purchase of this product succeeds, and the purchase stays in the inventory until consumed.</summary>
	public static void TestSetPurchased(string sku)
	{
		s_Paid.Add(sku);
	}

	/// <summary>The purchase record the store keeps, as JSON text.</summary>
	static string PurchaseJson(string sku, string developerPayload)
	{
		return "{\"productId\":" + Quote(sku) + ",\"developerPayload\":" + Quote(developerPayload ?? string.Empty) + "}";
	}

	static string Quote(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }
}

public class GooglePurchase
{
	public string productId;
	public string signature;
	public string originalJson;

	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string description;
	public long priceAmountMicros;
}
