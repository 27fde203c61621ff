// Stand-in for the Unibill billing plug-in: not Unibill's code; no store here, so it answers unpaid.
// Product list: Resources/unibillInventory.json(.txt) as {"items":[{"id":"<product id>","name":"<name>"}, ...]}; only "id" is read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

public enum UnibillState { SUCCESS, CRITICAL_ERROR }

public class PurchasableItem
{
	internal PurchasableItem(string id) { Id = id; }
	public string Id { get; internal set; }
}

public class PurchaseEvent
{
	internal PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
	public PurchasableItem PurchasedItem { get; private set; }
}

public static class Unibiller
{
	static readonly List<string> paid = new List<string>();
	static readonly List<string> delivered = new List<string>(); // the device's record: purchases completed or restored

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
#pragma warning disable CS0414 // no store dialog here: never raised
	public static event Action<PurchasableItem> onPurchaseCancelled;
#pragma warning restore CS0414
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	public static bool Initialised { get; private set; }
	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	public static void Initialise()
	{
		var list = Resources.Load("unibillInventory.json") as TextAsset;
		if (list == null)
		{
			Debug.LogError("Unibiller: product list unibillInventory.json not found");
			onBillerReady?.Invoke(UnibillState.CRITICAL_ERROR);
			return;
		}
		AllPurchasableItems = JsonNode.Parse(list.text)["items"].AsArray().Select(i => new PurchasableItem((string)i["id"])).ToArray();
		Initialised = true;
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	static PurchasableItem Find(string id) => Array.Find(AllPurchasableItems, i => i.Id == id) ?? new PurchasableItem(id);

	public static void initiatePurchase(string purchasableId)
	{
		if (paid.Contains(purchasableId))
		{
			delivered.Add(purchasableId);
			Debug.Log("Unibiller: purchase of " + purchasableId + " completed");
			onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(Find(purchasableId)));
			return;
		}
		Debug.Log("Unibiller: purchase of " + purchasableId + " failed (no store, unpaid)");
		onPurchaseFailed?.Invoke(Find(purchasableId));
	}

	public static int GetPurchaseCount(string purchasableId) => delivered.Count(p => p == purchasableId);

	public static void restoreTransactions()
	{
		foreach (string id in paid.Distinct().ToList())
		{
			if (!delivered.Contains(id)) delivered.Add(id);
			onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(Find(id)));
		}
		onTransactionsRestored?.Invoke(true);
	}

	// For tests only (the game never calls these): the store account pays for the product; a purchase or restore then delivers it.
	public static void RecordPaidPurchaseForTests(string purchasableId) => paid.Add(purchasableId);

	// For tests only: forgets paid purchases, the loaded list and every subscriber.
	public static void ResetForTests()
	{
		paid.Clear();
		delivered.Clear();
		Initialised = false;
		AllPurchasableItems = new PurchasableItem[0];
		onBillerReady = null; onTransactionsRestored = null; onPurchaseCancelled = null; onPurchaseFailed = null; onPurchaseCompleteEvent = null;
	}
}
