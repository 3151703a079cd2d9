/*
 * The boss warning (EnemyManager's WarningObject). Shown when a boss comes, while attack and
 * potions are stopped; after a second it lets the fight start (attack, potions, punches) and slides
 * out through EnemyManager.Next. It starts from its own place each time it is shown.
 */
using UnityEngine;

public class ChapterWarning : MonoBehaviour
{
	public static ChapterWarning instance;
	[HideInInspector]
	public bool bFirstStage;
	private Vector3 startPos;

	public void Awake()
	{
		instance = this;
		startPos = transform.localPosition;
	}

	public void OnEnable()
	{
		transform.localPosition = startPos;
		Invoke("WarningEnd", 1f);
	}

	void WarningEnd()
	{
		PlayerManager.Instance.SetCharacterAttack(true);
		SpeedBtn.instance.PotionStopState(true);
		BunnoBtn.instance.PotionStopState(true);
		DropBtn.instance.PotionStopState(true);
		PlayerManager.Instance.PunchState(true);
		EnemyManager.Instance.Next();
	}
}
