/*
 * Drives one helper character that fires pooled fist projectiles on a timer. The manager first
 * calls PunchNumberSetting, which allocates the two-frame sprite array and caches the renderer,
 * then BuddySpriteSetting to fill that array. Later, UpdateBuddyInformation loads stats and damage
 * from the manager's sheets and activates the object. Activation runs OnEnable, which waits for
 * the object pool and then repeats Shooting at a rate set by the attack speed; each shot swaps to
 * the punch frame and switches back after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class GoldBuddy : MonoBehaviour
{
    [HideInInspector]
    public int nBuddyNumber=0;

    [HideInInspector]
    public long lDamage = 0;

    private SpriteRenderer sprite;

    private float fAttackSpeed;
    private float fCriticalChance;
    private float fCriticalRate;

    private string sPunchName;

    private Sprite[] arMotionSprite;

    private bool bState;

    void OnEnable()
    {
        StartCoroutine(DelayShoot());
    }

    /// <summary>
    /// Polls every 0.1 seconds until the pool is ready, then fires at once and repeats every
    /// 1/fAttackSpeed seconds, so a speed of 2 gives a shot every 0.5 seconds. fAttackSpeed must
    /// already be set when the object is activated, and UpdateBuddyInformation sets it first.
    /// </summary>
    IEnumerator DelayShoot()
    {
        while (!ObjectPoolManager.Instance.bInit)
        {
            yield return new WaitForSeconds(.1f);
        }
        InvokeRepeating("Shooting", 0, 1f / fAttackSpeed);
        yield return null;
    }

    public void Shooting()
    {
        sprite.sprite = arMotionSprite[1];
            
        var go = ObjectPoolManager.Instance.Get("GoldBuddyFist");
        go.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetPunchSprite(sPunchName);
        var shot = go.GetComponent<BuddyShot>();
        shot.lDamage = this.lDamage;
        shot.fCriticalChance = this.fCriticalChance;
        shot.fCriticalRate = this.fCriticalRate;

        go.transform.localPosition =new Vector3( transform.position.x+.8f, transform.position.y);
        shot.FireStert();

        Invoke("Reroading", .2f);
    }

    public void Reroading()
    {
        sprite.sprite = arMotionSprite[0];
    }

    public void UpdateBuddyInformation()
    {
        // Stats are loaded before SetActive so that OnEnable reads the current attack speed; if
        // the object is already active, OnEnable does not run again and the existing firing rate
        // stays.
        UpdateBuddyUI();
        UpdatePunchDamage();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Damage comes from the row at the buddy's current level index in the manager; any buddy
    /// number other than 1 or 2 leaves lDamage unchanged.
    /// </summary>
    public void UpdatePunchDamage()
    {
        if (nBuddyNumber == 1)
        {
            lDamage= GoldBuddyManager.instance.buddy1sheet.dataArray[GoldBuddyManager.instance.Buddy1Number].Currentdmg;
        }
        else if (nBuddyNumber == 2)
        {
            lDamage = GoldBuddyManager.instance.buddy2sheet.dataArray[GoldBuddyManager.instance.Buddy2Number].Currentdmg;
        }
    }
    
    public void UpdateBuddyUI()
    {
        if (nBuddyNumber == 1)
        {
            sPunchName = "GoldBuddy1_fist";  
            fAttackSpeed = GoldBuddyManager.instance.buddy1sheet.dataArray[0].Attackspd;
            fCriticalChance = GoldBuddyManager.instance.buddy1sheet.dataArray[0].Criticalchance;
            fCriticalRate = GoldBuddyManager.instance.buddy1sheet.dataArray[0].Criticalrat;


        }
        else if(nBuddyNumber == 2)
        {
            sPunchName = "GoldBuddy2_fist";
            fAttackSpeed = GoldBuddyManager.instance.buddy2sheet.dataArray[0].Attackspd;
            fCriticalChance = GoldBuddyManager.instance.buddy2sheet.dataArray[0].Criticalchance;
            fCriticalRate = GoldBuddyManager.instance.buddy2sheet.dataArray[0].Criticalrat;
        }
       
    }

    public void PunchNumberSetting(int nNumber)
    {
        nBuddyNumber = nNumber;
        arMotionSprite = new Sprite[2];
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    public void BuddySpriteSetting(int nNumber)
    {
        if (nNumber == 1)
        {
            arMotionSprite[0] = SpriteManager.Instance.GetBuddySprite("GoldBuddy1_01");
            arMotionSprite[1] = SpriteManager.Instance.GetBuddySprite("GoldBuddy1_02");
        }
        else if (nNumber == 2)
        {
            arMotionSprite[0] = SpriteManager.Instance.GetBuddySprite("GoldBuddy2_01");
            arMotionSprite[1] = SpriteManager.Instance.GetBuddySprite("GoldBuddy2_02");
        }
        else
        {
            return;
        }

    }
}
