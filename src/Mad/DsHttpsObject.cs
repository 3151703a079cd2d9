/*
 * Posts a function call to the Ralvaren service the way MadRalvarenRest does (form fields
 * serviceName, function, data encrypted by MadCrypt, length), off the main thread. Each post gets a
 * new id and is answered once, in an Update on the main thread after post returned, with the
 * decrypted reply; a failed post is answered with an empty text and its error kept for getError.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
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
		readonly ConcurrentQueue<Action> _answers = new ConcurrentQueue<Action>();
		readonly ConcurrentDictionary<int, HttpRequestError> _errors = new ConcurrentDictionary<int, HttpRequestError>();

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
			string url = _url, serviceName = _serviceName, key = _ralvarenKey;
			Task.Run(async () => {
				string answer = string.Empty;
				try {
					string body = "serviceName=" + serviceName + "&function=" + functionName + "&data=" + MadCrypt.AESEncrypt256(jsonBody, key, ivSize) + "&length=" + jsonBody.Length;
					using (HttpResponseMessage res = await _client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded"))) {
						string text = await res.Content.ReadAsStringAsync();
						if (res.IsSuccessStatusCode && text.Length > 0) {
							answer = MadCrypt.AESDecrypt256(text, key, ivSize);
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
			});
			return id;
		}

		void Update() {
			Action answer;
			while (_answers.TryDequeue(out answer)) {
				answer();
			}
		}
	}
}
