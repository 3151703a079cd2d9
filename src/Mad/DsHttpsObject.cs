/*
 * Posts a function call to the Ralvaren service the way MadRalvarenRest does (form fields
 * serviceName, function, data encrypted by MadCrypt, length; the call is made during post, as
 * MadRalvarenRest makes it). Each post gets a new id and is answered once, in the next Update on
 * the main thread, with the decrypted reply; a failed post is answered with an empty text and its
 * error kept for getError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace Mad {
	public class DsHttpsObject : MonoBehaviour {
		public delegate void DsHttpsDelegate(int id, string resJson);

		public class HttpRequestError {
			public int reqStatusCode;
			public string msg;
		}

		const int ivSize = 32;
		static readonly HttpClient _client = new HttpClient();
		static DsHttpsObject _instance = null;
		int _lastId = 0;
		string _url, _serviceName, _ralvarenKey;
		bool _checkApply = false;
		string _checkKey = string.Empty;
		readonly Queue<Action> _answers = new Queue<Action>();
		readonly Dictionary<int, HttpRequestError> _errors = new Dictionary<int, HttpRequestError>();

		public static DsHttpsObject Instance {
			get {
				if (_instance == null) {
					_instance = FindObjectOfType(typeof(DsHttpsObject)) as DsHttpsObject;
				}
				if (_instance == null) {
					GameObject container = new GameObject("DsHttpsObject");
					DontDestroyOnLoad(container);
					_instance = container.AddComponent<DsHttpsObject>();
				}
				return _instance;
			}
		}

		public void setRalvarenService(string url, string serviceName, string ralvarenKey) {
			_url = url;
			_serviceName = serviceName;
			_ralvarenKey = ralvarenKey;
		}

		// kept; the service's form has no field for them
		public void setCheckApply(bool apply) {
			_checkApply = apply;
		}

		public void setTestCheckKey(string checkKey) {
			_checkKey = checkKey;
		}

		public HttpRequestError getError(int id) {
			HttpRequestError err;
			_errors.TryGetValue(id, out err);
			return err;
		}

		public int post(string functionName, string jsonBody, DsHttpsDelegate callback) {
			int id = ++_lastId;
			string answer = string.Empty;
			try {
				string body = "serviceName=" + _serviceName + "&function=" + functionName + "&data=" + MadCrypt.AESEncrypt256(jsonBody, _ralvarenKey, ivSize) + "&length=" + jsonBody.Length;
				HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, _url) { Content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded") };
				using (HttpResponseMessage res = _client.Send(req)) {
					string text = new StreamReader(res.Content.ReadAsStream()).ReadToEnd();
					if (res.IsSuccessStatusCode && text.Length > 0) {
						answer = MadCrypt.AESDecrypt256(text, _ralvarenKey, ivSize);
					} else {
						_errors[id] = new HttpRequestError { reqStatusCode = (int)res.StatusCode, msg = text.Length > 0 ? text : "response length <= 0" };
					}
				}
			} catch (Exception e) {
				_errors[id] = new HttpRequestError { reqStatusCode = 0, msg = e.Message };
			}
			_answers.Enqueue(() => {
				if (callback != null) {
					callback(id, answer);
				}
			});
			return id;
		}

		void Update() {
			while (_answers.Count > 0) {
				_answers.Dequeue()();
			}
		}
	}
}
