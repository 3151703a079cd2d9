/*
 * The stage enemy (normal or chapter boss), the counterpart of Boss in boss mode. It jumps in on
 * enable; when it lands it takes its HP as the maximum, enables its collider and shows its bars
 * (a chapter boss also starts the boss timer). Punches and buddy fists hit it as they hit Boss. At
 * zero HP it counts the kill, drops its gold as coins and moves on: stage + 1, the chapter boss
 * once stage 10 is reached, the next chapter after the boss.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


/// <summary>
/// lHp must be set before the jump lands, since EnemyReady copies it into lMaxHp and the bar shows
/// lHp / lMaxHp from then on.
/// </summary>
public class Enemy : MonoBehaviour {
    /// <summary>
    /// Damage of the bullet being handled, read from Shot or BuddyShot before it is subtracted.
    /// </summary>
    long ltempDmg;
    private UISlider BossUISlider;
    private UISlider BossTimeSlider;
    private UISlider MobUISlider;
    public long lHp;
    public long lMaxHp;
    [HideInInspector]
    public bool bBoss;
    int nChapter;
    int nStage;
    float ftime;
    /// <summary>
    /// The spawner hands in the three bars through these setters; OnDisable checks each for null,
    /// as one may never have been set.
    /// </summary>
    public void SetBossUISlider(UISlider Slider) {
        BossUISlider = Slider;
    }
    public void SetBossTimeSlider(UISlider Slider) {
        BossTimeSlider = Slider;
    }
    public void SetMobUISliderr(UISlider Slider) {
        MobUISlider = Slider;
    }
    /// <summary>
    /// nChapter indexes stageSheet for the hit and die sounds; both values choose the next stage in
    /// EnemyDie.
    /// </summary>
    public void SetData(int nChapter, int nStage) {
        this.nChapter = nChapter;
        this.nStage = nStage;
    }

    /// <summary>
    /// The collider stays off until EnemyReady, so bullets pass through while the enemy jumps in.
    /// </summary>
    void Awake() {
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
    }
    /// <summary>
    /// Each time the pool enables it, it starts off screen at (12, 5) and jumps in from there.
    /// </summary>
    public void OnEnable() {
        this.transform.position = new Vector3(12f, 5f, 1f);
        StartCoroutine(OnEnableEnemy());
    }
    /// <summary>
    /// Waits until at least 0.01 s of frame time has passed, one frame or more, then jumps to (5,
    /// -0.85) in 0.6 s with one jump of power 4.
    /// </summary>
    public IEnumerator OnEnableEnemy() {
        ftime = 0.0f;
        while (ftime < 0.01) {
            ftime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        transform.DOJump(new Vector3(5f, -0.85f, 1f), 4, 1, 0.6f, false).OnComplete(EnemyReady);
        yield return null;
    }
    public void EnemyReady() {
        // The jump can finish after the enemy was freed; a freed enemy skips the rest.
        if (!gameObject.activeSelf) return;
        lMaxHp = lHp;
        this.transform.GetComponent<BoxCollider2D>().enabled = true;
        EnemyHpBarReady();
        if (bBoss) NGUITools.SetActive(BossTimeSlider.gameObject, true);
    }
    public void EnemyHpBarReady() {
        UISlider slider = bBoss ? BossUISlider : MobUISlider;
        NGUITools.SetActive(slider.gameObject, true);
        slider.value = 1;
    }
    /// <summary>
    /// Hides every bar, so a freed enemy leaves none on screen.
    /// </summary>
    public void OnDisable() {
        if (BossUISlider) NGUITools.SetActive(BossUISlider.gameObject, false);
        if (BossTimeSlider) NGUITools.SetActive(BossTimeSlider.gameObject, false);
        if (MobUISlider) NGUITools.SetActive(MobUISlider.gameObject, false);
    }
    public void EnemyDelete() {
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
        Singleton<ObjectPoolManager>.Instance.Free(gameObject);
    }

    /// <summary>
    /// A disabled collider marks a dead enemy, so a second call counts no second kill and drops no
    /// more gold.
    /// </summary>
    public void EnemyDie() {
        if (this.transform.GetComponent<BoxCollider2D>().enabled == false) return;
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
        DataManager.Instance.nEnemyKillCount++;
        DataManager.Instance.SaveData(DataManager.Instance.nEnemyKillCount, "nEnemyKillCount");
        AchievementsPage.instance.UpdateEnemyKillCount();
        // The gold amount depends on the drop potion state; the enemy goes back to the pool before
        // its coins spawn.
        long gold = DataManager.Instance.GetEnemyGold(EnemyManager.Instance.GetGoldDropState());
        Singleton<ObjectPoolManager>.Instance.Free(gameObject);

        // Above 7 gold, 7 coins share it and the first remainder coins get one more: 23 gives 4,
        // 4, 3, 3, 3, 3, 3. At 7 or less, that many coins of 1 each; 0 gives none.
        long remainder = gold % 7;
        if (gold > 7) {
            gold /= 7;
            for (int i = 0; i < 7; i++) {
                GameObject preservedGold = Singleton<ObjectPoolManager>.Instance.Get("Gold");
                // x speed -5 - 1/(i+1) spreads the coins: -6, -5.5, -5.33 and so on.
                preservedGold.GetComponent<Rigidbody2D>().velocity = new Vector2(-5f - 1f / (i + 1), 5f);
                if (remainder != 0) {
                    preservedGold.GetComponent<Gold>().lGold = gold + 1;
                    remainder--;
                }
                else {
                    preservedGold.GetComponent<Gold>().lGold = gold;
                }
            }
        }
        else {
            for (int i = 0; i < gold; i++) {
                GameObject preservedGold = Singleton<ObjectPoolManager>.Instance.Get("Gold");
                preservedGold.GetComponent<Gold>().lGold = 1;
                preservedGold.GetComponent<Rigidbody2D>().velocity = new Vector2(-5f - 1f / (i + 1), 5f);
            }
        }

        // Next stage: the chapter boss comes at stage 10, the next chapter after it.
        if (bBoss) {
            StageManager.Instance.SetStageData(nChapter + 1, 0);
        }
        else if (nStage < 10) {
            StageManager.Instance.SetStageData(nChapter, nStage + 1);
        }
        // True only when a normal enemy of stage 9 dies, the step to stage 10; a normal enemy at
        // stage 10 or more leaves the stage data unchanged.
        StageManager.Instance.StartChapter(!bBoss && nStage == 9);
    }

    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.transform.tag == "PlayerBullet" || collision.transform.tag == "BuddyBullet") {
            // Only HP below zero ignores a bullet; at exactly 0 a hit is still handled.
            if (lHp < 0) return;
            Singleton<ObjectPoolManager>.Instance.Free(collision.gameObject);
            SoundManager.instance.PlayAudioClip(DataManager.Instance.stageSheet.dataArray[nChapter].Hitsound);
            // Snaps back to the landing spot and tweens in from x 6, a knockback on each hit.
            this.transform.position = new Vector3(5f, -0.85f, 1f);
            this.transform.DOMoveX(6, 0.5f, false).From();

            PlayerManager.Instance.UpdateBunnoPlus();
            GameObject damageText = Singleton<ObjectPoolManager>.Instance.Get("DamageText");
            damageText.transform.position = new Vector3(5f, this.transform.position.y + 1.5f, -4f);
            bool bCritical;
            if (collision.transform.tag == "PlayerBullet") {
                ltempDmg = collision.GetComponent<Shot>().lDamage;
                bCritical = collision.GetComponent<Shot>().bCritical;
            }
            else {
                ltempDmg = collision.GetComponent<BuddyShot>().lDamage;
                bCritical = collision.GetComponent<BuddyShot>().bCritical;
            }

            // With "#,###" a damage of 0 prints as an empty text.
            damageText.GetComponent<TextMesh>().text = ltempDmg.ToString("#,###");
            damageText.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(2.0f, 2.2f)) * 150.0f);
            // A critical hit shows red text at three times the size and a hit effect 1.5 times
            // larger.
            damageText.GetComponent<TextMesh>().color = bCritical ? Color.red : Color.black;
            damageText.GetComponent<TextMesh>().fontSize = 50;
            damageText.transform.localScale = bCritical ? new Vector3(3f, 3f, 1f) : new Vector3(1f, 1f, 1f);

            GameObject hitFx = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
            hitFx.transform.position = collision.transform.position;
            hitFx.transform.localScale = bCritical ? new Vector3(1.5f, 1.5f, 1f) : new Vector3(1f, 1f, 1f);
            lHp = lHp - ltempDmg;

            (bBoss ? BossUISlider : MobUISlider).value = (float)lHp / (float)lMaxHp;
            if (lHp <= 0) {
                SoundManager.instance.PlayAudioClip(DataManager.Instance.stageSheet.dataArray[nChapter].Diesound);

                GameObject dieFx = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
                dieFx.transform.position = collision.transform.position;

                // Moved back to its start point before EnemyDie frees it.
                this.transform.position = new Vector3(12f, 5f, 1f);
                if (bBoss) BossBtn.instance.BossBtnDisable();
                EnemyDie();
            }
        }
    }
}
