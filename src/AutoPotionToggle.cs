/*
 * Waits until DataManager exists and is ready, then sets the localized labels. After that it polls
 * every 0.2 seconds and, while the toggle is on, has the three potion buttons use their potions
 * automatically.
 */
using UnityEngine;
using System.Collections;

public class AutoPotionToggle : MonoBehaviour {
    bool bActive;
    float fDelayTime = 0.2f;
    public UILabel AutoPotion1;
    public UILabel AutoPotion2;
    
    public void Awake() {
        StartCoroutine(LanguageInitCheck());
    }
    
    IEnumerator LanguageInitCheck() {
        while(!DataManager.Instance) { // wait for DataManager init..    
            yield return new WaitForSeconds(fDelayTime);
        }
        while(!DataManager.Instance.bReady) { // wait for DataManager init..    
            yield return new WaitForSeconds(fDelayTime);
        }
        AutoPotion1.text = DataManager.Instance.GetLanguage(255);
        AutoPotion2.text = DataManager.Instance.GetLanguage(256);
        // Moves into the endless polling loop, so the label setup runs once before it.
        yield return PotionCheck();
    }

    public void OnChangeToggle() {
        bActive = UIToggle.current.value;
    }
    
    IEnumerator PotionCheck() {
        // One WaitForSeconds is reused on every pass instead of a new one per loop.
        WaitForSeconds waitSec = new WaitForSeconds(fDelayTime);
        while(true) {
            if(bActive) {
                BunnoBtn.instance.AutoPotion();
                SpeedBtn.instance.AutoPotion();
                DropBtn.instance.AutoPotion();
            }
            yield return waitSec;
        }
    }
}
