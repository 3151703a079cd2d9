// The Main scene's platform objects: the sign-in and cloud-save manager with the boxes its code opens (the question
// box's title label is its child 0, the result box has its CloseBtn), the save snapshot, the interstitial and
// rewarded ad helpers, and the UI Root/Camera/Center under which the GDPR accept popup is put.
using UnityEngine;

partial class MainScene
{
	static partial void AddPlatform(SceneBuilder b)
	{
		GPGSManager gpgs = b.Add<GPGSManager>();
		gpgs.GoogleBox = b.Add("GoogleBox", gpgs.gameObject);
		gpgs.ResultBox = b.Add("ResultBox", gpgs.gameObject);
		b.Child(gpgs.ResultBox, "CloseBtn");
		gpgs.QuestionBox = b.Add("QuestionBox", gpgs.gameObject);
		b.Add<UILabel>(gpgs.QuestionBox, "Title");
		foreach (GameObject box in new GameObject[] { gpgs.GoogleBox, gpgs.ResultBox, gpgs.QuestionBox }) box.SetActive(false);
		b.Add<JsonTest>();
		b.Add<AdMobManager>().android_interstitial_id = "ca-app-pub-3940256099942544/1033173712";
		b.Add<UnityAdsHelper>().gameId = "local";
		b.Child(b.Add("UI Root"), "Camera/Center");
	}
}
