using UnityEngine;

// The game's wrapper of the IGAWorks SDK: the user's session and the notice popup.
public class DsIgaworks {
	public delegate void NotiPopupCloseDelegte(bool success);

	static DsIgaworks _instance;
	public string userName;

	public static DsIgaworks instance {
		get {
			if (_instance == null) {
				_instance = new DsIgaworks();
			}
			return _instance;
		}
	}

	public void initIgaworks() {
		IgaworksPlugin.StartApplication(userName);
	}

	public void showNotiPopup(string spaceKey, NotiPopupCloseDelegte notiPopupCloseDelegte) {
		IgaworksPlugin.ShowPopUp(spaceKey, (success) => {
			if (notiPopupCloseDelegte != null) {
				notiPopupCloseDelegte(success);
			}
		});
	}
}
