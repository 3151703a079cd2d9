/*
 * Popup that sets its localized title and close text once DataManager exists, then hides itself at
 * the origin until OnActiveReward shows it again. The close button hides it.
 */
using UnityEngine;
using System.Collections;
public class AutoTouchBuyReward : MonoBehaviour{
    public static AutoTouchBuyReward instance;
    public UILabel TitleTextLabel;
    public UILabel closeLabel;

    void Awake()
    {
        instance = this;
        StartCoroutine(Init());
    }

    IEnumerator Init() {
        while(!DataManager.Instance) {
            yield return new WaitForEndOfFrame();
        }
        TitleTextLabel.text = DataManager.Instance.GetLanguage(320); //Auto Touch 보상
        closeLabel.text = DataManager.Instance.GetLanguage(214);
        // The popup starts active so this coroutine can run, then hides itself until a reward is
        // shown.
        gameObject.SetActive(false);
        transform.localPosition = new Vector3(0f, 0f, 0f);
        yield return null;
    }

    public void OnActiveReward()
    {
        gameObject.SetActive(true);
    }

    public void OnClickCLoseBtn() {
         gameObject.SetActive(false);
    }
}
