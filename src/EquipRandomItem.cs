/*
 * On click, picks a random item from the first database's list, gives it a random quality and
 * level, and equips it on the assigned InvEquipment.
 */
using UnityEngine;

/// <summary>
/// Attach this script to a button that will equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int qualityCount = 12;
		// Integer Random.Range excludes the count, so index is always a valid list position.
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];

		InvGameItem gi = new InvGameItem(index, baseItem);
		gi.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		gi.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(gi);
	}
}
