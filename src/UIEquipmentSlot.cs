/*
 * Displays the item held in one equipment slot, reading and replacing it through the assigned
 * InvEquipment.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to display an inventory slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	/// <summary>
	/// Picks the slot that both observedItem and Replace act on. With no equipment assigned, the
	/// slot shows nothing and Replace hands back the given item without storing it.
	/// </summary>
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Returns the item from the observed source.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Convenience method that replaces the item in the slot and returns the item that was there before.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
