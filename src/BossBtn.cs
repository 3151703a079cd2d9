/*
 * A single button that either gives up or retries a boss fight, with bRetry choosing which. Init
 * waits for GameManager, then from stage 10 shows the button in challenge form and otherwise hides
 * it. In give-up form, during boss mode it stops attacks, potions and punches and returns to main
 * mode. Outside boss mode it kills the boss timer instead. In challenge form it clears enemies and
 * starts the boss chapter.
 */
using UnityEngine;
using System.Collections;

public class BossBtn : MonoBehaviour{
    public static BossBtn instance;
    bool bRetry;
	// Use this for initialization
    public void Awake() {
        instance = this;
        StartCoroutine(Init());
    }
    IEnumerator Init() {
        while(!GameManager.Instance) {
            yield return new WaitForEndOfFrame();
        }
        if(DataManager.Instance.GetCurrentStage() >= 10) {
            BossChallengeBtnEnable();
        }
        else {
            gameObject.SetActive(false);
        }
        yield return null;
    }
    public void OnClickBossBtn() {
        if (!bRetry) {
            // Tint passed to ReturnMainMode, RGB 184, 255, 211 scaled to the 0 to 1 range.
            Color color = new Color(184 / 255f, 255 / 255f, 211 / 255f);
            if (EnemyManager.Instance.bBossMode) {
                PlayerManager.Instance.SetCharacterAttack(false);
                SpeedBtn.instance.PotionStopState(false);
                BunnoBtn.instance.PotionStopState(false);
                DropBtn.instance.PotionStopState(false);
                PlayerManager.Instance.PunchState(false);
                GameManager.Instance.ReturnMainMode(color, DataManager.Instance.GetLanguage(75),string.Empty, string.Empty, DataManager.Instance.GetLanguage(73));

            }
            else {
                BossTimeBar.instance.KillTimer();
            }
        }
        else {
            EnemyManager.Instance.EnemyDelete(); // 정리..
            StageManager.Instance.StartChapter(true); // 보스 챗터로 시작.
        }

    }
    public void BossGiveUpBtnEnabe() {
        gameObject.SetActive(true);
        gameObject.GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(478);
        // false pairs with the give-up label, and BossChallengeBtnEnable sets true with the
        // challenge label.
        bRetry = false;
    }
    public void BossChallengeBtnEnable() {
        gameObject.SetActive(true);
        gameObject.GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(479);
        bRetry = true;
    }
    public void BossBtnDisable() {
        gameObject.SetActive(false);
    }
}
