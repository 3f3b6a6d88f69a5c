// Stand-in for the Google Play billing bridge (AndroidBillingHelper, on Stan's Assets' Android Native): there is no
// store, so every purchase answers "cancelled by the user" (-1005) on the next frame and nothing is charged or granted.
// Only a test may make the next purchase answer paid (NextPurchasePaidForTest), with a receipt signed as StandInReceipt signs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public static class AndroidBillingHelper
{
	public class BillingEvent : UnityEvent<int, GooglePurchaseTemplate> { }

	const int RESULT_OK = 0;
	const int RESULT_USER_CANCELLED = -1005;

	/// <summary>Test hook: the next Purchase answers paid, once.</summary>
	public static bool NextPurchasePaidForTest;

	public static BillingEvent callback = new BillingEvent();
	public static bool Inited { get; private set; }
	public static bool IsConnectError { get; private set; }
	static readonly List<string> products = new List<string>();
	static MonoBehaviour behaviour;

	public static void AddProduct(string sku) => products.Add(sku);

	public static void Init(MonoBehaviour owner)
	{
		behaviour = owner;
		Inited = true;
	}

	public static void Purchase(string sku) => behaviour.StartCoroutine(Answer(sku));

	static IEnumerator Answer(string sku)
	{
		yield return null;
		if (NextPurchasePaidForTest && products.Contains(sku))
		{
			NextPurchasePaidForTest = false;
			string receipt = "{\"productId\":\"" + sku + "\"}";
			callback.Invoke(RESULT_OK, new GooglePurchaseTemplate { SKU = sku, originalJson = receipt, signature = StandInReceipt.Sign(receipt) });
		}
		else
		{
			callback.Invoke(RESULT_USER_CANCELLED, null);
		}
	}

	public static void Final()
	{
		products.Clear();
		Inited = false;
	}
}
