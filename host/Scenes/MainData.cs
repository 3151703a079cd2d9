// Main scene, data area: DataManager first (its Awake loads the sheets and the save before any other component reads
// them), with its full-screen blocker (off until BlindSetting turns it on).
using UnityEngine;

partial class MainScene
{
	static partial void AddData(SceneBuilder b)
	{
		var data = b.Add<DataManager>();
		var blind = b.Add("Blind", data.gameObject);
		blind.SetActive(false);
		b.Set(data, "BlindObject", blind);
	}
}
