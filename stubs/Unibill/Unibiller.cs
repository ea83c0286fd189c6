// Stand-in for the Unibill billing plug-in. It reads the items from the inventory file and always answers unpaid:
// every purchase fails and a restore restores nothing. No store is reached.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem {
	public string Id { get; set; }
	public string name { get; set; }
}

public class PurchaseEvent {
	public PurchasableItem PurchasedItem { get; set; }
}

public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	public static void Initialise() {
		TextAsset inventory = (TextAsset)Resources.Load("unibillInventory.json");
		List<PurchasableItem> items = new List<PurchasableItem>();
		foreach (JsonElement item in JsonDocument.Parse(inventory.text).RootElement.GetProperty("items").EnumerateArray())
			items.Add(new PurchasableItem { Id = item.GetProperty("id").GetString(), name = item.GetProperty("name").GetString() });
		AllPurchasableItems = items.ToArray();
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(PurchasableItem item) {
		if (onPurchaseFailed != null) onPurchaseFailed(item);
	}

	public static int GetPurchaseCount(PurchasableItem item) { return 0; }

	public static void restoreTransactions() {
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}
}

namespace Unibill.Demo {
	// The plug-in's demo drop-down list; the game only declares a field of it.
	public class ComboBox { }
}
