/*
 * Reward popup shown when a boss dies. ChapterRewardEnable halts attacks, potions, punches and the
 * boss timer, shows the gold and, by chance, a skin piece that it unlocks for purchase, then opens
 * the page. While the page is open, Update counts time, and after five scaled seconds
 * ChapterRewardDisable closes it and has EnemyManager create the next boss-mode enemy. Init waits
 * for DataManager to be ready before hiding the page and setting its labels.
 */
using UnityEngine;
using System.Collections;

public class BossModeReward : MonoBehaviour {
    public static BossModeReward instance;
    public UILabel TitleLabel;
    public UILabel GoldLabel;
    public GameObject SkinSpriteObj;
    public UILabel DestroyMessageLabel;
    public UILabel CloseLabel;
    public UITexture SkinSprite;
    int nCharacterSkinIndex;
    float fTime;
    [HideInInspector]
    public float fTimeDelay = 1;
    public void Awake() {
        instance = this;
        transform.localPosition = new Vector3(0f, -0f, 0f);
        StartCoroutine(Init());
    }
    public void ChapterRewardEnable(long lGold, int nSkinIndex) {
        Debug.Log("공격 멈춤,포션 멈춤,펀치 clear");
        PlayerManager.Instance.SetCharacterAttack(false);
        SpeedBtn.instance.PotionStopState(false);
        BunnoBtn.instance.PotionStopState(false);
        DropBtn.instance.PotionStopState(false);
        PlayerManager.Instance.PunchState(false);
        BossTimeBar.instance.TimeState(false);

        GoldLabel.gameObject.SetActive(true);
		GoldLabel.text = "X " + lGold.ToString();
        float fChance = UnityEngine.Random.Range(0f, 1.0f);
        // A skin piece drops when a roll from 0 to 1 is at or below the sheet's Piecechance for
        // this boss.
        if (fChance <= DataManager.Instance.bossmodeSheet.dataArray[nSkinIndex].Piecechance) {
            SkinSpriteObj.SetActive(true);
            // Maps the boss index to a character skin id: indexes up to 41 add 1, 42 to 45 add 2,
            // 46 adds 3, and higher indexes add 4. For example, boss 43 gives skin 45.
            if( nSkinIndex <= 41) { // 일렉트릭.
                nCharacterSkinIndex = nSkinIndex + 1; // nId
            } // 01234567 전사.
            else if(nSkinIndex <= 45){
                nCharacterSkinIndex = nSkinIndex + 2; // nId
            }
            else if (nSkinIndex <= 46) { // 탱크.
                nCharacterSkinIndex = nSkinIndex + 3; // nId
            }
            else {
                nCharacterSkinIndex = nSkinIndex + 4;
            }
            SkinSprite.mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.bossmodeSheet.dataArray[nSkinIndex].Bossname)[0].texture;
            DataManager.Instance.UpdateCharacterSkinState(nCharacterSkinIndex, false); // 상점에서 구입가능 상태로 저장-> Active X
        }
        else {
            SkinSpriteObj.SetActive(false);
        }
        transform.gameObject.SetActive(true);
    }

    public void Update() {
        if (!DataManager.Instance || !DataManager.Instance.bReady) return; // Init has not hidden the page yet.
        // fTime is reset only by Init and ChapterRewardDisable, so each showing counts from zero.
        fTime += Time.deltaTime * fTimeDelay;
        if (fTime > 5) {
            ChapterRewardDisable();
        }
    }
    IEnumerator Init() {
        while (!DataManager.Instance) {
            yield return new WaitForSeconds(1f);
        }
        while (!DataManager.Instance.bReady) {
            yield return new WaitForSeconds(1f);
        }
        transform.gameObject.SetActive(false);
        TitleLabel.text = DataManager.Instance.GetLanguage(213); // 보상 획득
        CloseLabel.text = DataManager.Instance.GetLanguage(214); // 닫기
        DestroyMessageLabel.text = DataManager.Instance.GetLanguage(215);
        fTime = 0f;
        yield return null;
    }
    public void ChapterRewardDisable() {
        EnemyManager.Instance.CreateBossMode();
        transform.gameObject.SetActive(false);
        fTime = 0f;
    }
}
