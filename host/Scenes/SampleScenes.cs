// The plug-in samples' scenes (jobs 27-30, 33 of shared/JOBS.md): each sample's object with the children that its
// code finds by path; fields left empty are wired by the builder (see MainScene.cs).
using UnityEngine;
using UnityEngine.UI;

static class SampleScenes
{
	// Buttons under go, each made at its path and given a Button.
	static void Buttons(SceneBuilder b, GameObject go, params string[] paths)
	{
		foreach (var p in paths) b.Child(go, p).AddComponent<Button>();
	}

	[Scene("MadSocialSample")]
	static void MadSocial(SceneBuilder b)
	{
		var go = b.Add("MadSocialSample", typeof(MadSocialSample));
		Buttons(b, go, "btnBack", "FbPanel/FbLogin", "FbPanel/FbShare", "FbPanel/FbEvent0", "FbPanel/FbEvent1", "FbPanel/FbEvent2");
		foreach (var p in new[] { "Gpg", "IOSGC" })
			Buttons(b, go, p + "Panel/" + p + "Login", p + "Panel/" + p + "ShowAchievement", p + "Panel/" + p + "ShowLeaderBoard",
				p + "Panel/" + p + "AchievementEvent", p + "Panel/" + p + "LeaderboardEvent");
	}

	[Scene("MadIAPSample")]
	static void MadIAP(SceneBuilder b)
	{
		Buttons(b, b.Add("MadIAPSample", typeof(MadIAPSample)), "Panel/Button1");
	}

	[Scene("DsCrossPromoSample")]
	static void DsCrossPromo(SceneBuilder b)
	{
		b.Add("DsCrossPromoSample", typeof(DsCrossPromoSample));
	}

	// The game (scene Main), whose managers the pools' Player copy needs, with: HitFX as the pools hand it out
	// (ObjectPoolManager.Get HitFX), HitFXTest on an object of the HitFX pool's name (Free returns an object to the pool of
	// its name), MapManager on the map's texture (SetMap; the scene's first UITexture), FbSetting.instance from a call.
	[Scene("Effects")]
	static void Effects(SceneBuilder b)
	{
		b.Add("Map", typeof(UITexture), typeof(MapManager));
		MainScene.Build(b);
		b.Add("HitFX", typeof(SpriteRenderer), typeof(HitFXTest));
	}
}
