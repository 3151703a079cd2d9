/*
 * Keeps one pooled enemy object on screen at a time and swaps it between a normal mob, a stage
 * boss and a boss-mode boss. Each create call hides the previous object and the HP and timer
 * sliders, takes a new object from ObjectPoolManager, sets its sprite, scale and HP, and hands it
 * the sliders. During boss fights it pauses player attacks, potion buttons and punches, and it
 * restores them when a mob returns or a boss-mode run runs out. Boss-mode runs step through stored
 * arrays with nBossCount. Readiness is reported through bReady once the Init coroutine sees
 * GameManager finish.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class EnemyManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; other scripts and this class itself reach the manager through it.
	/// </summary>
	public static EnemyManager Instance;
	
	/// <summary>
	/// Object currently on screen. It is null until the first create call, and EnemyDelete and
	/// EnemyHpBarReady use it without a check, so they need a create call first.
	/// </summary>
	private GameObject	currentObj;
	/// <summary>
	/// Cached by UpdateEnemtSprite and applied by CreateEnemy, so it must be refreshed before the
	/// mob is created if it is to match the current enemy name.
	/// </summary>
	private Sprite enemySprite;
	/// <summary>
	/// False until Init has seen GameManager report its init state; read through
	/// GetBoolEnemyCreateState.
	/// </summary>
	private bool bReady;
	
	/// <summary>
	/// These three sliders are handed to each new Enemy or Boss script and hidden whenever the
	/// displayed object is replaced.
	/// </summary>
	public UISlider BossUISlider;
	public UISlider BossTimeSlider;
	public UISlider MobUISlider;
	
	/// <summary>
	/// Set to true by both CreateBossMode overloads. It decides whether EnemyDelete talks to the
	/// Boss or the Enemy component, and it turns EnemyHpBarReady into a no-op.
	/// </summary>
	[HideInInspector]
	public bool bBossMode;
	
	public GameObject WarningObject;
	
	public GameObject bossBtn;
	public GameObject ChapterLabel;
	public GameObject StageLabel;
	
	/// <summary>
	/// Only stored and returned by UpdateGoldDrop and GetGoldDropState; nothing else in this class
	/// reads it.
	/// </summary>
	private bool bDrop;
	
	private void Awake()
	{
		Instance = this;
		bReady = false;
		StartCoroutine(Init());
	}
	
	//몹,보스 자신을 지운다
	public void EnemyDelete()
	{
		// Hides the mob HP bar, then forwards deletion to the component that matches the current
		// mode: Boss in boss mode, Enemy otherwise.
		if(!!MobUISlider)
			NGUITools.SetActive(MobUISlider.gameObject,false);
		else
			Debug.LogError("EnemyManager MobUISlider is null");

		if(!bBossMode)
			currentObj.GetComponent<Enemy>().EnemyDelete();
		else
			currentObj.GetComponent<Boss>().EnemyDelete();
	}
	
	public void UpdateEnemtSprite()
	{
		enemySprite = SpriteManager.Instance.GetEnemySprite(DataManager.Instance.GetEnemyNameEng());
	}

	public void UpdateGoldDrop(bool bActive)
	{
		bDrop = bActive;
	}
	
	public bool GetGoldDropState()
	{
		return bDrop;
	}
	
	//모드 몇번 찍는지
	int nBossCount;
	/// <summary>
	/// nBossCount, declared above, indexes both arrays for the next boss to spawn. arBoss holds row
	/// indices into bossmodeSheet, arChar holds the matching look, and nCurrentArCount holds how
	/// many bosses the run has. The coroutine CreateBossMode copies them in so that retries and the
	/// parameterless overload can reuse them.
	/// </summary>
	int[] arBoss;
	int[] arChar;
	int nCurrentArCount;
	[HideInInspector]
	public bool bCor;
	private Color screenColor = new Color(0.72156864f, 1f, 0.827451f);
	/// <summary>
	/// Steps the index back one so the coroutine rebuilds the boss just fought. Example: with three
	/// bosses, nBossCount is 2 after the second spawn; retry makes it 1, the coroutine reads row
	/// arBoss[1] again and leaves the index at 2.
	/// </summary>
	public void OnClickRetry ()
	{
		nBossCount--;
		StartCoroutine (CreateBossMode (arBoss, arChar, nCurrentArCount,true));
	}
	
	/// <summary>
	/// Starts or retries a boss-mode run. Both arrays need an element at index nBossCount, and
	/// arBoss[0] decides whether a one-time story event plays first. The warning banner and the
	/// boss timer start only after that event is done.
	/// </summary>
	public IEnumerator CreateBossMode(int[] arBoss,int[] arChar, int arCount,bool bRetry)
	{
		Debug.Log("모드선택 보스 생성");
		Debug.Log("모드선택 보스 생성");
		
		//공격 멈춤,포션 멈춤,펀치 clear
		Debug.Log("공격 멈춤,포션 멈춤,펀치 clear");
		// bBossMode may still be false from normal play here, so the current mob's HP bar is
		// readied; on a retry bBossMode is already true and the call does nothing.
		EnemyManager.Instance.EnemyHpBarReady();
		PlayerManager.Instance.SetCharacterAttack(false);
		SpeedBtn.instance.PotionStopState(false);
		BunnoBtn.instance.PotionStopState(false);
		DropBtn.instance.PotionStopState(false);
		PlayerManager.Instance.PunchState(false);
		bossBtn.SetActive(false);
		ChapterLabel.SetActive(false);
		StageLabel.SetActive(false);
		
		// A fresh run starts from the first boss; a retry keeps the index that OnClickRetry
		// already stepped back.
		if(!bRetry)
			nBossCount = 0;
		this.arBoss = arBoss;
		this.arChar = arChar;
		this.nCurrentArCount = arCount;
		bBossMode = true;
		
		// The old object is disabled before the pool hands out a new one, so only one enemy stays
		// visible.
		if(!!currentObj)
			currentObj.SetActive(false);
		if(!!BossUISlider)
			NGUITools.SetActive(BossUISlider.gameObject,false);
		if(!!MobUISlider){
			NGUITools.SetActive(MobUISlider.gameObject,false);
		}
		
		//오브젝트 풀에서 가져온다
		currentObj = ObjectPoolManager.Instance.Get("Boss");
		
		//미니게임 이미지
		if(arChar[nBossCount] == 54)
		{
			// Look values 54 to 58 select fixed enemy sprites by name. Any other value, in the
			// final else, is a row of characterSkinSheet, and the first sprite of that skin is
			// used.
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetEnemySprite("skin17ho04");
		}
		else if(arChar[nBossCount] == 56)
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetEnemySprite("skinbreezer04");
		}
		else if(arChar[nBossCount] == 55)
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetEnemySprite("skin18ho04");
		}
		else if(arChar[nBossCount] == 57)
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetEnemySprite("skin20ho04");
		}
		else if(arChar[nBossCount] == 58)
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetEnemySprite("skin21ho04");
		}
		else
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[arChar[nBossCount]].Skinname)[0];
		}
		Boss Script = currentObj.GetComponent<Boss>();
		Script.SetBossUISlider(BossUISlider);
		Script.SetBossTimeSlider(BossTimeSlider);

		// The boss timer stays paused while the boss is set up and any story plays; it is switched
		// back on at the end.
		BossTimeBar.instance.TimeState(false);

		// Negative x mirrors the sprite horizontally at 2.9 times size.
		currentObj.transform.localScale = new Vector3(-2.9f, 2.9f,1f);
		// HP and id come from the bossmodeSheet row named by arBoss at the current index.
		Script.lHp = DataManager.Instance.bossmodeSheet.dataArray[arBoss[nBossCount]].Bosshp;
		Script.nBossId = DataManager.Instance.bossmodeSheet.dataArray[arBoss[nBossCount]].Id;
		Debug.Log(DataManager.Instance.bossmodeSheet.dataArray[arBoss[nBossCount]].Bosshp );
		// Advanced only after the row is read, so the next call moves on to the next boss and a
		// retry must step back first.
		nBossCount++;
		// Each check below pairs one first-boss value with a fixed slot in arFirstBossMode. The
		// slots run 0 to 19 in listing order, not in value order; for example, 57 maps to slot 6
		// and 30 to slot 8. The values are distinct, so at most one event plays. The flag is saved
		// before the event starts, so it is recorded as seen as soon as the story begins.
		if(arBoss[0] == 1)
		{
			if(!DataManager.Instance.arFirstBossMode[0])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[0] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("첫번째 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(0));
				while(!bCor)
				{
					// Polls once per frame; unless another script sets bCor to true, the coroutine
					// never reaches the warning and timer below.
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 5)
		{
			
			if(!DataManager.Instance.arFirstBossMode[1])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[1] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("두번째 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(1));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 10)
		{
			if(!DataManager.Instance.arFirstBossMode[2])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[2] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("세번째 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(2));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 15)
		{
			if(!DataManager.Instance.arFirstBossMode[3])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[3] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("4 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(3));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 20)
		{
			if(!DataManager.Instance.arFirstBossMode[4])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[4] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("5 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(4));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 25)
		{
			if(!DataManager.Instance.arFirstBossMode[5])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[5] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("6 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(5));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 57)
		{
			if(!DataManager.Instance.arFirstBossMode[6])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[6] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("7 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(6));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 62)
		{
			if(!DataManager.Instance.arFirstBossMode[7])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[7] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("8 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(7));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 30)
		{
			if(!DataManager.Instance.arFirstBossMode[8])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[8] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("9 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(8));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 35)
		{
			if(!DataManager.Instance.arFirstBossMode[9])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[9] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("10 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(9));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 40)
		{
			if(!DataManager.Instance.arFirstBossMode[10])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[10] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("11 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(10));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 44)
		{
			if(!DataManager.Instance.arFirstBossMode[11])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[11] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("12 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(11));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 47)
		{
			if(!DataManager.Instance.arFirstBossMode[12])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[12] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("13 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(12));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 48)
		{
			if(!DataManager.Instance.arFirstBossMode[13])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[13] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("14 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(13));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 50)
		{
			if(!DataManager.Instance.arFirstBossMode[14])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[14] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("15 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(14));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 52)
		{
			if(!DataManager.Instance.arFirstBossMode[15])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[15] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("16 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(15));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 53)
		{
			if(!DataManager.Instance.arFirstBossMode[16])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[16] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("17 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(16));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 55)
		{
			if(!DataManager.Instance.arFirstBossMode[17])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[17] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("18 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(17));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
				
			}
		}
		
		if(arBoss[0] == 67)
		{
			if(!DataManager.Instance.arFirstBossMode[18])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[18] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("19 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(18));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}
		
		if(arBoss[0] == 69)
		{
			if(!DataManager.Instance.arFirstBossMode[19])
			{
				bCor = false;
				DataManager.Instance.arFirstBossMode[19] = true;
				DataManager.Instance.SaveData(DataManager.Instance.arFirstBossMode,"arFirstBossMode");
				Debug.Log("20 모드 처음 실행시 이벤트");
				StartCoroutine(StageManager.Instance.BossStroyEvent(19));
				while(!bCor)
				{
					yield return  new WaitForEndOfFrame();
				}
			}
		}

		// Reached only after any story has finished: shows the warning banner and starts the boss
		// countdown.
		WarningObject.SetActive(true);
		BossTimeBar.instance.TimeState(true);
		yield return null;
	}
	
	//보스 테이지가 아닐때 체력바 활성화 하는 함수
	public void EnemyHpBarReady()
	{
		// In boss mode currentObj is a Boss, so the call is forwarded only for normal mobs.
		if(bBossMode)
			return;
		currentObj.GetComponent<Enemy>().EnemyHpBarReady();
	}
	
	//보스 모드 끝
	public void EndMode()
	{
		// Brings back the boss button and the chapter and stage labels that the coroutine
		// CreateBossMode hides.
		bossBtn.SetActive(true);
		ChapterLabel.SetActive(true);
		StageLabel.SetActive(true);
	}
	
	//다른 모드 끝
	public void ReturnModeEnd()
	{
	}
	
	//80001~80006 보스만 들어간다
	public void CreateBossMode()
	{
		// Spawns the next boss of the stored run, or ends the run. Once nBossCount reaches
		// nCurrentArCount (for example 3 of 3 after the third spawn), attacks, potions and punches
		// come back, and GameManager returns to main mode with screenColor and language entries 75
		// and 73. Unlike the coroutine, this overload plays no story, shows the warning and starts
		// the timer before building the boss, and knows only 55 and 58 as fixed looks.
		if(nCurrentArCount <= nBossCount)
		{
			Debug.Log("원래 모드로 돌아오는 것");
			PlayerManager.Instance.SetCharacterAttack(true);
			SpeedBtn.instance.PotionStopState(true);
			BunnoBtn.instance.PotionStopState(true);
			DropBtn.instance.PotionStopState(true);
			PlayerManager.Instance.PunchState(true);
			GameManager.Instance.ReturnMainMode(screenColor,DataManager.Instance.GetLanguage(75),string.Empty ,string.Empty, 
			                                   DataManager.Instance.GetLanguage(73));
			return;
		}

		WarningObject.SetActive(true);
		
		// bBossMode is already true once a run has started, so this call has no effect here.
		Instance.EnemyHpBarReady();
		PlayerManager.Instance.SetCharacterAttack(false);
		SpeedBtn.instance.PotionStopState(false);
		BunnoBtn.instance.PotionStopState(false);
		DropBtn.instance.PotionStopState(false);
		PlayerManager.Instance.PunchState(false);
		
		BossTimeBar.instance.TimeState(true);
		
		bBossMode = true;
		
		if(!!currentObj)
			currentObj.SetActive(false);
		if(!!BossUISlider)
			NGUITools.SetActive(BossUISlider.gameObject,false);
		if(!!MobUISlider){
			NGUITools.SetActive(MobUISlider.gameObject,false);
		}
		
		//오브젝트 풀에서 가져온다
		currentObj = ObjectPoolManager.Instance.Get("Boss");
		
		//미니게임 이미지
		if(arChar[nBossCount] == 55)
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetEnemySprite("skin18ho04");
		}
		else if(arChar[nBossCount] == 58)
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetEnemySprite("skin21ho04");
		}
		else
		{
			currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[arChar[nBossCount]].Skinname)[0];
		}
		
		Boss Script = currentObj.GetComponent<Boss>();
		Script.SetBossUISlider(BossUISlider);
		Script.SetBossTimeSlider(BossTimeSlider);
		// Uses the same mirrored 2.9 scale and sheet lookup as the coroutine, then advances the
		// index.
		currentObj.transform.localScale = new Vector3(-2.9f, 2.9f,1f);
		Script.lHp = DataManager.Instance.bossmodeSheet.dataArray[arBoss[nBossCount]].Bosshp;
		Script.nBossId = DataManager.Instance.bossmodeSheet.dataArray[arBoss[nBossCount]].Id;
		Debug.Log(DataManager.Instance.bossmodeSheet.dataArray[arBoss[nBossCount]].Bosshp );
		nBossCount++;
	}
	
	//enemy
	public void CreateEnemy(int nCheapter, int nStage, bool bBoss)
	{
		// Creates a normal mob or a stage boss. When ChapterWarning is present, player actions are
		// re-enabled first and its bFirstStage is cleared.
		if(!!ChapterWarning.instance)
		{
			PlayerManager.Instance.SetCharacterAttack(true);
			SpeedBtn.instance.PotionStopState(true);
			BunnoBtn.instance.PotionStopState(true);
			DropBtn.instance.PotionStopState(true);
			PlayerManager.Instance.PunchState(true);
			ChapterWarning.instance.bFirstStage = false;
		}
		
		if(nStage == 0)
		{
			BossBtn.instance.BossBtnDisable();
		}
		
		// Running DOTween tweens on the old object are killed without jumping to their end, so
		// none of them keeps moving it after it goes back to the pool.
		if(!!currentObj)
			currentObj.transform.DOKill(false);
		
		if(!!currentObj)
			currentObj.SetActive(false);
		if(!!BossUISlider)
			NGUITools.SetActive(BossUISlider.gameObject,false);
		// Unlike the boss-mode creators, this also hides the boss time slider.
		if(!!BossTimeSlider)
			NGUITools.SetActive(BossTimeSlider.gameObject,false);
		if(!!MobUISlider){
			NGUITools.SetActive(MobUISlider.gameObject,false);
		}else
			Debug.LogError("EnemyManager MobUISlider is null");

		//오브젝트 풀에서 가져온다
		currentObj = ObjectPoolManager.Instance.Get("enemy");
		
		// Uses the sprite cached by UpdateEnemtSprite.
		currentObj.GetComponent<SpriteRenderer>().sprite = enemySprite;
		
		Enemy Script = currentObj.GetComponent<Enemy>();
		Script.bBoss = bBoss;
		Script.SetBossUISlider(BossUISlider);
		Script.SetBossTimeSlider (BossTimeSlider);
		Script.SetMobUISliderr (MobUISlider);
		Script.SetData(nCheapter, nStage);

		// A stage boss stops player actions, shows the warning and is drawn at 1.9 scale with boss
		// HP; a mob uses 1.3 scale and mob HP. lHp is set after SetData, so these values win over
		// anything SetData assigns to it.
		if(bBoss)
		{
			//공격 멈춤,포션 멈춤,펀치 clear
			Debug.Log("공격 멈춤,포션 멈춤,펀치 clear");
			PlayerManager.Instance.SetCharacterAttack(false);
			SpeedBtn.instance.PotionStopState(false);
			BunnoBtn.instance.PotionStopState(false);
			DropBtn.instance.PotionStopState(false);
			PlayerManager.Instance.PunchState(false);
			WarningObject.SetActive(true);
			currentObj.transform.localScale = new Vector3(1.9f, 1.9f,1f);
			Script.lHp = DataManager.Instance.GetBossHp();
		}
		else 
		{
			currentObj.transform.localScale = new Vector3(1.3f, 1.3f,1f);
			Script.lHp = DataManager.Instance.GetEnemyHp();
		}
	}

	//보스 경고 넥스트
	public void Next()
	{
		// Warning exit sequence: wait 1 second, slide the banner to world x -1280 over 1 second
		// with snapping, then hide it in End. Invoke finds NextNext by name, so renaming that
		// method breaks the chain.
		Invoke("NextNext", 1f);
	}

	public void NextNext()
	{
		WarningObject.transform.DOMoveX(-1280, 1, true).OnComplete(End);
	}
	
	public void End()
	{
		WarningObject.SetActive(false);
	}
	
	public bool GetBoolEnemyCreateState()
	{
		return bReady;
	}
	/// <summary>
	/// Started from Awake. It polls every 0.1 seconds until GameManager.Instance exists, starts its
	/// Init, then polls its init state before marking this manager ready.
	/// </summary>
	IEnumerator Init()
	{
		while(!GameManager.Instance)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		Debug.Log("iosLog! EnemyMan");
		GameManager.Instance.Init();
		
		//모든 오브젝트가 준비될때 까지 대기
		while(!GameManager.Instance.GetInitState())
		{
			yield return new WaitForSeconds(0.1f);
		}
		bReady = true;

		yield return null;
	}
}
