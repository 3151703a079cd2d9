/*
 * Once at start, equips each listed item ID on this object's InvEquipment, adding that component
 * if it is absent, and then removes itself.
 */
using UnityEngine;

/// <summary>
/// Add this to an equipment slot to automatically equip the desired item IDs. The item ID's are from the InvDatabase.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			if (eq == null)
			{
				eq = gameObject.AddComponent<InvEquipment>();
			}

			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem gi = new InvGameItem(id, baseItem);
					// Integer Random.Range excludes its maximum, so quality is drawn from 0
					// through 11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					gi.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(gi);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}

		// This also runs when itemIDs is empty, so the component always removes itself after its
		// first Start.
		Destroy(this);
	}
}
