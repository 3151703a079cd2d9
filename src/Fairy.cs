/*
 * A clickable fairy appears at a random child position of Parents after a 300-second delay and
 * drops rewards on each click. Each click fades it further and spawns pooled items that fly toward
 * the click point. After three clicks it disables its collider, tweens away and schedules its next
 * appearance with Invoke. FairyFlyFunc resets the alpha, the click count and the collider.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Fairy : MonoBehaviour {
	private Vector3[] movePos;
	public Transform Parents;
	
	private float fTweenTime;
	private float fNextTime;
	
	private float fClickDelayTime;
	
	private GameObject itemObj;
	
	private int nTouchCount = 3;
	private int nCurrentTouchCount;
	private Vector3 posVec;

	private void Awake()
	{
		// Delay in seconds for both the first appearance and each return after three clicks.
		// Parents needs at least one child, since FairyFlyFunc indexes movePos with a random child
		// index.
		fNextTime = 300;
		movePos = new Vector3[Parents.childCount];
		for(int i = 0 ; i < Parents.childCount ; i++)
		{
			movePos[i] = Parents.GetChild(i).localPosition;
		}
		Invoke("FairyFlyFunc", fNextTime);
	}

	//요정 알파값 변화 include 보상
	public void ClickFairy()
	{
		// Alpha steps to 200/255 (about 0.78), 150/255 (about 0.59) and 125/255 (about 0.49) on
		// the first, second and third click.
		nCurrentTouchCount++;
		
		//투명도 변경
		if(nCurrentTouchCount == 1)
		{
			transform.GetComponent<UITexture>().alpha = 200.0f / 255.0f;		//200/255 
		}
		else if(nCurrentTouchCount == 2)
		{
			transform.GetComponent<UITexture>().alpha = 150.0f / 255.0f;
		}
		else // >= 3
		{
			transform.GetComponent<UITexture>().alpha = 125.0f / 255.0f;
		}
		
		// Click point in world space with z zeroed; the spawned items fly toward it.
		posVec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		posVec.z = 0.0f;

		// Roll from 1 to 100: up to 30 gives item 0, 31-40 item 1, 41-55 item 2 and 56-70 item 3
		// (30, 10, 15 and 15 percent); 71-90 gives three item-0 drops and 91-100 gives five.
		int nResult = UnityEngine.Random.Range (1, 101);

		if(nResult <= 30)
		{
			itemObj = ObjectPoolManager.Instance.Get ("UIItem");
			itemObj.GetComponent<Item>().nItemIndex = 0;
			itemObj.GetComponent<SpriteRenderer> ().sprite = SpriteManager.Instance.GetSpriteJRBY() [0];
			itemObj.transform.position = transform.position;
			itemObj.GetComponent<Item> ().OnActiveFairy (posVec);
		}
		else if(nResult <= 40)
		{
			itemObj = ObjectPoolManager.Instance.Get ("UIItem");
			itemObj.GetComponent<Item>().nItemIndex = 1;
			itemObj.GetComponent<SpriteRenderer> ().sprite = SpriteManager.Instance.GetSpriteJRBY() [1];
			itemObj.transform.position = transform.position;
			itemObj.GetComponent<Item> ().OnActiveFairy (posVec);
		}
		else if(nResult <= 55)
		{
			itemObj = ObjectPoolManager.Instance.Get ("UIItem");
			itemObj.GetComponent<Item>().nItemIndex = 2;
			itemObj.GetComponent<SpriteRenderer> ().sprite = SpriteManager.Instance.GetSpriteJRBY() [2];
			itemObj.transform.position = transform.position;
			itemObj.GetComponent<Item> ().OnActiveFairy (posVec);
		}
		else if(nResult <= 70)
		{
			itemObj = ObjectPoolManager.Instance.Get ("UIItem");
			itemObj.GetComponent<Item>().nItemIndex = 3;
			itemObj.GetComponent<SpriteRenderer> ().sprite = SpriteManager.Instance.GetSpriteJRBY() [3];
			itemObj.transform.position = transform.position;
			itemObj.GetComponent<Item> ().OnActiveFairy (posVec);
		}
		else if(nResult <= 90)
		{
			StartCoroutine (JewelSpawn_Cor (3));
		}
		else if(nResult <= 100)
		{
			StartCoroutine (JewelSpawn_Cor (5));
		}
		else
		{
			GameObject goldObj = ObjectPoolManager.Instance.Get ("Gold");
			goldObj.GetComponent<Gold>().lGold = DataManager.Instance.GetEnemyGold(false);
			goldObj.GetComponent<SpriteRenderer> ().sprite = SpriteManager.Instance.GetSpriteJRBY() [5];
			goldObj.transform.position = transform.position;
			goldObj.GetComponent<Gold> ().OnActiveFairy (posVec);
		}

		//터치수 초기화
		if(nCurrentTouchCount >= nTouchCount)
		{
			nCurrentTouchCount = 0;
			transform.GetComponent<BoxCollider>().enabled = false;
			transform.DOLocalMove(new Vector3(0, 1000, 0),1f);
			Invoke("FairyFlyFunc", fNextTime);
		}
	}

	/// <summary>
	/// Spawns one item per frame; each target gets a small random offset from 0.001 to 0.01, the
	/// same on x and y, so the items land slightly apart. itemObj is overwritten on each pass.
	/// </summary>
	private IEnumerator JewelSpawn_Cor(int nCount)
	{
		for (int i = 0; i < nCount; i++) 
		{
			itemObj = ObjectPoolManager.Instance.Get ("UIItem");
			itemObj.GetComponent<Item>().nItemIndex = 0;
			itemObj.GetComponent<SpriteRenderer> ().sprite = SpriteManager.Instance.GetSpriteJRBY() [0];
			itemObj.transform.position = transform.position;
			float fOffset = UnityEngine.Random.Range(0.001f, 0.01f);
			itemObj.GetComponent<Item> ().OnActiveFairy (new Vector3(posVec.x + fOffset, posVec.y + fOffset));
			yield return new WaitForEndOfFrame ();
		}
		yield return null;
	}

	//요정 위치 랜덤 이동 , 투명도 원상복귀
	public void FairyFlyFunc()
	{
		transform.GetComponent<UITexture>().alpha = 255.0f/255.0f;	
		nCurrentTouchCount = 0;
	
		// The int overload of Random.Range excludes its upper bound, so any child index from 0 to
		// childCount-1 can be picked.
		int nPosIndex = UnityEngine.Random.Range(0,Parents.childCount);
		transform.localPosition = movePos[nPosIndex];
		transform.GetComponent<BoxCollider>().enabled = true;
	}
}
