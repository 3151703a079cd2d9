/*
 * A pooled helper projectile that decides on firing whether it is a critical hit, then flies
 * forward each physics step. Each frame it turns gradually toward a fixed local point. It goes
 * back to the object pool after 3 seconds or when the player's punch state ends.
 */
using UnityEngine;

public class BuddyShot : MonoBehaviour 
{

	private float fLifeTime;			// 수명시간
	private float zRotation;
	public bool bCritical;
	public long lDamage;
	public float fCriticalChance;
	public float fCriticalRate;



	// 각도를 설정하는 순간 발사
	public void FireStert()
	{
		fLifeTime = 0.0f;
		transform.rotation = Quaternion.identity; 
		float fRandomChance = Random.Range(0.0f, 1.0f);
		if(fCriticalChance > fRandomChance)
		{
			bCritical = true;
		}
		else
		{
			bCritical = false;
		}
		
		if(bCritical)
		{
			transform.localScale = new Vector3(2.0f, 2.0f, 1f);
			// The rate is truncated to a whole number before multiplying; e.g. damage 100 with
			// rate 2.5 becomes 100 + 100 * 2 = 300.
			lDamage = lDamage + lDamage * (long)fCriticalRate;
		}
		else
		{
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

	/// <summary>
	/// Resets scale and rotation so a pooled shot reused later starts from the normal state.
	/// </summary>
	public void OnDisable()
	{
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		transform.localRotation = Quaternion.identity;
	}

	public void  FixedUpdate () 
	{
		// Sets speed each physics step along the shot's facing (transform.right), so turning the
		// shot also turns its path.
		GetComponent<Rigidbody2D> ().velocity = transform.right * Time.fixedDeltaTime * 500f;
	}


	
	// 갱신
	void Update () 
	{
		if(!PlayerManager.Instance.bPunchState)
		{
			
			Singleton<ObjectPoolManager>.Instance.Free(gameObject);

		}
		
		fLifeTime += Time.deltaTime;
		
		// Direction from the shot toward the fixed local point (5.7, -0.7).
		Vector3 dVec = new Vector3(5.7f, -0.7f) - transform.localPosition;
		
		// The orientation that faces dVec, which the current rotation is blended toward.
		Quaternion tDir = Quaternion.FromToRotation(Vector3.right, dVec);
		
		// The blend factor grows with total game time and Lerp clamps it at 1; e.g. at Time.time
		// 500 it is 0.5 per frame.
		transform.rotation = Quaternion.Lerp(transform.rotation, tDir, 0.001f * Time.time);

		if(fLifeTime > 3f)
		{
			Singleton<ObjectPoolManager>.Instance.Free(gameObject);
		}
	}	
}
