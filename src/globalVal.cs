// The build's settings: store, premium (ad-free ".vip") build, version, review page.
public class globalVal {
	public static bool googlePlus = false;
	public static MadIAP.StoreType madIapStoreType = MadIAP.StoreType.GOOGLE;
	public static string clientVer = "1.0.0";
	public static int clientVerNum = 1;
	public static string reviewUrl = "market://details?id=" + UnityEngine.Application.identifier;
}
