/*
 * Resets a timer when enabled and frees its GameObject to ObjectPoolManager after half a second.
 */
using UnityEngine;

public class HitFXTest : MonoBehaviour {

	private bool bCritical = false;
	private float fTime = 0.0f;

	public void OnEnable () {
		fTime = 0.0f;
	}

	// Update is called once per frame
	public void Update () {

		if (fTime > 0.5f)
		{
			ObjectPoolManager.Instance.Free(gameObject);
		}
		fTime += Time.deltaTime;

	}
}
