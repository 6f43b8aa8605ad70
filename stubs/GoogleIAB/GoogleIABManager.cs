// Stand-in for Prime31's GoogleIABManager: the billing plug-in's result events. The stand-in store
// (GoogleIAB) queues each result here, and a kept object raises it on the next frame's Update, as the
// device plug-in's answers arrive after the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static GoogleIABManager s_Instance;
	static readonly Queue<Action> s_Pending = new Queue<Action>();

	/// <summary>Queues a result for the next frame, making the object that raises it when there is none.</summary>
	internal static void Raise(Action result)
	{
		s_Pending.Enqueue(result);
		if (s_Instance == null) {
			var go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<GoogleIABManager>();
		}
	}

	void Update()
	{
		for (int n = s_Pending.Count; n > 0; n--) s_Pending.Dequeue()();
	}

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }
	internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
	internal static void RaisePurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
	internal static void RaiseConsumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}
