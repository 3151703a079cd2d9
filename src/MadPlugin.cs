/*
 * Wraps a native Android plugin object reached through AndroidJavaObject calls. The singleton
 * accessor finds or creates one MadPlugin component, and on creation it fetches the plugin
 * instance plus its permission, hash-value and locale helper objects, which every other method
 * then calls into. Permission requests are asynchronous: the native side receives this
 * GameObject's name and the method name onRequestPermission, and that method later turns the
 * returned string into a call of the stored delegate. Every call assumes an Android runtime where
 * the plugin class is present.
 */
using UnityEngine;

public class MadPlugin : MonoBehaviour {
    private static MadPlugin _instance = null;

    public delegate void RequestPermissionResult(bool success, string[] failPermission);    

    private AndroidJavaObject pluginObj;
    private AndroidJavaObject androidPermissionGrant;
	private AndroidJavaObject androidMadValue;
	private AndroidJavaObject androidLocale;

    private RequestPermissionResult _requestResultDelegate;

    /// <summary>
    /// Reuses a component already in the scene or creates a persistent GameObject for one, and runs
    /// init only on the call that first resolves the instance.
    /// </summary>
    public static MadPlugin instance {
        get {
            bool created = false;
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(MadPlugin)) as MadPlugin;
                created = true;
            }
            
            if (_instance == null) {
                GameObject container = new GameObject();
                container.name = "MadPlugin";
                DontDestroyOnLoad(container);
                _instance = (MadPlugin)container.AddComponent(typeof(MadPlugin));
                created = true;
            }
            
            if(created) {
                _instance.init();
            }
            return _instance;
        }
    }
    
    /// <summary>
    /// The native objects are fetched only while pluginObj is null, so repeated init calls reuse
    /// them.
    /// </summary>
    private void init() {
        if(pluginObj == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.mad.madplugin.MadPlugin");
            pluginObj = jc.CallStatic<AndroidJavaObject>("getInstance");
            androidPermissionGrant = pluginObj.Call<AndroidJavaObject>("getPermissionGrant");
			androidMadValue =  pluginObj.Call<AndroidJavaObject>("getMadValue");
			androidLocale = pluginObj.Call<AndroidJavaObject>("getDefaultLocale");
        }
    }

    public void setPluginDebug(bool debug) {
        // The static debug setting is sent only while pluginObj is still null.
        if (pluginObj == null) {
            AndroidJavaClass jc = new AndroidJavaClass("com.mad.madplugin.MadPlugin");
            jc.CallStatic("setPluginDebug", debug);
        }
    }

    //패키지 여부 확인(설치되어 있는가)
    public bool isInstalledPackage(string packageName) {
        return pluginObj.Call<bool>("isInstalledPackage", packageName);
    }

    //핸드폰 sha값 얻음 (인증용?)
    public string getMadValue() {
        return androidMadValue.Call<string>("getHashKey");
	}

    //안드로이드 퍼미션 전체 가져옴
    public string getAndroidPermissions() {
		return androidMadValue.Call<string>("getAndroidPermissions");
	}

    //퍼미션 설정 여부 검사 (해준다고 bool이 넘어옴)
	public bool checkPermission(string permissionName) {
		return androidPermissionGrant.Call<bool>("checkPermission", permissionName);
	}

    //퍼미션 확인 플로우는 체크퍼미션 후 설정여부 후 퍼미션
    public bool shouldShowRequestPermissionRationale(string permissionName) {
		return androidPermissionGrant.Call<bool>("shouldShowRequestPermissionRationale", permissionName);
	}
    
    //퍼미션 요청(ex .READ_SETTINGS)
    public void requestPermission(string permissionNames, RequestPermissionResult resultDelegate) {
        _requestResultDelegate = resultDelegate;
        // The native side answers by messaging the GameObject with this name and calling
        // onRequestPermission. The delegate is held until then, and a second request made before
        // the answer replaces it.
        androidPermissionGrant.Call("requestPermission", gameObject.name, "onRequestPermission", permissionNames);
    }

    /// <summary>
    /// Receives the native result string. Null or empty means every permission was granted;
    /// otherwise the string lists the denied permissions separated by commas. Each branch invokes
    /// the stored delegate once and clears it, so a repeated message is ignored.
    /// </summary>
    public void onRequestPermission(string result) {
        if(result == null || result.Length <=0) {
            if(_requestResultDelegate != null) {
                _requestResultDelegate.Invoke(true, null);
                _requestResultDelegate = null;
            }
            return;
        }
        
        // A single denied permission has no comma and is passed as a one-element array.
        if(!result.Contains(",")) {
            if(_requestResultDelegate != null) {
                _requestResultDelegate.Invoke(false, new string[]{ result });
                _requestResultDelegate = null;
            }
            return;
        }
        
        // For example, "A,B" becomes the array { "A", "B" }, passed with success false.
        string[] failResultList = result.Split(',');
        if(_requestResultDelegate != null) {
            _requestResultDelegate.Invoke(false, failResultList);
            _requestResultDelegate = null;
        }
    }

	/// <summary>
	/// Each locale getter forwards to the method of the same name on the default locale object
	/// fetched in init.
	/// </summary>
	public string getLanguage() {
		return androidLocale.Call<string>("getLanguage");
	}
	
	public string getISO3Language() {
		return androidLocale.Call<string>("getISO3Language");
	}
	
	public string getDisplayLanguage() {
		return androidLocale.Call<string>("getDisplayLanguage");
	}
	
	public string getCountry() {
		return androidLocale.Call<string>("getCountry");
	}
	
	public string getISO3Country() {
		return androidLocale.Call<string>("getISO3Country");
	}
	
	public string getDisplayCountry() {
		return androidLocale.Call<string>("getDisplayCountry");
	}
	
	public string getLocaleToString() {
		return androidLocale.Call<string>("toString");
	}
}
