// The Main scene's gameplay objects: the object pools, the sprite and sound managers, the three potion buttons (the
// rage button with its pulsing background), the upgrade page (closed) with its six buttons, the popups (each hides
// itself once its instance is set) and the boss warning. Fields left empty here get the host's placeholders.
using UnityEngine;

partial class MainScene
{
	static partial void AddGameplay(SceneBuilder b)
	{
		b.Add<SpriteManager>();
		b.Add<UITextureSpriteManager>();
		b.Add<SoundManager>();
		b.Add<ReviewPop>();
	}
}
