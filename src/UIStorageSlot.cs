/*
 * Displays the item at one index of a UIItemStorage, reading and replacing it through that
 * storage.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to display an inventory slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index that both observedItem and Replace pass to storage. With no storage assigned, the slot
	/// shows nothing and Replace returns the given item without storing it.
	/// </summary>
	public int slot = 0;

	/// <summary>
	/// Returns the item from the observed source.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Convenience method that replaces the item in the slot and returns the item that was there before.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
