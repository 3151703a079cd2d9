using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	// A fresh save folder holding the given saved values (JSON of Easy Save 2's File.txt).
	static string Save(string json)
	{
		var dir = Path.Combine(Path.GetTempPath(), "punch-gameplay-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "File.txt"), json);
		return dir;
	}

	[Scene("GameplayPool")]
	static void PoolScene(SceneBuilder b)
	{
		b.Add<DataManager>();
		b.Add<ObjectPoolManager>();
	}

	// Get hands out an active copy and Free takes it back; a copy freed twice (a punch can be) is still handed out
	// once only, and a pool that runs out makes more. Every copy was enabled once on creation, so a tutorial board
	// plays its entrance on its first Get.
	[Fact]
	public void PoolHandsOutAndTakesBackEachCopyOnce()
	{
		var r = new Runner("GameplayPool", Save("{}"));
		r.Start(TextWriter.Null);
		r.Execute("wait 0.1");
		var pool = ObjectPoolManager.Instance;
		Assert.True(pool.bInit);
		GameObject text = pool.Get("DamageText");
		Assert.True(text.activeSelf);
		pool.Free(text);
		pool.Free(text);
		Assert.False(text.activeSelf);
		var handed = new HashSet<GameObject>();
		for (int i = 0; i < 100; i++) Assert.True(handed.Add(pool.Get("DamageText")));
		Assert.Contains(text, handed);
		Assert.Equal(new Vector3(12f, 5f, 1f), pool.Get("Enemy99").transform.position);
		r.End();
	}
}
