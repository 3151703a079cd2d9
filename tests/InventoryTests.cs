using System;
using System.IO;
using Xunit;

public class InventoryTests
{
	// Job 31: EquipItems equips the listed sword and shield at start (the sword's prefab on the right hand), clicks on the
	// backpack slot, the weapon slot and the backpack slot again swap the backpack's axe with the sword (slots and hand
	// follow), and a click on the random button equips a database item.
	[Fact]
	public void ListedItemsAreEquippedSlotsSwapAndAClickEquipsARandomItem()
	{
		var r = new Runner("Inventory", TestSetup.Folder());
		var lines = r.Run("wait 0.1\nshow InvEquipment.equippedItems\nshow UIEquipmentSlot.label\nshow InvAttachmentPoint.mChild.name\nshow EquipItems\n"
			+ "call UIStorageSlot.OnClick\ncall UIEquipmentSlot.OnClick\ncall UIStorageSlot.OnClick\nwait 0.1\n"
			+ "show UIEquipmentSlot.label\nshow UIStorageSlot.label\nshow InvAttachmentPoint.mChild.name\nshow InvAttachmentPoint.transform.childCount\n"
			+ "call EquipRandomItem.OnClick\nshow InvEquipment.equippedItems").Split('\n');
		Assert.Equal(new[] { "[Rare Sword (level 9), Enchanted Shield (level 11)]", "Rare Sword (level 9)", "Sword(Clone)", "null", "Common Axe (level 12)",
			"Rare Sword (level 9)", "Axe(Clone)", "1", "[Improved Sword (level 10), Enchanted Shield (level 11)]" }, lines);
	}
}
