/*
 * Controls one pooled enemy. Every OnEnable after the first places it off screen and, after a
 * short wait, makes it jump to its standing spot. When the jump ends, EnemyReady takes the current
 * HP as the maximum, enables the collider and shows the slider given by SetMobUISliderr. Each hit
 * from a punch frees the punch, plays a sound, knocks the enemy back, fills the rage gauge, shows
 * damage text and an effect, and subtracts the damage. At zero HP the enemy moves away, and
 * EnemyDie frees it and drops gold.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;



public class PrologueEnemy : MonoBehaviour
{

    public long lHp;
    public long lMaxHp;
    private bool bFirst;
    private UISlider MobUISlider;
    private float ftime;
    private long ltempDmg;
    private long lGold;

    public void OnEnable()
    {
        // Only later activations play the entrance.
        if (!bFirst)
        { // 처음OnEnable 일때
            bFirst = true;
            return;
        }
        transform.position = new Vector3(12, 5f, 1.0f);
        StartCoroutine(OnEnableEnemy());
    }
    public IEnumerator OnEnableEnemy()
    {
        // Waits at least 0.01 s, checked once per frame, before the jump starts.
        for (ftime = 0; ftime < 0.01f; )
        {
            ftime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        transform.DOJump(new Vector3(5f, -0.85f, 1.0f), 4f, 1, 0.6f, false).OnComplete(EnemyReady);
        yield return null;
    }

    public void EnemyReady()
    {
        // The jump can end after the enemy was freed, and an inactive enemy is left untouched.
        if (!gameObject.activeSelf)
            return;
        // lHp has to be set before the jump ends, because this value becomes the divisor for the
        // slider ratio.
        lMaxHp = lHp;
        transform.GetComponent<BoxCollider2D>().enabled = true;
        MobUISlider.value = 1f;
        MobUISlider.gameObject.SetActive(true);
    }
    public void SetMobUISliderr(UISlider Slider)
    {
        MobUISlider = Slider;
    }

    void InactiveEnemyBar(int debug_trace)
    {
        if (MobUISlider != null)
        {
            NGUITools.SetActive(MobUISlider.gameObject, false);
        }
        else
        {
            Debug.LogError("InactiveEnemyBar() : MobUISlider is null " + debug_trace);
        }
    }

    //충돌시체력 감소
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Only PlayerBullet objects count. Hits are ignored once lHp is below zero, but exactly
        // zero still passes.
        if (!(collision.transform.tag == "PlayerBullet") || lHp < 0) // 리턴조건
            return;

        Singleton<ObjectPoolManager>.Instance.Free(collision.gameObject); //쓰레기통에 넣는다.

        SoundManager.instance.PlayAudioClip(DataManager.Instance.stageSheet.dataArray[1].Hitsound);


        //공격하는 에네미_맞는모션
        transform.position = new Vector3(5f, -0.85f, 1.0f);
        // From() starts the tween at x = 6 and moves back to 5, so each hit snaps the enemy right
        // and slides it back over 0.5 s.
        Tween tween = transform.DOMoveX(6f, 0.5f).From();
        PlayerManager.Instance.UpdateBunnoPlus();

        ////데미지시작
        GameObject Damage = Singleton<ObjectPoolManager>.Instance.Get("DamageText");

        Damage.transform.position = new Vector3(4.4f, transform.position.y + 1.5f, -4.0f);
        // Critical and normal hits subtract this damage the same way; only the text colour, text
        // scale and effect size differ.
        ltempDmg = collision.GetComponent<Shot>().lDamage;
        Damage.GetComponent<TextMesh>().text = ltempDmg.ToString();
        // Random sideways push from -1 to 1 and upward push from 2 to 2.2, scaled by 150.
        Damage.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(2f, 2.2f)) * 150);


        if (collision.transform.GetComponent<Shot>().bCritical)
        {
            Damage.GetComponent<TextMesh>().color = Color.red;
            Damage.GetComponent<TextMesh>().fontSize = 50;
            Damage.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);

            GameObject HitEffect = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
            HitEffect.transform.position = collision.transform.position;
            HitEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);

            lHp = lHp - ltempDmg;
        }
        else
        {
            Damage.GetComponent<TextMesh>().color = Color.black;
            Damage.GetComponent<TextMesh>().fontSize = 50;
            Damage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
  
            GameObject HitEffect = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
            HitEffect.transform.position = collision.transform.position;
            HitEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


            lHp = lHp - ltempDmg;
        }

        if (lHp <= 0)
        {

            GameObject HitEffect = Singleton<ObjectPoolManager>.Instance.Get("HitFX");
            HitEffect.transform.position = collision.transform.position;
          
            transform.position = new Vector3(12, 5f, 1.0f);
            EnemyDie();

        }

        // This also runs after death, so the ratio can be zero or negative. An lMaxHp of zero
        // gives an infinite or NaN value.
        MobUISlider.value = (float)lHp / (float)lMaxHp;
    }

    public void EnemyDie()
    {
        // bBoard is set even when the early return below fires.
        StageManager.Instance.bBoard = true;      
        // The collider is enabled in EnemyReady; while it is off, the enemy is not freed and drops
        // no gold.
        if (!transform.GetComponent<BoxCollider2D>().enabled)
        {
            Debug.LogWarning("EnemyDie BoxCollider is null");
            return;
        }
       
        InactiveEnemyBar(3);

        Singleton<ObjectPoolManager>.Instance.Free(gameObject); // 쓰레기통에 넣는다.

        // With lGold fixed at 1, the else branch always runs and drops one coin worth 1. Above 7,
        // the amount would split into 7 coins, and the first lGold % 7 coins get one extra. For
        // example, 23 gives two coins of 4 and five coins of 3.
        lGold = 1;
        long checkGold = lGold % 7;

        if (lGold > 7)
        {
            lGold = lGold / 7;
            for (int i = 0; i < 7; i++)
            {
                GameObject preservedGold = Singleton<ObjectPoolManager>.Instance.Get("Gold");

                // 1 / (i + 1) is integer division, so the first coin gets x velocity -6 and every
                // later coin gets -5.
                preservedGold.GetComponent<Rigidbody2D>().velocity = new Vector2((-5 - (1 / (i + 1))), 5f);

                if (checkGold != 0)
                {
                    preservedGold.GetComponent<Gold>().lGold = lGold + 1;
                    checkGold--;
                }
                else
                {
                    preservedGold.GetComponent<Gold>().lGold = lGold;
                }
            }

        }
        else
        {
            // At 7 or below, each gold unit becomes its own coin worth 1.
            for (int i = 0; i < (int)(lGold); i++)
            {
                GameObject preservedGold = Singleton<ObjectPoolManager>.Instance.Get("Gold");
                preservedGold.GetComponent<Gold>().lGold = 1;

                preservedGold.GetComponent<Rigidbody2D>().velocity = new Vector2((-5 - (1 / (i + 1))), 5f);
            }
        }


    }
}
