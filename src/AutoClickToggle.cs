/*
 * Puts localized text on the auto-click labels and passes each toggle change to PlayerManager, but
 * only once PlayerManager reports bInit.
 */
using UnityEngine;

public class AutoClickToggle : MonoBehaviour {
    bool bActive;
    public UILabel AutoClick1;
    public UILabel AutoClick2;
    
    public void Start() {
        AutoClick1.text = DataManager.Instance.GetLanguage(257);
        AutoClick2.text = DataManager.Instance.GetLanguage(258);
    }
	
    public void OnChangeToggle() {
        bActive = UIToggle.current.value;
        if(PlayerManager.Instance.bInit) {
            PlayerManager.Instance.SetAutoAttack(bActive);
        }
    }
}
