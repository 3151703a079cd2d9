/*
 * The retry popup of a boss-mode fight lost on time: its retry button fights the same boss again.
 */
using UnityEngine;

public class RetryPop : MonoBehaviour
{
	public static RetryPop instance;

	public void Awake()
	{
		instance = this;
		gameObject.SetActive(false);
	}

	public void ReteryPopUp()
	{
		gameObject.SetActive(true);
	}

	public void OnClickRetryBtn()
	{
		gameObject.SetActive(false);
		EnemyManager.Instance.OnClickRetry();
	}
}
