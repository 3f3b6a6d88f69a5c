// Stand-in for the App Store purchase bridge (IosPurchaseHelper): there is no store; it connects at once and never
// reports a purchase.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public static class IosPurchaseHelper
{
	/// <summary>As UnityEvent&lt;string, string, bool&gt; (productIdentifier, receipt, isCancelOrError).</summary>
	public class PurchaseEvent
	{
		readonly List<UnityAction<string, string, bool>> calls = new List<UnityAction<string, string, bool>>();
		public void AddListener(UnityAction<string, string, bool> call) => calls.Add(call);
		public void RemoveAllListeners() => calls.Clear();
	}

	public static PurchaseEvent callback = new PurchaseEvent();
	public static bool Inited { get; private set; }
	public static bool IsConnectError { get; private set; }

	/// <summary>No store to ask for the product.</summary>
	public static void AddProduct(string productIdentifier) { }

	public static void Init(MonoBehaviour owner) => Inited = true;
}
