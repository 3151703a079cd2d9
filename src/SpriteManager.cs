/*
 * Hands out the game's sprites by name from Resources/Sprite: backgrounds, characters (three
 * frames: idle and two attack poses), enemies, punches, buddies and the item icons (jewel, red,
 * blue and yellow potion, jewel pile, gold).
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public static SpriteManager Instance;
	[HideInInspector]
	public bool bReady;

	private Dictionary<string, Sprite[]> dicCharacter = new Dictionary<string, Sprite[]>();
	private Sprite[] arJRBY;

	void Awake()
	{
		Instance = this;
		arJRBY = new Sprite[] { Load("Item/Jewel"), Load("Item/RedPotion"), Load("Item/BluePotion"), Load("Item/YellowPotion"), Load("Item/JewelPile"), Load("Item/Gold") };
		bReady = true;
	}

	Sprite Load(string path)
	{
		return Resources.Load<Sprite>("Sprite/" + path);
	}

	public Sprite GetBackGroundSprite(string name)
	{
		return Load("BackGround/" + name);
	}

	public Sprite[] GetChatacterSprite(string name)
	{
		Sprite[] arSprite;
		if (!dicCharacter.TryGetValue(name, out arSprite))
		{
			arSprite = new Sprite[] { Load("Character/" + name + "_0"), Load("Character/" + name + "_1"), Load("Character/" + name + "_2") };
			dicCharacter.Add(name, arSprite);
		}
		return arSprite;
	}

	public Sprite GetEnemySprite(string name)
	{
		return Load("Enemy/" + name);
	}

	public Sprite GetPunchSprite(string name)
	{
		return Load("Punch/" + name);
	}

	public Sprite GetBuddySprite(string name)
	{
		return Load("Buddy/" + name);
	}

	public Sprite[] GetSpriteJRBY()
	{
		return arJRBY;
	}
}
