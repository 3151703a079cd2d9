/*
 * Hit effect that grows its x and y scale by five units per second and frees itself to
 * ObjectPoolManager once its timer passes 0.05 seconds.
 */
using UnityEngine;

public class HitFX : MonoBehaviour {

	private bool bCritical = false;
	private float fTime = 0.0f;

	public void OnEnable () {

		fTime = 0.0f;
	}

	// Update is called once per frame
	public void Update () {

		if (fTime > 0.05f)
		{
			ObjectPoolManager.Instance.Free(gameObject);
		}
		fTime += Time.deltaTime;
		
		transform.localScale += new Vector3(5.0f*Time.deltaTime,5.0f*Time.deltaTime,0);
	}
}
