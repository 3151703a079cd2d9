// The InAppPurchaser scene: the game (scene Main) with InAppPurchaser, the game's second store listener, as a child of
// GameManager, whose boot counts the Init() that InAppPurchaser calls at start.
using UnityEngine;

partial class MainScene
{
	[Scene("InAppPurchaser")]
	static void InAppPurchaserScene(SceneBuilder b)
	{
		Build(b);
		b.Add<InAppPurchaser>(((GameManager)Object.FindObjectOfType(typeof(GameManager), true))?.gameObject);
	}
}
