// The DOTweenDemo scene: the first commit's two DOTween demos, Basics on two cubes and Sequences on one target.
using UnityEngine;

static class DOTweenDemoScene
{
	[Scene("DOTweenDemo")]
	static void Build(SceneBuilder b)
	{
		var cam = b.Add("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		var basics = b.Add<Basics>();
		basics.cubeA = b.Add("Cube A").transform;
		basics.cubeA.position = new Vector3(-1, 0, 0);
		basics.cubeB = b.Add("Cube B").transform;
		basics.cubeB.position = new Vector3(1, 0, 0);
		b.Add<Sequences>().target = b.Add("Target").transform;
	}
}
