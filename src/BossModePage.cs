/*
 * Shows and hides the boss-mode page and, once GameManager exists, sets its title from language
 * entry 69. Opening the page also hides the boss-mode mark through BossmodeMark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossModePage : MonoBehaviour
{
	public static BossModePage instance;
	public UILabel bossModeTitle;


	public void Awake()
	{
		instance = this;
		StartCoroutine(Init());
	}

	/// <summary>
	/// Waits frame by frame until GameManager.Instance exists, so the title is only set once that
	/// manager is up.
	/// </summary>
	private IEnumerator Init()
	{
		while (!GameManager.Instance)
		{
			yield return new WaitForEndOfFrame();
		}
		bossModeTitle.text = DataManager.Instance.GetLanguage(69);
	}

	public void Active()
	{
		gameObject.SetActive(true);
		if (!DataManager.Instance.arFirstBossMode[0])
		{
			Debug.Log("보스모드 페이지active");
		}
		BossmodeMark.instance.SetBossModeMark(false);
	}

	public void DisActive()
	{
		gameObject.SetActive(false);
	}
}
