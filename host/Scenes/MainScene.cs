// The Main scene (the game), split by area: each area adds its objects in its own partial method, written in its own
// file host/Scenes/Main<Area>.cs as `partial class MainScene { static partial void AddData(SceneBuilder b) { ... } }`.
//
// Scene builder API (host/SceneBuilder.cs), b being the SceneBuilder:
//   GameObject go = b.Add("Name", parentOrNull, typeof(A), typeof(B));   // new active object with components
//   GameObject go = b.Add("Name", typeof(A));                            // same, at the root
//   A a = b.Add<A>(parentOrNull, "Name");                                // object named Name (default: A) holding an A
//   GameObject c = b.Child(go, "Panel/Button");                          // child by path, made where missing
//   b.Set(component, "field", value);                                    // any field/property, any visibility
//   go.tag = "Player"; go.SetActive(false); go.transform.localPosition = ...   // plain engine calls work too
// Objects are built in the order added; Load then calls Awake/OnEnable on each active object in that order.
// After every Add* ran, serialized fields still null are wired (see SceneBuilder.Wire): engine/UI/NGUI types get
// blank placeholders, a field of one of the project's component types gets the scene's object of that type.
using UnityEngine;

partial class MainScene
{
	[Scene("Main")]
	internal static void Build(SceneBuilder b)
	{
		var cam = b.Add("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		AddData(b);
		AddGameplay(b);
		AddPlatform(b);
		AddServer(b);
		AddPages(b);
		AddGameJobs(b);
		AddPlatformJobs(b);
	}

	static partial void AddData(SceneBuilder b);
	static partial void AddGameplay(SceneBuilder b);
	static partial void AddPlatform(SceneBuilder b);
	static partial void AddServer(SceneBuilder b);
	static partial void AddPages(SceneBuilder b);
	static partial void AddGameJobs(SceneBuilder b);
	static partial void AddPlatformJobs(SceneBuilder b);
}
