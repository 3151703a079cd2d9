/*
 * Makes a pulsing background by switching the scale between 1.6 and 1.8 every 0.05 seconds.
 */
using UnityEngine;

public class BunnoBackGroundEffect : MonoBehaviour
{
	private float fTime;

	private bool bState;

	public void OnEnable()
	{
		fTime = 0f;
		bState = true;
	}

	/// <summary>
	/// The parameter hides the field of the same name; the caller passes the field in.
	/// </summary>
	private void UpdateScale(bool bState)
	{
		if (bState)
		{
			base.transform.localScale = new Vector3(1.6f, 1.6f, 1f);
		}
		else
		{
			base.transform.localScale = new Vector3(1.8f, 1.8f, 1f);
		}
	}

	public void Update()
	{
		if (fTime < 0.05f)
		{
			fTime += Time.deltaTime;
			return;
		}
		// With bState true on enable, the first switch after 0.05 seconds sets 1.6.
		fTime = 0f;
		UpdateScale(bState);
		bState = !bState;
	}
}
