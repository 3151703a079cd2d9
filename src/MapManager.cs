/*
 * Swaps this object's UITexture to a background chosen by index from UITextureSpriteManager,
 * applied at the end of the current frame through a coroutine.
 */
using UnityEngine;
using System.Collections;
public class MapManager : MonoBehaviour {

    #region Method
    void Awake () {
       
    }

    public void SetMap(int selectedBackgroundImageIndex) {
        StartCoroutine(BackGroundCoroutine(selectedBackgroundImageIndex));
    }
    IEnumerator BackGroundCoroutine(int selectedBackgroundImageIndex)
    {
        yield return new WaitForEndOfFrame();

        transform.GetComponent<UITexture>().mainTexture = UITextureSpriteManager.Instance.GetBackGrounpSprite(selectedBackgroundImageIndex).texture;
    }
	#endregion Method
}
