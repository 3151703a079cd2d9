/*
 * Owns the active player object and the rage gauge. Init waits for GameManager, starts its
 * initialisation and waits for it to finish. It then takes a Player from the pool, parents it
 * here, and pushes in the rage maximum, attack speed and attack permission before setting bInit.
 * Taps pass through Onclick, which limits manual attacks with a cooldown. Enemy hits call
 * UpdateBunnoPlus to fill the gauge, a full gauge triggers BunnoBtn, and BunnoEnd empties it. The
 * other methods forward settings to the current Player.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour 
{
    public static PlayerManager Instance;
    [HideInInspector]
    public GameObject currentObj;
    public UISlider bunnoBar;
    public UILabel bunnoLabel;

    private long lBunnoMaxCount;
    private long lCurrentBunnoCount;
    /// <summary>
    /// This flag is true while rage is active or forced full, and it blocks gauge filling until
    /// BunnoEnd.
    /// </summary>
    private bool bBunno;

    private Player currentPlayer;

    //init확인for게임매니저
    [HideInInspector]
    public bool bInit;
    [HideInInspector]
    public bool bPmAutoAttack;
    [HideInInspector]
    public bool bPmSpeedPotion;
    [HideInInspector]
    public bool bPunchState;


    /// <summary>
    /// Manual tap cooldown in seconds, counted down in Update; a tap passes only once it is below
    /// zero.
    /// </summary>
    private float fFireDelayTime = 0.05f;
	// Use this for initialization
    void Awake()
    {
        Instance = this;
        bunnoBar.value = 0;
        lCurrentBunnoCount = 0;
        bBunno = false;
        bPunchState = true;
        StartCoroutine(Init());
    }

    public void Onclick()
    {
        if (currentPlayer == null)
        {
            Debug.LogError("currentPlayer=null");
            return;
        }
       
        if (fFireDelayTime >= 0.0f)
            return;

        // Cooldown per tap: 0.25 s with auto attack and potion, 0.05 s with neither, about 1/11 s
        // with only the potion, and about 1/13 s with only auto attack.
        if(bPmAutoAttack && bPmSpeedPotion)
        {
            fFireDelayTime = 0.05f * 5;
        }
        else if(!bPmAutoAttack && !bPmSpeedPotion)
        {
            fFireDelayTime = 0.05f;
        }
        else if(!bPmAutoAttack && bPmSpeedPotion)
        {
            fFireDelayTime = 0.09090909f;
        }
        else
        {
            fFireDelayTime = 0.07692308f;
        }

        currentPlayer.Attack();

        // Every tap that passes the cooldown also closes any open popups.
        DataManager.Instance.CloseAllPopup();
    }
    
    public void OnClickAttack()
    {
        Debug.LogError("OnClickAttack");
        currentPlayer.Attack();
    }

    public void Update()
    {
        fFireDelayTime -= Time.deltaTime;
    }

    public void SetAutoAttack(bool bState)
    {
        currentPlayer.bAutoAttack = bState;
        bPmAutoAttack = bState;
    }

    public void SetCharacterAttack(bool bState)
    {
        currentObj.GetComponent<Player>().bAttack = bState;
    }

    public void UpdateAutoAttackSpeed()
    {
        currentObj.GetComponent<Player>().UpdateAutoAttackSpeed(DataManager.Instance.GetAttackSpeed());
    }

    public void UpdateSpeedPotion(bool bSpeedPotion)
    {
        currentObj.GetComponent<Player>().UpdateAttackSpeedPotion(bSpeedPotion);
        bPmSpeedPotion = bSpeedPotion;
    }

    public void PunchState(bool bState)
    {
        bPunchState = bState;
    }
    
    public void UpdatePunchSprite()
    {
        currentObj.GetComponent<Player>().UpdatePunchSprite();
        currentObj.GetComponent<Player>().UpdateIdlePunchSprite();
    }

    public void UpdateBunnoPlus()
    {
        if (bBunno)
            return;

        lCurrentBunnoCount += 1;

        // The shown maximum is the base count minus the upgrade reduction. For example, base 100
        // with nAddBunnoTouch 20 shows 5 / 80 after five hits and fills the bar to 0.0625.
        bunnoLabel.text = lCurrentBunnoCount.ToString() + " / " + (lBunnoMaxCount - DataManager.Instance.nAddBunnoTouch).ToString();

        bunnoBar.value = (float)lCurrentBunnoCount / (float)(lBunnoMaxCount - DataManager.Instance.nAddBunnoTouch);
        // BunnoPlay sets bBunno, so no further hits count until BunnoEnd.
        if(bunnoBar.value >= 1.0f)
        {
            BunnoPlay();
        }
    }

    public void BunnoStart()
    {
        bBunno = true;
        // Fills the gauge to the reduced maximum without calling BunnoPlay.
        lCurrentBunnoCount = lBunnoMaxCount - DataManager.Instance.nAddBunnoTouch;
        bunnoLabel.text = lCurrentBunnoCount.ToString() + " / " + (lBunnoMaxCount - DataManager.Instance.nAddBunnoTouch).ToString();

        bunnoBar.value = 1.0f;
    }

    void BunnoPlay()
    {
        bBunno = true;
        Debug.Log("// 분노 발동");
        BunnoBtn.instance.ActiveBunno();
    }
    public void BunnoEnd()
    {
        // This is the only path shown that clears bBunno and lets the gauge fill again.
        lCurrentBunnoCount = 0;
        bunnoLabel.text = lCurrentBunnoCount.ToString() + " / " + (lBunnoMaxCount - DataManager.Instance.nAddBunnoTouch).ToString();

        bunnoBar.value = (float)lCurrentBunnoCount / ((float)lBunnoMaxCount - (float)DataManager.Instance.nAddBunnoTouch);
        bBunno = false;
    }
    
    public void UpdateMaxBunnoCount()
    {
        // Only the label is refreshed here; the bar keeps its old fraction until the next hit or
        // BunnoEnd.
        lBunnoMaxCount = DataManager.Instance.GetBunnoTouchCount();
        bunnoLabel.text = lCurrentBunnoCount.ToString() + " / " + (lBunnoMaxCount - DataManager.Instance.nAddBunnoTouch).ToString();
    }

    public void UpdatePlayerSprite()
    {
        currentObj.GetComponent<Player>().UpdateChatacterSkinSprite();
    }

    IEnumerator Init()
    {
        while (!GameManager.Instance)
        {
            yield return new WaitForSeconds(0.1f);
        }
        Debug.Log("iosLog! PlayerManager");
        GameManager.Instance.Init();
        while (!GameManager.Instance.GetInitState())
        {
            yield return new WaitForSeconds(0.1f);
        }

        currentObj = Singleton<ObjectPoolManager>.Instance.Get("Player");
        // The first frame is looked up by the current skin's name, as Player does.
        currentObj.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[DataManager.Instance.nCurrentCharacterSkinIndex].Skinname)[0];
        currentObj.transform.SetParent(transform);
        currentObj.transform.position = transform.position;

        currentPlayer = currentObj.GetComponent<Player>();

        UpdateMaxBunnoCount();
        UpdateAutoAttackSpeed();
        SetCharacterAttack(true);
        
        bInit = true;

        yield return null;
    }
}
