/*
 * Drains a boss countdown slider from full to empty over a time limit read when it is enabled.
 * When the slider is empty it clears the enemies. In boss mode it then opens the retry popup;
 * otherwise it restarts the chapter and re-enables the boss challenge button. TimeState pauses or
 * resumes the drain, and KillTimer empties the bar at once and returns to main mode.
 */
using UnityEngine;

public class BossTimeBar : MonoBehaviour
{
	public static BossTimeBar instance;
	/// <summary>
	/// Multiplier on the drain: 1 runs the countdown and 0 freezes it.
	/// </summary>
	private float fTimeEnable;
	private UISlider m_BossTimeBar;
	private Color screenColor = new Color(0.72156864f, 1f, 0.827451f);
	private float fTimeLimit = 5f;

	/// <summary>
	/// Setting the value to 0 also means the next Update takes the empty-bar branch.
	/// </summary>
	public void KillTimer()
	{
		m_BossTimeBar.value = 0f;
		Debug.Log("원래 모드로 돌아오는 것");
		GameManager.Instance.ReturnMainMode(screenColor, DataManager.Instance.GetLanguage(75), string.Empty, string.Empty, DataManager.Instance.GetLanguage(73));
	}

	public void Awake()
	{
		fTimeEnable = 1f;
		instance = this;
		m_BossTimeBar = GetComponent<UISlider>();
	}

	public void TimeState(bool bState)
	{
		if (bState)
		{
			fTimeEnable = 1f;
		}
		else
		{
			fTimeEnable = 0f;
		}
	}

	public void OnEnable()
	{
		m_BossTimeBar.value = 1f;
		BossBtn.instance.BossGiveUpBtnEnabe();
		// Total seconds for a full bar: the base boss timer plus any extra boss time.
		fTimeLimit = DataManager.Instance.GetBossTimer() + DataManager.Instance.fAddBossTime;
	}

	private void Update()
	{
		// The value stays at or below zero after this, so the branch runs again each frame until
		// OnEnable refills the bar.
		if (m_BossTimeBar.value <= 0f)
		{
			if (StageManager.Instance)
			{
				EnemyManager.Instance.EnemyDelete();
				if (EnemyManager.Instance.bBossMode)
				{
					TimeOver();
					return;
				}
				StageManager.Instance.StartChapter(false);
			}
			BossBtn.instance.BossChallengeBtnEnable();
		}
		else
		{
			// A full bar empties in fTimeLimit seconds; e.g. a limit of 30 at 60 fps takes off
			// about 1/1800 per frame.
			m_BossTimeBar.value -= Time.deltaTime / fTimeLimit * fTimeEnable;
		}
	}

	public void TimeOver()
	{
		RetryPop.instance.ReteryPopUp();
	}
}
