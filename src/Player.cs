/*
 * Drives one player character's punching. OnEnable loads the skin frames and starts Init, which
 * waits for GameManager before loading the punch sprites. Each frame, Update fills an auto-attack
 * meter and calls Attack whenever the meter reaches 1. Attack spawns a pooled punch and alternates
 * two attack frames. Update restores the idle frame and the idle punch 0.2 s after the last
 * attack. PlayerManager sets bAttack, bAutoAttack and the speed values from outside.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour 
{
    private float fFireDelayTime;
    private float fAutoAttackSpeed;
    private float fAutoAttackTime;
    private Sprite PunchSprite;
    /// <summary>
    /// Three frames: index 0 is idle, and indexes 1 and 2 alternate during attacks.
    /// </summary>
    private Sprite[] arChatacterSkinSprite;
    private float fSpeedPotionAdd;
    private SpriteRenderer curentCharacterSpriteRenderer;

    public bool bAttack;
    public SpriteRenderer IdlepunchSprite;
    private bool bAttackMotion;

    public bool bAutoAttack;
    private float fMotionDelay;
    private float fAutoAttackRate;

    private float fTotalDelay;

    public void UpdateAutoAttackSpeed(float fAttackSpeed)
    {
        fAutoAttackSpeed = fAttackSpeed;
    }

    public void UpdatePunchSprite()
    {
        PunchSprite = SpriteManager.Instance.GetPunchSprite(DataManager.Instance.characterSheet.dataArray[DataManager.Instance.arPunchIndex[DataManager.Instance.nCurrentPunchIndex]].Punchnameeng);
    }

    public void UpdateChatacterSkinSprite()
    {
        arChatacterSkinSprite = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[DataManager.Instance.nCurrentCharacterSkinIndex].Skinname);
        IllustratedBook.instance.OnClickEquipBtn2(DataManager.Instance.nCurrentCharacterSkinIndex);
    }
    
    public void OnEnable()
    {
        arChatacterSkinSprite = new Sprite[3];
        UpdateChatacterSkinSprite();
        curentCharacterSpriteRenderer = GetComponent<SpriteRenderer>();

        
        fFireDelayTime = 0.05f;
        fAutoAttackTime = 0.0f;
        StartCoroutine(Init());
    }

    public void UpdateIdlePunchSprite()
    {
        IdlepunchSprite.sprite = SpriteManager.Instance.GetPunchSprite(DataManager.Instance.characterSheet.dataArray[DataManager.Instance.arPunchIndex[DataManager.Instance.nCurrentPunchIndex]].Punchnameeng);
    }

    IEnumerator Init()
    {
        while (!(GameManager.Instance.GetInitState()))
        {
            yield return new WaitForEndOfFrame();
           
        }

        UpdatePunchSprite();
        UpdateIdlePunchSprite();
        fAutoAttackRate = 8;
        
	
        yield return null;
    }

    public void UpdateAttackSpeedPotion(bool bSpeedPotion)
    {
        if (bSpeedPotion)
        {
            // The potion adds 9 meter units per second.
            fSpeedPotionAdd = 9;
        }
        else
        {
            fSpeedPotionAdd = 0;
        }

    }

    void Update()
    {
        fTotalDelay += Time.deltaTime;

        // This rate is rewritten every frame, so the 8 set in Init lasts only until the next
        // Update.
        if(bAutoAttack)
        {
            fAutoAttackRate = 6;
        }
        else
        {
            fAutoAttackRate = 0;
        }

        // Every term is a per-second rate. For example, auto attack 6 plus potion 9 with no other
        // speed gives 15 per second, so the meter reaches 1 in about 0.067 s. fAddAttackSpeed
        // counts as a percent, so 50 adds 0.5 per second.
        fAutoAttackTime += fSpeedPotionAdd * Time.deltaTime + fAutoAttackSpeed * Time.deltaTime + DataManager.Instance.fAddAttackSpeed / 100 * Time.deltaTime + fAutoAttackRate * Time.deltaTime;

        // Resetting to zero drops any overshoot, so at most one attack happens per frame.
        if(fAutoAttackTime >= 1.0f)
        {
            fTotalDelay = 0f;
            fAutoAttackTime = 0f;
            Attack();
			
        }

        fFireDelayTime -= Time.deltaTime;
        fMotionDelay += Time.deltaTime;
        
        // This runs every frame once 0.2 s have passed since Attack reset fMotionDelay.
        if (fMotionDelay > 0.2f)
        {
                curentCharacterSpriteRenderer.sprite = arChatacterSkinSprite[0];
                IdlepunchSprite.gameObject.SetActive(true);
        }


    }

    public void Attack()
    {
        // While attacking is disabled, no punch is taken from the pool and the pose does not
        // change.
        if (!bAttack)
            return;

        IdlepunchSprite.gameObject.SetActive(false);
        
        fMotionDelay = 0.0f;
        fFireDelayTime = 0.05f;
        
        GameObject punchobj = Singleton<ObjectPoolManager>.Instance.Get("punch");
        punchobj.transform.GetComponent<SpriteRenderer>().sprite = PunchSprite;
        punchobj.transform.GetComponent<Shot>().punchsprite = PunchSprite;
        // 위치 및 각도 기입
        Vector3 pos1 = transform.parent.position;
        // The punch spawns at a fixed height, 1.5 units right of the parent, with a random depth
        // and a random whole-degree tilt from -15 to 29.
        pos1.y = -0.9f;
        pos1.x += 1.5f;

        pos1.z = Random.Range(-1.0f, 1.0f);

        punchobj.transform.position = pos1;
        punchobj.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-15, 30));

        //캐릭터 모션 조정

        if (bAttackMotion) 
        {
            curentCharacterSpriteRenderer.sprite = arChatacterSkinSprite[1];
            bAttackMotion = false;

        }
        else if(!bAttackMotion)
        {
            
            curentCharacterSpriteRenderer.sprite = arChatacterSkinSprite[2];
            bAttackMotion = true;
        }
        
    }

}
