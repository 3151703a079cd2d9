// Stands in for the NGUI inventory example system: item definitions and databases, game items, equipment
// with attachment points, item storage, and the slot base that shows an item and swaps it on click.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Feet }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>Prefab shown on the attachment point of this item's slot while it is equipped.</summary>
	public GameObject attachment;
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Poor, Worn, Common, Sturdy, Fine, Improved, Superior, Rare, Enchanted, Epic, Legendary }

	public Quality quality = Quality.Common;
	public int itemLevel = 1;
	InvBaseItem mBaseItem;

	public InvGameItem (int id, InvBaseItem baseItem) { mBaseItem = baseItem; }

	public InvBaseItem baseItem { get { return mBaseItem; } }
	public string name { get { return quality + " " + mBaseItem.name + " (level " + itemLevel + ")"; } }
	public override string ToString () { return name; }
}

/// <summary>A list of item definitions; every active database in the scene is searched.</summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

/// <summary>The items worn by a character, one per slot; the matching attachment points below it hold their prefabs.</summary>
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public List<InvGameItem> equippedItems { get { return new List<InvGameItem>(mItems.Values); } }

	public InvGameItem Equip (InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>Puts the item in the slot and returns the one that was there; an item made for another slot is handed back.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = GetItem(slot);
		if (item != null) mItems[slot] = item; else mItems.Remove(slot);
		// The attachment points (InvAttachmentPoint, among the game's scripts) are reached by name, as a message.
		foreach (MonoBehaviour ap in GetComponentsInChildren<MonoBehaviour>())
			if (ap.GetType().Name == "InvAttachmentPoint" && slot.Equals(ap.GetType().GetField("slot").GetValue(ap)))
				EngineLoop.Send(ap, "Attach", new object[] { item != null ? item.baseItem.attachment : null });
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}
}

/// <summary>A fixed number of item places.</summary>
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	readonly Dictionary<int, InvGameItem> mItems = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem (int slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}

	/// <summary>Puts the item in the place and returns the one that was there; outside the places the item is handed back.</summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		InvGameItem prev = GetItem(slot);
		if (item != null) mItems[slot] = item; else mItems.Remove(slot);
		return prev;
	}
}

/// <summary>Shows the observed item on its label; a click picks the item up, or puts the held item down and picks up what was there.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;
	static InvGameItem mDraggedItem;

	static UIItemSlot () { EngineLoop.OnReset += () => mDraggedItem = null; }

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);

	void Update ()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.name : "";
	}

	protected void OnClick () { mDraggedItem = Replace(mDraggedItem); Update(); }
}
