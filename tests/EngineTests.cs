using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineProbe : MonoBehaviour
{
	public string log = "";
	IEnumerator Start() { log += "S"; yield return new WaitForSeconds(0.5f); log += "W"; yield return Sub(); log += "E"; }
	IEnumerator Sub() { yield return null; log += "N"; }
	IEnumerator Later() { yield return new WaitForSeconds(0.1f); log += "L"; }
	void Ping() { log += "I"; }
	void OnTriggerEnter2D(Collider2D c) { log += "T"; }
	void OnDisable() { log += "D"; }
	public void Hide() { StartCoroutine(Later()); gameObject.SetActive(false); }

	[Scene("EngineProbe")]
	static void Build(SceneBuilder b)
	{
		b.Add<EngineProbe>().gameObject.AddComponent<BoxCollider2D>();
		var shot = b.Add("Shot", typeof(BoxCollider2D), typeof(Rigidbody2D));
		shot.transform.position = new Vector3(-3, 0, 0);
		shot.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
	}
}

public class EngineTests
{
	// The frame rules the jobs rest on: Start as a coroutine, WaitForSeconds on the game clock, a nested IEnumerator,
	// Invoke, a trigger when a moving box starts to overlap (once), and deactivation stopping coroutines.
	[Fact]
	public void CoroutinesInvokeTriggersAndDeactivationFollowTheGameClock()
	{
		var r = new Runner("EngineProbe", Path.Combine(Path.GetTempPath(), "punch-engine-" + Guid.NewGuid().ToString("N")));
		Assert.Equal("SI\nSIWNE\nSIWNET\nSIWNET\nSIWNETD\ninactive",
			r.Run("call EngineProbe.Invoke Ping 0.2\nwait 0.3\nshow EngineProbe.log\nwait 0.3\nshow EngineProbe.log\nwait 0.2\nshow EngineProbe.log\nwait 1\nshow EngineProbe.log\n"
				+ "call EngineProbe.Hide\nwait 0.5\nshow EngineProbe.log\nshow EngineProbe.gameObject"));
	}
}
