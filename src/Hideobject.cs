/*
 * Sets AutoTouchLabel to the localized string with id 165, waiting frame by frame until
 * DataManager.Instance exists before reading it.
 */
using UnityEngine;
using System.Collections;


public class Hideobject : MonoBehaviour {

    public UILabel AutoTouchLabel;

    void Awake() 
    {
        StartCoroutine(Init());
    }


    IEnumerator Init()
    {
        while (DataManager.Instance == null)
        {
            yield return new WaitForEndOfFrame();
        }

        AutoTouchLabel.text = DataManager.Instance.GetLanguage(165);
    }
}
