/*
 * Helpers of the Mad plug-ins: a hash of a text that is the same on every run, the device id, and
 * JSON through JsonFx. The two JSON methods are named the reverse of what they do:
 * jsonObjToJsonStr parses a text, jsonStrToJsonObj writes one.
 */
using System;
using JsonFx.Json;
using UnityEngine;

namespace Mad {
	public class MadUtil {
		static MadUtil _instance = null;
		public static MadUtil instance {
			get {
				if (_instance == null) {
					_instance = new MadUtil();
				}
				return _instance;
			}
		}

		public int getHash(string text) {
			int hash = 0;
			foreach (char c in text) {
				hash = unchecked(hash * 31 + c);
			}
			return hash;
		}

		public string getDeviceUniqueId() {
			return SystemInfo.deviceUniqueIdentifier;
		}

		// null (default) when the text is not JSON of that shape
		public T jsonObjToJsonStr<T>(string json) {
			try {
				return JsonReader.Deserialize<T>(json);
			} catch (Exception) {
				return default(T);
			}
		}

		public string jsonStrToJsonObj(object obj) {
			return JsonWriter.Serialize(obj);
		}
	}
}
