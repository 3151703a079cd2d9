// The Main scene's platform objects: the save snapshot, the interstitial ad helper, and the UI Root/Camera/Center under
// which the GDPR accept popup is put.
using UnityEngine;

partial class MainScene
{
	static partial void AddPlatform(SceneBuilder b)
	{
		b.Add<JsonTest>();
		b.Add<AdMobManager>().android_interstitial_id = "ca-app-pub-3940256099942544/1033173712";
		b.Child(b.Add("UI Root"), "Camera/Center");
	}
}
