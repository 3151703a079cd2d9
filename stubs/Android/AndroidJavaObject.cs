// Stands in for Unity's Android Java bridge (AndroidJavaClass/AndroidJavaObject) on a device that
// holds the classes the code reaches: com.unity3d.player.UnityPlayer (currentActivity), the local
// plug-in localplugin.seed.com.localpluginproj.LocalPlugin (GetISOCountry from env DEVICE_COUNTRY,
// default KR) and com.mad.madplugin.MadPlugin (its helper objects; isInstalledPackage from env
// DEVICE_PACKAGES, a comma list). Any other class or method throws, as a missing one does in Java.
using System;
using System.Linq;

namespace UnityEngine {
	public partial class AndroidJavaObject {
		readonly string _class;

		public AndroidJavaObject(string className, params object[] args) {
			_class = className;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
		public T GetStatic<T>(string fieldName) { return (T)Invoke(fieldName, new object[0]); }

		object Invoke(string member, object[] args) {
			switch (_class + "." + member) {
			case "com.unity3d.player.UnityPlayer.currentActivity":
				return new AndroidJavaObject("android.app.Activity");
			case "localplugin.seed.com.localpluginproj.LocalPlugin.getInstance":
				return new AndroidJavaObject(_class);
			case "localplugin.seed.com.localpluginproj.LocalPlugin.setContext":
				return null;
			case "localplugin.seed.com.localpluginproj.LocalPlugin.GetISOCountry":
				return Environment.GetEnvironmentVariable("DEVICE_COUNTRY") ?? "KR";
			case "com.mad.madplugin.MadPlugin.getInstance":
				return new AndroidJavaObject(_class);
			case "com.mad.madplugin.MadPlugin.getPermissionGrant":
				return new AndroidJavaObject("com.mad.madplugin.PermissionGrant");
			case "com.mad.madplugin.MadPlugin.getMadValue":
				return new AndroidJavaObject("com.mad.madplugin.MadValue");
			case "com.mad.madplugin.MadPlugin.getDefaultLocale":
				return new AndroidJavaObject("java.util.Locale");
			case "com.mad.madplugin.MadPlugin.isInstalledPackage":
				return (Environment.GetEnvironmentVariable("DEVICE_PACKAGES") ?? "").Split(',').Select(p => p.Trim()).Contains((string)args[0]);
			}
			throw new Exception("java.lang.NoSuchMethodError: " + _class + "." + member);
		}
	}

	public partial class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
			if (!new[] { "com.unity3d.player.UnityPlayer", "localplugin.seed.com.localpluginproj.LocalPlugin", "com.mad.madplugin.MadPlugin" }.Contains(className)) {
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			}
		}
	}
}
