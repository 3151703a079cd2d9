/*
 * Pooled punch projectile. Each time it is enabled it rolls for a critical hit and computes
 * lDamage from DataManager stats, doubling its scale on a crit. FixedUpdate pushes it along its
 * local right axis. Update returns it to the pool when punching stops or after three seconds.
 */
using UnityEngine;

public class Shot : MonoBehaviour {

	float fLifeTime = 0;
	float zRotation = 0;
	public Sprite punchsprite;
	public bool bCritical;
	public long lDamage = 0;

	public void OnEnable()
	{
		fLifeTime = 0;
		// Rolls a number from 0 to 100, so the chance below is read as a percent.
		float fRandomChance = Random.Range(0f,100f);

		// The base chance is scaled by 100 and the other bonuses are added as percents. For
		// example, 0.1 plus 5 gives 15, so a roll of 12 is a crit and a roll of 20 is not.
		float fCriticalChance = DataManager.Instance.GetCriticalChance()*100f+DataManager.Instance.GetCriticalAddChance()+DataManager.Instance.fAddCriticalChance+DataManager.Instance.fAddBuddyCriticalRat;

		if (fCriticalChance > fRandomChance)
			bCritical = true;
		else
			bCritical = false;

		float AddCriticalDmg = 0;
		// A value other than "0" is split into a low and a high bound, for example "10~30", and a
		// bonus is drawn between them.
		if (DataManager.Instance.sAddCriticalDmgRat != "0") 
		{
			char[] delimiterChars = {' ', ',', '.', ':', '\t','~'};

			string[] words = DataManager.Instance.sAddCriticalDmgRat.Split (delimiterChars);
			AddCriticalDmg = Random.Range (float.Parse (words[0]), float.Parse(words[1]));
		}

		if (bCritical) 
		{
			transform.localScale = new Vector3(2f,2f,1f);
			// Each percent bonus is truncated separately. For example, 1000 damage with 10 and 5
			// percent gives 1000 + 100 + 50 = 1150.
			lDamage = DataManager.Instance.GetPunchDamage() + (long)((float)DataManager.Instance.GetPunchDamage() * DataManager.Instance.fAddAttackRate/100) +(long)((float)DataManager.Instance.GetPunchDamage()* DataManager.Instance.fAddBuddyAttackRate / 100);
			// The bonus is added to the rate as a fraction. For example, a rate of 1.5 with a
			// bonus of 20 gives 1.7, so 1150 becomes 1955.
			lDamage = (long)((float)lDamage * (DataManager.Instance.GetCriticalDamageRate () + AddCriticalDmg/100f)); 
		}
		else
		{
			transform.localScale = new Vector3(1f,1f,1f);
			lDamage = DataManager.Instance.GetPunchDamage()  + (long)((float)DataManager.Instance.GetPunchDamage () * DataManager.Instance.fAddAttackRate / 100) +(long)((float)DataManager.Instance.GetPunchDamage()* DataManager.Instance.fAddBuddyAttackRate / 100);
		}
	}

	public void OnDisable()
	{
		transform.localScale = new Vector3 (1, 1, 1);
	}
	public void FixedUpdate ()
	{
		float rigidMove = 500;
		// Multiplying by fixedDeltaTime keeps the speed tied to the physics step, giving 10 units
		// per second at a 0.02 step.
		transform.GetComponent<Rigidbody2D> ().velocity = transform.right * Time.fixedDeltaTime * rigidMove;
	}
	// Update is called once per frame
	void Update () {

		if(!PlayerManager.Instance.bPunchState)
		{
			ObjectPoolManager.Instance.Free(gameObject);
		}

		fLifeTime +=Time.deltaTime;

		zRotation = transform.rotation.eulerAngles.z;
		Quaternion rotation = Quaternion.Euler(0,0,-zRotation);

        // Turns toward the negated z angle by a small fraction each frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*1f);

		// Upper limit on lifetime, in seconds.
		if (fLifeTime > 3)
		{
			ObjectPoolManager.Instance.Free(gameObject);
		}
	}
}
