/*
 * Wraps the GoogleIAB plugin for Unity in-app billing behind static request methods whose results
 * arrive later through GoogleIABManager events. Init subscribes every handler via EntryEvent, so
 * it must run before any other request can report back. Each request stores its caller's callbacks
 * in static fields, and the matching event handler invokes them once and then clears them, so only
 * the latest pending request of each kind is answered. Two dictionaries hold shared state: product
 * info from the last successful inventory query, and purchases not yet consumed, keyed by the
 * product id that CreatePurchaseTransaction copies into each transaction id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using KiiCorp.Cloud.Storage;

public static class StoreManager
{
	//********************************************************************************
	//                               Event
	//********************************************************************************
	/// <summary>
	/// 初期化完了コールバック型
	/// </summary>
	public delegate void onInitSuccess();

	/// <summary>
	/// 初期化失敗コールバック型
	/// </summary>
	public delegate void onInitError(string error);

	/// <summary>
	/// 商品情報取得完了コールバック型
	/// </summary>
	public delegate void onGetProductDataSuccess(List<StoreProductInfo> productList);

	/// <summary>
	/// 商品情報取得失敗コールバック型
	/// </summary>
	public delegate void onGetProductDataError(string error);

	/// <summary>
	/// 課金処理開始成功コールバック型
	/// </summary>
	public delegate void onOpenPaymentDialogSuccess(PurchaseTransaction transaction);

	/// <summary>
	/// 課金処理開始キャンセルコールバック型
	/// </summary>
	public delegate void onOpenPaymentDialogCancel(string error);

	/// <summary>
	/// 課金処理開始失敗コールバック型
	/// </summary>
	public delegate void onOpenPaymentDialogError(string error);

	/// <summary>
	/// 商品消費成功コールバック型
	/// </summary>
	public delegate void onConsumeProductSuccess(PurchaseTransaction transaction);

	/// <summary>
	/// 商品消費失敗コールバック型
	/// </summary>
	public delegate void onConsumeProductError(string error);

	
	//********************************************************************************
	//                               Private
	//********************************************************************************
	//************************************************************
	//                          Member
	//************************************************************
	private static onInitSuccess m_onInitSuccessFunc = null;
	/// <summary>
	/// Each callback kind has a single slot, so a second request of the same kind made before its
	/// event arrives overwrites the first caller's callbacks, and only the second caller is
	/// notified.
	/// </summary>
	private static onInitError m_onInitErrorFunc = null;
	private static onGetProductDataSuccess m_onGetProductDataSuccessFunc = null;
	private static onGetProductDataError m_onGetProductDataErrorFunc = null;
	private static onOpenPaymentDialogSuccess m_onOpenPaymentDialogSuccessFunc = null;
	private static onOpenPaymentDialogCancel m_onOpenPaymentDialogCancelFunc = null;
	private static onOpenPaymentDialogError m_onOpenPaymentDialogErrorFunc = null;
	private static onConsumeProductSuccess m_onConsumeProductSuccessFunc = null;
	private static onConsumeProductError m_onConsumeProductErrorFunc = null;

	/// <summary>
	/// Filled only by GetProductDataSuccess and emptied at the start of each successful query, so
	/// it holds just the products returned by the most recent query.
	/// </summary>
	private static Dictionary<string, StoreProductInfo> m_StoreProductInfoDic = new Dictionary<string, StoreProductInfo>();
	/// <summary>
	/// Keyed by transactionId, which equals the product id, so at most one unfinished transaction
	/// is kept per product.
	/// </summary>
	private static Dictionary<string, PurchaseTransaction> m_PurchaseTransactionDic = new Dictionary<string, PurchaseTransaction>();

	//********************************************************************************
	//                 Public
	//********************************************************************************
	/// <summary>
	/// 課金システム初期化
	/// </summary>
	public static void Init(onInitSuccess initSuccessFunc, onInitError initErrorFunc)
	{
		Debug.Log("StoreManager.Init");

		// Stored before the plugin starts so the billing supported or not supported event always
		// finds the caller's callback in place.
		m_onInitSuccessFunc = initSuccessFunc;
		m_onInitErrorFunc = initErrorFunc;

		// Subscribing here is the only place handlers are attached; without Init, the other
		// request methods store callbacks that are never invoked.
		EntryEvent();

		
		string googlePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		// Initialization completes asynchronously; the outcome comes back through InitSuccess or
		// InitError.
		GoogleIAB.init(googlePublicKey);
	}


	/// <summary>
	/// 商品情報取得
	/// </summary>
	public static void GetProductData(string[] productIdList, onGetProductDataSuccess successFunc, onGetProductDataError errorFunc)
	{
		Debug.Log("StoreManager.GetProductData");

		m_onGetProductDataSuccessFunc = successFunc;
		m_onGetProductDataErrorFunc = errorFunc;

		// The result arrives in GetProductDataSuccess, which also records any owned purchases the
		// query reports, or in GetProductDataFailed.
		GoogleIAB.queryInventory(productIdList);
	}


	/// <summary>
	/// 課金画面表示
	/// </summary>
	public static void OpenPaymentDialog(string product_id, onOpenPaymentDialogSuccess successFunc, onOpenPaymentDialogCancel cancelFunc, onOpenPaymentDialogError errorFunc)
	{
		Debug.Log("StoreManager.OpenPaymentDialog: " + product_id);

		// The cancel slot is stored and cleared but is never invoked by any subscribed event, so
		// on this path cancellations reach the caller through the error callback.
		m_onOpenPaymentDialogSuccessFunc = successFunc;
		m_onOpenPaymentDialogCancelFunc = cancelFunc;
		m_onOpenPaymentDialogErrorFunc = errorFunc;

		// When a KiiUser is signed in, their ID is passed as the second purchaseProduct argument;
		// otherwise the single-argument overload is used.
		if(KiiUser.CurrentUser != null)
			GoogleIAB.purchaseProduct(product_id, KiiUser.CurrentUser.ID);
		else
			GoogleIAB.purchaseProduct(product_id);
	}


	/// <summary>
	/// 商品消費
	/// </summary>
	public static void ConsumeProduct(string transactionId, onConsumeProductSuccess successFunc, onConsumeProductError errorFunc)
	{
		Debug.Log("StoreManager.ConsumeProduct: " + transactionId);

		m_onConsumeProductSuccessFunc = successFunc;
		m_onConsumeProductErrorFunc = errorFunc;
		// Because transaction ids are product ids, this hands the plugin a product id; the success
		// handler later removes the dictionary entry under that same key.
		GoogleIAB.consumeProduct(transactionId);
	}

	
	/// <summary>
	/// 商品情報取得
	/// </summary>
	public static StoreProductInfo GetProductInfo(string productId)
	{
		// Returns null both before any inventory query has succeeded and for ids absent from the
		// last query's results.
		StoreProductInfo product_info = null;
		if(m_StoreProductInfoDic.TryGetValue(productId, out product_info))
			return product_info;

		return null;
	}

	
	/// <summary>
	/// 未消費トランザクションリスト取得
	/// </summary>
	public static List<PurchaseTransaction> GetUnfinishedTransactionList()
	{
		// Builds a new list, so callers can modify it without touching the dictionary; order
		// follows the dictionary's enumeration and is not guaranteed.
		var transaction_list = new List<PurchaseTransaction>(m_PurchaseTransactionDic.Count);

		foreach(var transaction in m_PurchaseTransactionDic.Values)
		{
			transaction_list.Add(transaction);
		}

		return transaction_list;
	}

	
	//********************************************************************************
	//                 各種イベント
	//********************************************************************************

	/// <summary>
	/// 各種イベント設定
	/// </summary>
	private static void EntryEvent()
	{
		Debug.Log("StoreManager.EntryEvent");

		// Unsubscribing first keeps a repeated Init from attaching each handler twice; removing a
		// handler that was never added is a no-op for C# events.
		RemoveEvent();

		SetEventCallback(true);
	}

	/// <summary>
	/// 各種イベント削除
	/// </summary>
	private static void RemoveEvent()
	{
		Debug.Log("StoreManager.RemoveEvent");

		SetEventCallback(false);
	}

	/// <summary>
	/// 各種イベントの追加削除
	/// </summary>
	private static void SetEventCallback(bool isAdded)
	{
		// The add and remove branches must list the same eight event and handler pairs, or
		// RemoveEvent would leave a stale subscription behind.
		if(isAdded)
		{
			GoogleIABManager.billingSupportedEvent += InitSuccess;
			GoogleIABManager.billingNotSupportedEvent += InitError;
			GoogleIABManager.queryInventorySucceededEvent += GetProductDataSuccess;
			GoogleIABManager.queryInventoryFailedEvent += GetProductDataFailed;
			GoogleIABManager.purchaseSucceededEvent += OpenPaymentDialogSuccess;
			GoogleIABManager.purchaseFailedEvent += OpenPaymentDialogError;
			GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
		}
		else
		{
			GoogleIABManager.billingSupportedEvent -= InitSuccess;
			GoogleIABManager.billingNotSupportedEvent -= InitError;
			GoogleIABManager.queryInventorySucceededEvent -= GetProductDataSuccess;
			GoogleIABManager.queryInventoryFailedEvent -= GetProductDataFailed;
			GoogleIABManager.purchaseSucceededEvent -= OpenPaymentDialogSuccess;
			GoogleIABManager.purchaseFailedEvent -= OpenPaymentDialogError;
			GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
		}
	}

	//----------------------------------------------------------
	//              課金システム初期化
	//----------------------------------------------------------

	/// <summary>
	/// 課金システム初期化コールバック削除
	/// </summary>
	private static void ClearInitCallback()
	{
		// Clearing after each outcome means a later event with no fresh request reaches no caller.
		m_onInitSuccessFunc = null;
		m_onInitErrorFunc = null;
	}

	/// <summary>
	/// 成功
	/// </summary>
	private static void InitSuccess()
	{
		Debug.Log("StoreManager.InitSuccess");

		// Both callbacks are optional; a null one is skipped but the slots are still cleared.
		if(m_onInitSuccessFunc != null)
			m_onInitSuccessFunc();

		ClearInitCallback();
	}

	/// <summary>
	/// 失敗
	/// </summary>
	private static void InitError(string error)
	{
		Debug.Log("StoreManager.InitError: " + error);

		if(m_onInitErrorFunc != null)
			m_onInitErrorFunc(error);

		ClearInitCallback();
	}



	//----------------------------------------------------------
	//              商品情報取得
	//----------------------------------------------------------

	/// <summary>
	/// 商品情報取得コールバック削除
	/// </summary>
	private static void ClearGetProductDataCallback()
	{
		m_onGetProductDataSuccessFunc = null;
		m_onGetProductDataErrorFunc = null;
	}

	/// <summary>
	/// 成功
	/// </summary>
	private static void GetProductDataSuccess(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log(string.Format("StoreManager.GetProductDataSuccess. total purchases: {0}, total skus: {1}",
			purchases.Count, skus.Count));

		// Clearing before rebuilding drops products from earlier queries that this query did not
		// return.
		m_StoreProductInfoDic.Clear();
		var product_list = new List<StoreProductInfo>(skus.Count);
		for(var i = 0; i < skus.Count; i++)
		{
			var product_info = CreateStoreProductInfo(skus[i]);
			product_list.Add(product_info);
			// Dictionary.Add throws if two skus share a product id, so the query's product ids are
			// expected to be unique.
			m_StoreProductInfoDic.Add(product_info.productId, product_info);
		}

		// Owned purchases are only added, never cleared, so entries from earlier queries stay
		// until consumed; an existing key is kept as is.
		for(var i=0; i<purchases.Count; i++)
			AddPurchasesTransaction(purchases[i]);

		if(m_onGetProductDataSuccessFunc != null)
			m_onGetProductDataSuccessFunc(product_list);

		ClearGetProductDataCallback();
	}

	/// <summary>
	/// 失敗
	/// </summary>
	private static void GetProductDataFailed(string error)
	{
		Debug.Log("StoreManager.GetProductDataFailed: " + error);

		// The plugin's message is prefixed with the handler name before reaching the caller.
		if(m_onGetProductDataErrorFunc != null)
			m_onGetProductDataErrorFunc("GetProductDataFailed: " + error);

		ClearGetProductDataCallback();
	}


	//----------------------------------------------------------
	//              課金処理
	//----------------------------------------------------------

	/// <summary>
	/// 課金処理コールバック削除
	/// </summary>
	private static void ClearOpenPaymentDialogCallback()
	{
		m_onOpenPaymentDialogSuccessFunc = null;
		m_onOpenPaymentDialogCancelFunc = null;
		m_onOpenPaymentDialogErrorFunc = null;
	}

	/// <summary>
	/// 成功
	/// </summary>
	private static void OpenPaymentDialogSuccess(GooglePurchase purchase)
	{
		// The callback gets its own transaction object, and a separate one is stored afterwards;
		// during the callback, GetUnfinishedTransactionList does not yet show this purchase unless
		// an earlier query already recorded it.
		Debug.Log("StoreManager.OpenPaymentDialogSuccess: " + purchase);

		// Androidはキャンセル状態で返ってこない
		if(m_onOpenPaymentDialogSuccessFunc != null)
			m_onOpenPaymentDialogSuccessFunc(CreatePurchaseTransaction(purchase));

		AddPurchasesTransaction(purchase);

		ClearOpenPaymentDialogCallback();
	}

	/// <summary>
	/// キャンセル中
	/// </summary>
	private static void OpenPaymentDialogCancel(string message)
	{
		Debug.Log("StoreManager.OpenPaymentDialogCancel: " + message);

		// Androidは呼ばれない
		if(m_onOpenPaymentDialogCancelFunc != null)
			m_onOpenPaymentDialogCancelFunc(message);

		ClearOpenPaymentDialogCallback();
	}

	/// <summary>
	/// 失敗
	/// </summary>
	private static void OpenPaymentDialogError(string error, int response)
	{
		Debug.Log("StoreManager.OpenPaymentDialogError: " + error + ", response: " + response);

		// The numeric response code is only logged; the caller receives just the message.
		InnerOpenPaymentDialogError(error);
	}
	/// <summary>
	/// Split out so the error callback and the clearing of all three payment slots can be reached
	/// from a path that has no response code.
	/// </summary>
	private static void InnerOpenPaymentDialogError(string error)
	{
		if(m_onOpenPaymentDialogErrorFunc != null)
			m_onOpenPaymentDialogErrorFunc(error);

		ClearOpenPaymentDialogCallback();
	}

	//----------------------------------------------------------
	//              商品消費
	//----------------------------------------------------------

	/// <summary>
	/// 商品消費コールバック削除
	/// </summary>
	private static void ClearConsumeProductCallback()
	{
		m_onConsumeProductSuccessFunc = null;
		m_onConsumeProductErrorFunc = null;
	}

	/// <summary>
	/// 成功
	/// </summary>
	private static void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("StoreManager.ConsumePurchaseSucceededEvent: " + purchase);

		// The caller is notified before removal, so the consumed transaction still appears in
		// GetUnfinishedTransactionList during the callback.
		if(m_onConsumeProductSuccessFunc != null)
			m_onConsumeProductSuccessFunc(CreatePurchaseTransaction(purchase));

		// productId is used as the key because CreatePurchaseTransaction stores it as the
		// transaction id; a missing key is ignored.
		RemovePurchasesTransaction(purchase.productId);

		ClearConsumeProductCallback();
	}

	/// <summary>
	/// 失敗
	/// </summary>
	private static void ConsumePurchaseFailedEvent(string error)
	{
		// A failed consume leaves the transaction in the dictionary, so it remains listed as
		// unfinished.
		Debug.Log("ConsumePurchaseFailedEvent: " + error);

		if(m_onConsumeProductErrorFunc != null)
			m_onConsumeProductErrorFunc(error);

		ClearConsumeProductCallback();
	}


	//********************************************************************************
	//                               Util
	//********************************************************************************
	/// <summary>
	/// 商品情報生成
	/// </summary>
	private static StoreProductInfo CreateStoreProductInfo(GoogleSkuInfo skuInfo)
	{
		// The price is the micro-unit amount divided by one million and formatted with the current
		// culture, e.g. 1990000 micros gives 1.99, and 120000000 gives "120".
		return new StoreProductInfo()
		{
			productId = skuInfo.productId,
			price = (skuInfo.priceAmountMicros / 1000000.0f).ToString(),
			title = skuInfo.title,
			description = skuInfo.description
		};
	}

	/// <summary>
	/// トランザクション情報生成
	/// </summary>
	private static PurchaseTransaction CreatePurchaseTransaction(GooglePurchase purchase)
	{
		// transactionId is filled from productId, which is what makes product ids the keys for
		// both adding and removing transactions.
		return new PurchaseTransaction()
		{
			transactionId = purchase.productId,
			productId = purchase.productId,
			signature = purchase.signature,
			originalJson = purchase.originalJson
		};
	}

	/// <summary>
	/// 購入済みトランザクション追加
	/// </summary>
	private static void AddPurchasesTransaction(PurchaseTransaction purchaseTransaction)
	{
		// The first transaction stored for a key wins; later ones with the same id are silently
		// dropped.
		if(m_PurchaseTransactionDic.ContainsKey(purchaseTransaction.transactionId) == false)
			m_PurchaseTransactionDic.Add(purchaseTransaction.transactionId, purchaseTransaction);
	}

	private static void AddPurchasesTransaction(GooglePurchase purchase)
	{
		// Converts first so that both the inventory and the purchase paths store the same
		// transaction shape.
		AddPurchasesTransaction(CreatePurchaseTransaction(purchase));
	}

	/// <summary>
	/// 購入済みトランザクション削除
	/// </summary>
	private static void RemovePurchasesTransaction(string transactionId)
	{
		// Removing an absent id does nothing, so a consume for a product that was never recorded
		// is harmless to the dictionary.
		if(m_PurchaseTransactionDic.ContainsKey(transactionId))
			m_PurchaseTransactionDic.Remove(transactionId);
	}
}
