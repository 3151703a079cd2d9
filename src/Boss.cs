/*
 * Pooled boss enemy. On enable it is placed off-screen at (12, 5) and then jumps to (5, -0.85),
 * where EnemyReady turns lHp into lMaxHp, enables the collider and shows the HP and time sliders.
 * Those sliders must first be supplied through the two setters. Each player or buddy bullet that
 * hits it subtracts its damage, spawns a damage number and a hit effect, and refreshes the HP
 * slider. At zero HP EnemyDie grants gold, shows the reward popup and scatters gold pickups. The
 * collider doubles as the alive flag.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;


public class Boss : MonoBehaviour {
    /// <summary>
    /// Damage of the bullet being processed, read from Shot or BuddyShot.
    /// </summary>
    long ltempDmg;
    private UISlider BossUISlider;
    private UISlider BossTimeSlider;
    public long lHp;
    public long lMaxHp;
    public int nBossId;
    float ftime;
    /// <summary>
    /// Multiplier applied to the sheet gold while EnemyManager reports the gold-drop state, so the
    /// gold is doubled.
    /// </summary>
    float fGoldRate = 2f;
    public void SetBossUISlider(UISlider Slider) {
        BossUISlider = Slider;
    }
    public void SetBossTimeSlider(UISlider Slider) {
        BossTimeSlider = Slider;
    }

    void Awake() {
        // The collider stays off until the entry jump finishes, so bullets cannot hit the boss
        // mid-air.
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
    }
    public void OnEnable() {
        this.transform.position = new Vector3(12f, 5f, 1f);
        StartCoroutine(OnEnableEnemy());
    }
    public IEnumerator OnEnableEnemy() {
        ftime = 0.0f;
        // Waits until at least 0.01 seconds of frame time have passed before starting the jump.
        while (ftime < 0.01) {
            ftime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // A jump of power 4 with one bounce over 0.6 seconds, and EnemyReady runs when it
        // completes.
        transform.DOJump(new Vector3(5f, -0.85f, 1f), 4, 1, 0.6f, false).OnComplete(EnemyReady);
        yield return null;
    }
    public void EnemyReady() {
        // The HP set before enabling becomes the maximum used for the slider ratio.
        lMaxHp = lHp;
        this.transform.GetComponent<BoxCollider2D>().enabled = true;
        NGUITools.SetActive(BossUISlider.gameObject, true);
        NGUITools.SetActive(BossTimeSlider.gameObject, true);
        BossUISlider.value = 1;
        DG.Tweening.DOTween.Kill(transform.gameObject,false);
        
    }
    public void OnDisable() {
        if (BossUISlider) NGUITools.SetActive(BossUISlider.gameObject, false);
        if (BossTimeSlider) NGUITools.SetActive(BossTimeSlider.gameObject, false);
    }
    public void EnemyDelete() {
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
        Singleton<ObjectPoolManager>.Instance.Free(gameObject);
    }
    
    public void EnemyDie() { // 파괴.
        // Defeating boss 4 while bReviewState is false opens the review popup and saves the flag,
        // so the popup appears once. This check runs before the collider guard.
        if (DataManager.Instance.bReviewState == false && nBossId == 4) {
            ReviewPop.instance.OnReviewActive();
            DataManager.Instance.bReviewState = true;
            DataManager.Instance.SaveData(true,"bReviewState");
        }
        // A disabled collider means this defeat was already handled, so repeat calls stop here.
        if (this.transform.GetComponent<BoxCollider2D>().enabled == false) return;
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
        DataManager.Instance.nBossModKillCount++;
        DataManager.Instance.SaveData(DataManager.Instance.nBossModKillCount, "nBossModKillCount");
        AchievementsPage.instance.UpdateBossModeKillCount();
        long gold;
        gold = DataManager.Instance.bossmodeSheet.dataArray[nBossId].Gold;

        if(EnemyManager.Instance.GetGoldDropState()) {
            gold = (long)(gold * fGoldRate);
        }
        // The reward popup gets the final gold before the boss goes back to the pool.
        BossModeReward.instance.ChapterRewardEnable(gold,nBossId);
        Singleton<ObjectPoolManager>.Instance.Free(gameObject);

        // Gold above 7 is split over seven pickups, and the first few take one extra each until
        // the remainder is used up. For example, 23 gives a share of 3 with remainder 2, so the
        // values are 4, 4, 3, 3, 3, 3, 3, which sum to 23.
        long remainder = gold % 7;
        if (gold > 7) {
            gold /= 7;
            for (int i = 0; i < 7; i++) {
                GameObject preservedGold = Singleton<ObjectPoolManager>.Instance.Get("Gold");
                // Each pickup is launched up and to the left, with x speed running from -6 at i=0
                // to about -5.14 at i=6 to spread them.
                preservedGold.GetComponent<Rigidbody2D>().velocity = new Vector2(-5f - 1f / (i + 1),5f);
                if(remainder != 0) {
                    preservedGold.GetComponent<Gold>().lGold = gold + 1;
                    remainder--;
                }
                else{
                    preservedGold.GetComponent<Gold>().lGold = gold;
                }
            }
        }
        else {
            // Gold of 7 or less, including exactly 7, spawns one pickup worth 1 per unit of gold.
            // Zero gold spawns none.
            for (int i = 0; i < gold; i++) {
                GameObject preservedGold = Singleton<ObjectPoolManager>.Instance.Get("Gold");
                preservedGold.GetComponent<Gold>().lGold = 1;
                preservedGold.GetComponent<Rigidbody2D>().velocity = new Vector2(-5f - 1f / (i + 1),5f);
            }
        
        }
    }
    
    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.transform.tag == "PlayerBullet" || collision.transform.tag == "BuddyBullet") {
            // Once HP is below zero, further hits are ignored and the bullet is left in place.
            if (lHp < 0) return;
            Singleton<ObjectPoolManager>.Instance.Free(collision.gameObject);
            SoundManager.instance.PlayAudioClip(DataManager.Instance.stageSheet.dataArray[1].Hitsound);
            // Snaps the boss back to its resting spot and tweens it in from x 6, a knock-back
            // shake on each hit.
            this.transform.position = new Vector3(5f, -0.85f,1f);
            this.transform.DOMoveX(6,0.5f, false).From();
            
            PlayerManager.Instance.UpdateBunnoPlus();
            GameObject damageText = Singleton<ObjectPoolManager>.Instance.Get("DamageText");
            damageText.transform.position = new Vector3(5f, this.transform.position.y + 1.5f, -4f);
            if (collision.transform.tag == "PlayerBullet") ltempDmg = collision.GetComponent<Shot>().lDamage;
            else ltempDmg = collision.GetComponent<BuddyShot>().lDamage;

            // "#,###" adds thousands separators, so 1234567 shows as 1,234,567, and 0 formats as
            // an empty string.
            damageText.GetComponent<TextMesh>().text = ltempDmg.ToString("#,###");
            damageText.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(2.0f, 2.2f)) * 150.0f);
            if (collision.transform.tag == "PlayerBullet") {
                // Critical hits get a red number at triple scale and a hit effect at 1.5 scale,
                // while normal hits are black at scale 1. The same damage is subtracted either
                // way.
                if (collision.transform.GetComponent<Shot>().bCritical) {
                    damageText.GetComponent<TextMesh>().color = Color.red;
                    damageText.GetComponent<TextMesh>().fontSize = 50;
                    damageText.transform.localScale = new Vector3(3f, 3f, 1f);


                    GameObject weakHitHx = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
                    weakHitHx.transform.position = collision.transform.position;
                    weakHitHx.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                    lHp = lHp - ltempDmg;
                }
                else {
                    damageText.GetComponent<TextMesh>().color = Color.black;
                    damageText.GetComponent<TextMesh>().fontSize = 50;
                    damageText.transform.localScale = new Vector3(1f, 1f, 1f);

                    GameObject normalHitHx = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
                    normalHitHx.transform.position = collision.transform.position;
                    normalHitHx.transform.localScale = new Vector3(1f, 1f, 1f);

                    lHp = lHp - ltempDmg;
                }
            }
            else {
                if (collision.transform.GetComponent<BuddyShot>().bCritical) {
                    damageText.GetComponent<TextMesh>().color = Color.red;
                    damageText.GetComponent<TextMesh>().fontSize = 50;
                    damageText.transform.localScale = new Vector3(3f, 3f, 1f);

                    GameObject weakHitHx = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
                    weakHitHx.transform.position = collision.transform.position;
                    weakHitHx.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                    
                    lHp = lHp - ltempDmg;
                }
                else {
                    damageText.GetComponent<TextMesh>().color = Color.black;
                    damageText.GetComponent<TextMesh>().fontSize = 50;
                    damageText.transform.localScale = new Vector3(1f, 1f, 1f);
                    GameObject normalHitHx = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
                    normalHitHx.transform.position = collision.transform.position;
                    normalHitHx.transform.localScale = new Vector3(1f, 1f, 1f);


                    lHp = lHp - ltempDmg;
                }
            }
            if (lHp <= 0) {
                // Death sound is die02 for the listed ids and for every id from 45 up, and die01
                // for all others.
                if (nBossId == 13 || nBossId == 14 || nBossId == 23 || nBossId == 24 || nBossId == 27 || nBossId == 36 || nBossId == 39 || nBossId == 42 || nBossId >= 45)
                {
                    SoundManager.instance.PlayAudioClip("die02");
                }
                else
                {
                    SoundManager.instance.PlayAudioClip("die01");
                }
                
                GameObject hitFx = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
                hitFx.transform.position = collision.transform.position;

                // Parks the boss at its off-screen spawn point and hides the boss button before
                // the reward runs.
                this.transform.position = new Vector3(12f, 5f, 1f);
                BossBtn.instance.BossBtnDisable();
                EnemyDie();
            }
            // The slider shows remaining HP over max, so 250 of 1000 gives 0.25.
            BossUISlider.value = (float)lHp / (float)lMaxHp;
        }
        
    }
}
