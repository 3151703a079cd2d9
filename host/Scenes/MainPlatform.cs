// The Main scene's platform objects: the UI Root/Camera/Center under which the GDPR accept popup is put.
using UnityEngine;

partial class MainScene
{
	static partial void AddPlatform(SceneBuilder b)
	{
		b.Child(b.Add("UI Root"), "Camera/Center");
	}
}
