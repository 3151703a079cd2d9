// The Inventory scene: the first commit's NGUI inventory examples. A hero with equipment and attachment points whose
// listed items EquipItems equips at start, a button that equips a random item (EquipRandomItem), a weapon slot
// (UIEquipmentSlot) and a backpack slot (UIStorageSlot) that show their items and swap them on clicks.
using System.Collections.Generic;
using UnityEngine;

static class InventoryScene
{
	[Scene("Inventory")]
	static void Build(SceneBuilder b)
	{
		// Prefab templates, kept under an inactive holder the way assets sit outside the scene.
		var prefabs = b.Add("Prefabs");
		prefabs.SetActive(false);
		var db = b.Add<InvDatabase>(null, "Item Database");
		db.items = new List<InvBaseItem>
		{
			new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10, attachment = b.Add("Sword", prefabs) },
			new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 5, maxItemLevel = 15, attachment = b.Add("Shield", prefabs) },
			new InvBaseItem { id = 3, name = "Axe", slot = InvBaseItem.Slot.Weapon, minItemLevel = 10, maxItemLevel = 20, attachment = b.Add("Axe", prefabs) },
			new InvBaseItem { id = 4, name = "Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 1, maxItemLevel = 30, attachment = b.Add("Helmet", prefabs) },
		};

		var hero = b.Add("Hero", typeof(InvEquipment), typeof(EquipItems));
		var equipment = hero.GetComponent<InvEquipment>();
		hero.GetComponent<EquipItems>().itemIDs = new[] { 1, 2 };
		b.Add<InvAttachmentPoint>(hero, "Right Hand").slot = InvBaseItem.Slot.Weapon;
		b.Add<InvAttachmentPoint>(hero, "Left Hand").slot = InvBaseItem.Slot.Shield;
		b.Add<InvAttachmentPoint>(hero, "Head").slot = InvBaseItem.Slot.Head;

		var ui = b.Add("UI Root");
		b.Add("Equip Random Button", ui, typeof(UIButton), typeof(EquipRandomItem)).GetComponent<EquipRandomItem>().equipment = equipment;
		var weapon = b.Add<UIEquipmentSlot>(ui, "Weapon Slot");
		weapon.equipment = equipment;
		weapon.slot = InvBaseItem.Slot.Weapon;
		weapon.label = b.Add<UILabel>(weapon.gameObject, "Label");
		var backpack = b.Add<UIItemStorage>(ui, "Backpack");
		backpack.maxItemCount = 4;
		backpack.Replace(0, new InvGameItem(3, db.items[2]) { itemLevel = 12 });
		var cell = b.Add<UIStorageSlot>(backpack.gameObject, "Slot 0");
		cell.storage = backpack;
		cell.label = b.Add<UILabel>(cell.gameObject, "Label");
	}
}
