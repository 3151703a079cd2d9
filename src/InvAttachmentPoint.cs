/*
 * Keeps at most one instance of a prefab parented to this transform, and swaps it when a different
 * prefab is attached.
 */
using UnityEngine;

/// <summary>
/// This script demostrates how attachment points work.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the desired prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again keeps the current instance. Passing null destroys it and
		// leaves no child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			// Attach a prefab such as a backpack to the player
			if (mPrefab != null)
			{
				Transform ap = transform;
				mChild = (GameObject)Instantiate(mPrefab, ap.position, ap.rotation);
				Transform t = mChild.transform;
				t.parent = ap;
				// Resetting the local values after parenting snaps the child onto the point and
				// makes it follow the point's scale.
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
