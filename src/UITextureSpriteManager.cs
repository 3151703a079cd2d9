/*
 * Hands out the map backgrounds by number from Resources/Sprite/Map.
 */
using UnityEngine;

public class UITextureSpriteManager : MonoBehaviour
{
	public static UITextureSpriteManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public Sprite GetBackGrounpSprite(int nIndex)
	{
		return Resources.Load<Sprite>("Sprite/Map/BG" + nIndex);
	}
}
