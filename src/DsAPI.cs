/*
 * Builds JSON request bodies for store purchase payload and receipt verification calls and sends
 * them through the shared DsHttpsObject, returning the request id it assigns. Each public request
 * method serializes a dictionary with MadUtil and passes it to RequestPost. RequestPost copies the
 * current url, service name, key and check settings onto the HTTP object before posting. When a
 * caller gives a callback, its id goes into _delegateList, and onRalvarenResult later looks it up,
 * turns an empty reply into serialized error data, invokes the callback and removes the entry. The
 * error delegate, if set, hears about a failed request before the callback does.
 */
using Mad;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DsAPI{
    #region singleton
	private static DsAPI _instance = null;
	/// <summary>
	/// Creates the single instance on first access and runs init so _delegateList exists before any
	/// request; an object made with the public constructor skips init and has no dictionary.
	/// </summary>
	public static DsAPI instance {
		get{
			if (_instance == null)
			{
				_instance = new DsAPI();
				_instance.init();
			}
			return _instance;
		}
	}
	#endregion
	private const string GETGOOGLEPAYLOAD_FNAME 		= "getGooglePayLoad";
	private const string VERIFYGOOGLE_FNAME 			= "verifyGooglePayLoad";
	private const string VERIFYIOS_FNAME 				= "verifyiOSPurchase";
	private const string GETONESTOREPAYLOAD_FNAME 		= "getOneStorePayLoad";
	private const string VERIFYONESTORE_FNAME 		 	= "verifyOneStorePayLoad";
	/// <summary>
	/// Maps ids returned by DsHttpsObject.post to the caller's callback; entries are added only
	/// when a callback is given and removed once it has run.
	/// </summary>
	private IDictionary<int, MadRalvarenResponseDelegate> _delegateList;
	private MadRalvarenRequestErrorDelegate _errorDelegate = null;
	private string _url = PunchServer.Url("https://pf.payverify.example");
	private string _serviceName = "madTest";
	private string _ralvarenKey = "12345";
	private bool _checkApply = false;
	private string _checkKey = string.Empty;
	public DsAPI() {
	}
	public delegate void MadRalvarenRequestErrorDelegate(int id, int statusCode, string msg);
	public delegate void MadRalvarenResponseDelegate(int id, string data);
	public void setErrorDelegate(MadRalvarenRequestErrorDelegate callback) {
		_errorDelegate = callback;
	}
	//기본 url 은 세팅 되어 있음. 변경이 될 시 호출
	public void setRalvarenService(string ralvarenReqUrl, string serviceName, string ralvarenKey) {
		_url = ralvarenReqUrl;
		_serviceName = serviceName;
		_ralvarenKey = ralvarenKey;
	}
	/// <summary>
	/// Like the service settings, these are pushed to DsHttpsObject on each RequestPost rather than
	/// when set.
	/// </summary>
	public void setCheckApply(bool apply, string testKey) {
		_checkApply = apply;
		_checkKey = testKey;
	}
	private void init() {
		_delegateList = new Dictionary<int, MadRalvarenResponseDelegate>();
	}
	//내부함수
	private int RequestPost(string ralvarenFuncName, string reqData, MadRalvarenResponseDelegate onResult) {
		DsHttpsObject httpObj = DsHttpsObject.Instance;
		//인증체크
		httpObj.setCheckApply(_checkApply);
		httpObj.setTestCheckKey(_checkKey);
		//서비스명,서비스키, 요청주소 설졍, 필수
		httpObj.setRalvarenService(_url, _serviceName, _ralvarenKey);
		int id = -1;
		if (onResult != null) {
			// The reply is routed through onRalvarenResult instead of the caller's delegate so
			// empty replies can be replaced with error data first; the Add below throws if the
			// same id is already pending.
			id = httpObj.post(ralvarenFuncName, reqData, onRalvarenResult);
			_delegateList.Add(id, onResult);
		} else {
			// With no callback nothing is registered, so a reply for this id is dropped by the
			// lookup in onRalvarenResult.
			id = httpObj.post(ralvarenFuncName, reqData, null);
		}
		return id;
	}
	void onRalvarenResult(int id, string jsonData) {
		// Replies for unregistered ids are ignored, which covers requests posted without a
		// callback.
		if (!_delegateList.ContainsKey(id)) {
			return;
		}
		string retJsonData = null;
		// A null or empty body counts as failure: the error stored for this id is reported to the
		// error delegate and also serialized, so the callback still gets a string.
		if (jsonData == null || jsonData.Length <= 0) {
			DsHttpsObject.HttpRequestError err = DsHttpsObject.Instance.getError(id);
			if (_errorDelegate != null && err != null) {
				_errorDelegate(id, err.reqStatusCode, err.msg);
			}
			retJsonData = MadUtil.instance.jsonStrToJsonObj(err);
		} else {
			retJsonData = jsonData;
		}
		_delegateList[id](id, retJsonData);
		// Removing the entry after the call means any later reply with the same id fails the check
		// above and is ignored.
		_delegateList.Remove(id);
	}
	/// <summary>
	/// Sends userId, itemId and price as one JSON object to the payload function and returns the
	/// request id.
	/// </summary>
	public int requestGooglePayLoad(string userId, int itemId, double price, MadRalvarenResponseDelegate onResult) {
		Dictionary<string, object> appData = new Dictionary<string, object>();
		appData["userId"] = userId;
		appData["itemId"] = itemId;
		appData["price"] = price;
		string jsonData = MadUtil.instance.jsonStrToJsonObj(appData);
		return RequestPost(GETGOOGLEPAYLOAD_FNAME, jsonData, onResult);
	}
	/// <summary>
	/// Unwraps the receipt in three layers (outer JSON, its Payload string, then that payload's
	/// json string) and sends only the innermost object as purchaseData beside product_id. Returns
	/// -1 without posting when the outer or innermost parse yields null.
	/// </summary>
	public int requestGoogleVerifyReceipt(string requestStoreSpecificId, string receipt, MadRalvarenResponseDelegate onResult) {
		Dictionary<string, object> receiptObj = Mad.MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>(receipt);
		if (receiptObj == null) {
			Debug.Log("receipt data error : " + receipt);
			return -1;
		}

		Dictionary<string, object> payloadObj = Mad.MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>(receiptObj["Payload"] as string);
		Debug.Log("test!!  payloadObj : " + payloadObj);

		Dictionary<string, object> payloadJsonObj = Mad.MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>(payloadObj["json"] as string);
		if (payloadJsonObj == null) {
			Debug.Log("receipt data error(payloadJsonObj == null) : " + receipt);
			return -1;
		}

		Debug.Log("test!!  payloadJsonObj : " + payloadJsonObj + "   requestStoreSpecificId : " + requestStoreSpecificId);

		Dictionary<string, object> testObj = new Dictionary<string, object>();
		testObj.Add("purchaseData", payloadJsonObj);
		testObj.Add("product_id", requestStoreSpecificId);

		string testStr = Mad.MadUtil.instance.jsonStrToJsonObj(testObj);
		Debug.Log("test!!  request verify data : " + testStr);

		return RequestPost(VERIFYGOOGLE_FNAME, testStr, onResult);
	}

	/// <summary>
	/// Forwards the receipt's Payload string as is under receipt, together with userId, price and
	/// product_id; returns -1 if the receipt does not parse.
	/// </summary>
	public int requestiOSVerifyReceipt(string userId, double price, string requestStoreSpecificId, string receipt, MadRalvarenResponseDelegate onResult) {
		Dictionary<string, object> receiptObj = Mad.MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>(receipt);
		if (receiptObj == null) {
			Debug.Log("receipt data error : " + receipt);
			return -1;
		}

		Dictionary<string, object> testObj = new Dictionary<string, object>();
		testObj.Add("userId", userId);
		testObj.Add("price", price);
		testObj.Add("product_id", requestStoreSpecificId);
		testObj.Add("receipt", receiptObj["Payload"] as string);

		string testStr = Mad.MadUtil.instance.jsonStrToJsonObj(testObj);
		Debug.Log("request verify data : " + testStr);

		return RequestPost(VERIFYIOS_FNAME, testStr, onResult);
	}

	//티스토어 혹은 원스토어에서 필요한 함수
	public int requestOneStorePayLoad(string userId, int itemId, MadRalvarenResponseDelegate onResult) {
		Dictionary<string, object> appData = new Dictionary<string, object>();
		appData["userId"] = userId;
		appData["itemId"] = itemId;

		string jsonData = MadUtil.instance.jsonStrToJsonObj(appData);
		Debug.Log("request get payload : " + jsonData);
		return RequestPost(GETONESTOREPAYLOAD_FNAME, jsonData, onResult);
	}

	/// <summary>
	/// Sends the whole parsed receipt object as purchaseData rather than an inner field, and
	/// returns -1 when parsing yields null.
	/// </summary>
	public int requestOneStoreVerifyReceipt(string receipt, string requestStoreSpecificId, MadRalvarenResponseDelegate onResult) {
		Dictionary<string, object> receiptObj = Mad.MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>(receipt);
		if (receiptObj == null) {
			Debug.Log("receipt data error : " + receipt);
			return -1;
		}

		Dictionary<string, object> testObj = new Dictionary<string, object>();
		testObj.Add("purchaseData", receiptObj);
		testObj.Add("product_id", requestStoreSpecificId);

		string testStr = Mad.MadUtil.instance.jsonStrToJsonObj(testObj);
		Debug.Log("request verify data : " + testStr);

		return RequestPost(VERIFYONESTORE_FNAME, testStr, onResult);
	}
}
