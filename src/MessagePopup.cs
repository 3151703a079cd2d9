/*
 * A single shared message popup. Awake publishes the instance, and Init waits for DataManager,
 * sets the close text, then hides the popup and moves it into place. Each OnClick method sets the
 * message from a language id and shows the popup, and most of them also turn the blind on. Closing
 * hides the popup and turns the blind off. After OnClickBan, closing quits the application, and a
 * five-second coroutine quits it anyway. Escape closes the popup while it is shown.
 */
using UnityEngine;
using System.Collections;

public class MessagePopup : MonoBehaviour 
{
    public static MessagePopup instance;

    public UILabel textLabel;
    public UILabel closeLabel;

    /// <summary>
    /// Set only by OnClickBan and never cleared, so once it is true every later close quits the
    /// application.
    /// </summary>
    private bool ban;
    void Awake()
    {
        instance = this;
        StartCoroutine (Init ());
    }

    IEnumerator Init()
    {
        // Polls once per frame until the DataManager singleton exists, because the language lookup
        // below needs it.
        while (!DataManager.Instance) 
        {
            yield return new WaitForEndOfFrame ();
        }

        closeLabel.text = DataManager.Instance.GetLanguage (214);

        gameObject.SetActive (false);
        transform.localPosition = new Vector3 (0.0f, -33.0f, 0.0f);
        yield return null;
    }

    public void OnClickBan()
    {
        ban = true;
        textLabel.text = DataManager.Instance.GetLanguage (422);
        gameObject.SetActive (true);
        DataManager.Instance.BlindSetting (true);

        StartCoroutine (quitBan ());
    }

    IEnumerator quitBan()
    {
        yield return new WaitForSeconds (5.0f);

        Application.Quit ();
    }

    public void OnClickActiveJewelBtn()
    {
        textLabel.text = DataManager.Instance.GetLanguage (251);
        gameObject.SetActive (true);
        DataManager.Instance.BlindSetting (true);
    }

    public void OnClickActiveLevelBtn()
    {
        textLabel.text = DataManager.Instance.GetLanguage (321);
        gameObject.SetActive (true);
        DataManager.Instance.BlindSetting (true);
    }

    public void OnClickDisActiveBtn()
    {
        gameObject.SetActive (false);
        DataManager.Instance.BlindSetting (false);
        if (ban) 
        {
            Application.Quit ();
        }
    }

    //준비중
    public void OnClickPreparingMessage()
    {
        gameObject.SetActive (true);
        textLabel.text = DataManager.Instance.GetLanguage (234);
    }

    //보상지급실패
    public void OnClickRewardFail()
    {
        gameObject.SetActive (true);
        textLabel.text = DataManager.Instance.GetLanguage (236);
        DataManager.Instance.BlindSetting (false);
    }

    void Update()
    {
        // The Escape key goes through the same close path as the button, so it also quits after a
        // ban.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameObject.activeSelf)
            {
                OnClickDisActiveBtn();
            }
        }
    }
}
