/*
 * The tutorial pointer: bobs up and down (bUpDown) or left and right where StageManager puts it.
 */
using UnityEngine;

public class CheckIcon : MonoBehaviour
{
	[HideInInspector]
	public bool bUpDown;
	private float fTime;
	private float fOffset;

	public void Update()
	{
		fTime += Time.deltaTime;
		float f = Mathf.Sin(fTime * 8f) * 15f;
		transform.localPosition += (bUpDown ? Vector3.up : Vector3.right) * (f - fOffset);
		fOffset = f;
	}
}
