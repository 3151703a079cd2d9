/*
 * Pooled coin pickup that returns itself to the pool one second after being shown or repositioned.
 * When disabled with a non-zero amount, it credits that gold, updates the stage and reinforce
 * displays, and launches a black floating text showing the amount.
 */
using UnityEngine;

public class Gold : MonoBehaviour {
	public long lGold;
	float fTime;
	
	public void Update ( ) {
		fTime -= Time.deltaTime;
		if( fTime <= 0 ) {
			Singleton<ObjectPoolManager>.Instance.Free(gameObject);
		}
	}

	public void OnEnable ( ) {
		transform.position = new Vector3(4.5f, -1f, -1f);
		fTime = 1.0f;
	}
	
	public void OnActiveFairy (Vector3 pos ) {
		transform.localPosition = pos;
		fTime = 1.0f;
	}

	public void OnDisable ( ) {
		// A zero amount skips the credit and the floating text.
		if( lGold == 0 ) return;
		
		DataManager.Instance.lGold += lGold;
		StageManager.Instance.GoldChange(lGold);
		
		if( ReinforcePage.instance ) {
			ReinforcePage.instance.UpdateGold();
		}
		
		GameObject go = Singleton<ObjectPoolManager>.Instance.Get("DamageText");
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.GetComponent<TextMesh>().fontSize = 30;
		go.GetComponent<TextMesh>().text = string.Format("{0}", lGold);
		go.GetComponent<TextMesh>().color = Color.black;
		go.transform.position = transform.position;
		go.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 3f);
	}
}
