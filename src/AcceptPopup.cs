using UnityEngine;

// The GDPR consent popup (Resources/accept/AcceptPrefabPopup) shown to a player in the EU: accepting
// keeps the consent and lets the boot go on.
public class AcceptPopup : MonoBehaviour {
	public void OnClickAccept() {
		PlayerPrefs.SetInt("acceptOk", 1);
		PlayerPrefs.Save();
		GameManager.Instance.bGDPR = true;
		Destroy(gameObject);
	}
}
