/*
 * Keeps a static handle so other pages can show or hide the Mark object.
 */
using UnityEngine;

public class BossmodeMark : MonoBehaviour
{
	public static BossmodeMark instance;
	public GameObject Mark;

	private void Awake()
	{
		instance = this;
	}

	public void SetBossModeMark(bool bState)
	{
		Mark.SetActive(bState);
	}
}
