/// <summary>
/// Holds store data as strings: product details, with price defaulting to "0", and a purchase
/// transaction's id, product, signature and original JSON.
/// </summary>
public class StoreProductInfo
{
	public string productId = string.Empty;
	public string price = "0";
	public string title = string.Empty;
	public string description = string.Empty;
}

public class PurchaseTransaction
{
	public string transactionId = string.Empty;
	public string productId = string.Empty;
	public string signature = string.Empty;
	public string originalJson = string.Empty;
}
