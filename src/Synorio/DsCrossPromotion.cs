/*
 * Runs the client side of a cross-promotion flow on a GameObject built by create.
 * requestDsCrossPromotionInfo posts the service name, market and excluded keys, then waits in a
 * coroutine and hands a ResDsPromotion to the caller. With info held, showPromotionPopup opens
 * either a Unity UI popup (after downloading the localized image) or a web view popup, and a
 * successful close saves the promotion detail in PlayerPrefs. On each resume the saved detail is
 * checked and, once its package is reported installed, the reward callback fires and the record is
 * deleted. Requests share one HttpAsyncRequest and signal completion through bool flags polled
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using System;
using System.Collections;
using System.Text;

namespace Synorio
{
    // 2016-05-26 Result Class
    public class ResDsPromotion
    {
        public bool success;
        public string info;
        // fail info
        public int failInfo;
        public int promoKey;

        /// <summary>
        /// Defaults read as no response: success false, info null, failInfo -99 and promoKey -1;
        /// reqDsCrossInfo passes these on unchanged when no promotion info was parsed.
        /// </summary>
        public ResDsPromotion()
        {
            success = false;
            info = null;
            failInfo = -99;
            promoKey = -1;
        }
    }

    public class DsCrossPromotion : MonoBehaviour
    {
        //#############################################################################
        // CONSTANTS
        //#############################################################################

        public static string BASE_DSCROSSPROMOTION_URL => PunchServer.Url("http://crosspromo.example/api/");
		/// <summary>
		/// Passed unchanged to WebViewPopup.create in showWebviewPopup.
		/// </summary>
		public static readonly string WEBVIEW_CHECK_REDIRECTION_URL = "crosspromo.example";

        /// <summary>
        /// PlayerPrefs key for the JSON of the promotion detail that is saved on a successful popup
        /// close and read back on resume.
        /// </summary>
        public static readonly string SAVE_DSPROMOTIONINFO = "DSPromoInfo";
        //#############################################################################
        // ENUMS
        //#############################################################################
        public enum Language
        {
            Kr,
            Eng,
            Jp,
            Cn,
            Tw,
        };

        public enum DSPromotionMarket
        {
            google,
            appstore,
            onestore
        };


        public enum Popup
        {
            /// <summary>
            /// UnityUi shows the prefab popup with the downloaded image; Webview opens WebViewPopup
            /// on the localized web view URL.
            /// </summary>
            UnityUi = 0,
            Webview
        };
        
        /// <summary>
        /// UTF-8 conversions; the response handlers below decode with Encoding.UTF8 directly.
        /// </summary>
        public static string ByteToString(byte[] strByte)
        {
            return Encoding.UTF8.GetString(strByte);
        }

        public static byte[] StringToByte(string str)
        {
            return Encoding.UTF8.GetBytes(str);
        }
        #region CreateGameObjectAndReturnSelf
        /// <summary>
        /// Builds a new GameObject named DsCrossPromotion, adds this component and initializes it,
        /// so this component's coroutines, pause events and OnDestroy follow that object's
        /// lifetime.
        /// </summary>
        public static DsCrossPromotion create(string serviceName,
                                                            Language lang, 
                                                            DSPromotionMarket market,
                                                            Action<int, string> callbackReward)
        {
            GameObject newGameObject = new GameObject();
            newGameObject.name = "DsCrossPromotion";

            DsCrossPromotion rtn = newGameObject.AddComponent(typeof(DsCrossPromotion)) as DsCrossPromotion;
            rtn.init(serviceName, lang, market, callbackReward);
            return rtn;
        }
        #endregion


        private string _serviceName;            // ds service name.
        private Language _lang;
		private DSPromotionMarket _market;		// 마켓명

        /// <summary>
        /// Shared by the info, image and reward-paid requests; created in init and disposed in
        /// OnDestroy.
        /// </summary>
        private HttpAsyncRequest _httpReq;
        #region PopupWebView

        private WebViewPopup _webViewPopup;
        #endregion


        #region PromoInfo
        /// <summary>
        /// Set false before the info request and true by onResponseDsPromotionInfo; reqDsCrossInfo
        /// polls it each frame.
        /// </summary>
        private bool _isCompletRequestInfo;
        /// <summary>
        /// Last parsed info response: null when no body came back, and a locally built failure with
        /// info -1 when parsing threw.
        /// </summary>
        private DSCrossInfo _dsCrossPromoInfo;
        #endregion

        #region PromoImageDownload
        /// <summary>
        /// Image download flags: complete is set once the response arrives and success only for a
        /// non-null body; the texture is built later, so showUiPopup also waits on
        /// _downloadTexture2D.
        /// </summary>
        private bool _isCompletRequestImage;
        private bool _isSuccessDownloadImage;
		private Texture2D _downloadTexture2D;
		#endregion

        #region RewardCallback
        /// <summary>
        /// Reward callback from create, invoked on resume with the saved promoKey and reward string
        /// once the promoted package is reported installed.
        /// </summary>
        private Action<int, string> _callbackReward;            // reward
        /// <summary>
        /// Held only while a popup is open and cleared after its single call, so one close is
        /// reported once.
        /// </summary>
        private Action<bool> _callbackPopupClosed;              // popup closed callback
        private Action<ResDsPromotion> _callbackRequestInfo;    // request info callback
		#endregion

		#region PromoRewardPaid
		/// <summary>
		/// Reward-paid state mirrors the info request: a flag polled by reqDsCrossRewardPaid, the
		/// parsed result, and a callback cleared after one call.
		/// </summary>
		private bool _isCompletRequestRewardPaid;
		private ResDsPromotionRewardPaid _resDsPromotionRewardPaid;
		private Action<ResDsPromotionRewardPaid> _callbackRequestRewardPaid;		// request reward paid callback
		#endregion

        /* get Service Name */
        public string getDsServcieName()
        {
            return _serviceName;
        }
        
        private void init(string serviceName, 
                                Language lang, 
                                DSPromotionMarket market,
                                Action<int, string> callbackReward)
        {
            // The dispatcher component is added on this object; onResponseDsPromotiomImage later
            // queues makeTexture through UnityMainThreadDispatcher.Instance().
            _httpReq = HttpAsyncRequest.create();
            gameObject.AddComponent<UnityMainThreadDispatcher>();
            
            _serviceName = serviceName;
            _lang = lang;
			_market = market;
            _callbackReward = callbackReward;
		}

        private void OnDestroy()
        {
            if (_httpReq != null)
                _httpReq.Dispose();
            _httpReq = null;
        }

        /*************************************************Promotion Info*************************************************/
        #region PromoInfo
        // get promotion title
        private string getPromotionTitle()
        {
            // Picks the title from the detail block matching _lang, e.g. Jp reads detail.jp.title;
            // it needs _dsCrossPromoInfo.detail and that block to be present.
            string title = null;
            switch (_lang)
            {
                case Language.Kr:
                    title = _dsCrossPromoInfo.detail.kr.title;
                    break;
                case Language.Eng:
                    title = _dsCrossPromoInfo.detail.eng.title;
                    break;
                case Language.Jp:
                    title = _dsCrossPromoInfo.detail.jp.title;
                    break;
                case Language.Cn:
                    title = _dsCrossPromoInfo.detail.cn.title;
                    break;
                case Language.Tw:
                    title = _dsCrossPromoInfo.detail.tw.title;
                    break;
            }
            return title;
        }

        // get promotion image url
        private string getPromotionImageUrl()
        {
            // Same language selection as getPromotionTitle, for the image URL the Unity UI popup
            // downloads.
            string imgUrl = null;
            switch (_lang)
            {
                case Language.Kr:
                    imgUrl = _dsCrossPromoInfo.detail.kr.imgUrl;
                    break;
                case Language.Eng:
                    imgUrl = _dsCrossPromoInfo.detail.eng.imgUrl;
                    break;
                case Language.Jp:
                    imgUrl = _dsCrossPromoInfo.detail.jp.imgUrl;
                    break;
                case Language.Cn:
                    imgUrl = _dsCrossPromoInfo.detail.cn.imgUrl;
                    break;
                case Language.Tw:
                    imgUrl = _dsCrossPromoInfo.detail.tw.imgUrl;
                    break;
            }
            return imgUrl;
        }

        // get promotion web view url
        private string getPromotionWebviewUrl()
        {
            // Same language selection again, for the URL that WebViewPopup loads.
            string webViewUrl = null;
            switch (_lang)
            {
                case Language.Kr:
                    webViewUrl = _dsCrossPromoInfo.detail.kr.webviewUrl;
                    break;
                case Language.Eng:
                    webViewUrl = _dsCrossPromoInfo.detail.eng.webviewUrl;
                    break;
                case Language.Jp:
                    webViewUrl = _dsCrossPromoInfo.detail.jp.webviewUrl;
                    break;
                case Language.Cn:
                    webViewUrl = _dsCrossPromoInfo.detail.cn.webviewUrl;
                    break;
                case Language.Tw:
                    webViewUrl = _dsCrossPromoInfo.detail.tw.webviewUrl;
                    break;
            }
            return webViewUrl;
        }

        /* show Promotion Popup */
        public void showPromotionPopup( Popup popup, Action<bool> callbackClosed )
        {	// check promotion info.
            // With no info yet, the caller is told false at once and the stored popup callback is
            // left as it was.
            if ( _dsCrossPromoInfo == null )
            {	//fail, do noting.
                callbackClosed( false );
                return;
            }

            // Stored before either popup starts so onPopupClosed can report back to the caller.
            _callbackPopupClosed = callbackClosed;
            switch (popup)
            {
                case Popup.UnityUi:         // show unity ui popup
                    StartCoroutine(showUiPopup());
                    break;
                case Popup.Webview:         // show webview popup
                    showWebviewPopup();
                    break;
            }
        }


        // unity ui popup
        IEnumerator showUiPopup()
        {
            // Starts the download and waits for the response flag; reaching the next check only
            // means a response arrived, not that it had a body.
            requestDsCrossPromotionImage();    // request image
            while (_isCompletRequestImage == false)
                yield return null;

            if (_isSuccessDownloadImage == false)
            {	// fail
                if (_callbackPopupClosed != null)
                {	// callback -> can't go promotion
                    _callbackPopupClosed( false );
                    _callbackPopupClosed = null;
                }
                yield break;
            }

            // The texture is assigned by makeTexture, which runs after the response callback has
            // set both flags, so this second wait covers that gap.
            while ( _downloadTexture2D == null )
                yield return null;

            // The popup reports back through this class's onPopupClosed, which saves the detail
            // before calling the caller's callback.
            DsCrossPromotionPopup promoPopup = DsCrossPromotionPopup.create(
                _serviceName,
                getPromotionTitle(),
                _dsCrossPromoInfo.detail.marketLinkUrl, 
                _downloadTexture2D,
                onPopupClosed
            );
            promoPopup.showDsCrossPromoPopup();                   // show promotion popup
        }


        // webview popup
        private void showWebviewPopup()
        {
            _webViewPopup = WebViewPopup.create(
                getPromotionWebviewUrl(),
                WEBVIEW_CHECK_REDIRECTION_URL,
                onPopupClosed
            );                    // create webview popup
            _webViewPopup.showWebviewPopup();
        }


        // popup closed callback
        private void onPopupClosed(bool success)
        {
            // Cleared so OnApplicationPause no longer calls onExit on a web view that has closed.
            _webViewPopup = null;

            // A successful close saves the detail so checkDsCrossPromoReward can find its package
            // and reward on a later resume.
            if ( success == true )
            {	// success -> game Pause
                savePromotionInfo( _dsCrossPromoInfo.detail );
            }

            // On Android the caller always receives false here, even after a successful close; the
            // detail has already been saved above.
            if (Application.platform == RuntimePlatform.Android)
                success = false;

            if (_callbackPopupClosed != null)
            {	// callback
                _callbackPopupClosed( success );
                _callbackPopupClosed = null;
            }
        }


        // OnApplication Pause
        void OnApplicationPause(bool pause)
        {
            // Runs only on resume: closes any open web view popup, then checks whether the saved
            // promoted app is now installed.
            if (!pause)
            {
                if (_webViewPopup != null)
                    _webViewPopup.onExit(); // webview popup exit.
                checkDsCrossPromoReward();
            }
        }

        // check cross promotion reward
        private void checkDsCrossPromoReward()
        {
            // Nothing saved, unreadable saved JSON or an empty packageName ends the check with no
            // reward.
            DSCrossInfoDetail info = loadPromotionInfo();
            string packageName = info == null ? null : info.packageName;
            if (string.IsNullOrEmpty(packageName) == true)
                return;

            // When the package check reports true, the callback gets the saved values, e.g.
            // promoKey 12 and reward "100", and the record is then removed, so that reward is paid
            // once.
            bool isInstall = MadPlugin.instance.isInstalledPackage(packageName);
            if (isInstall == true)
            {
                string reward = info.reward;
                if (_callbackReward != null)
                { // DS Cross Promotion 보상 Callback func
                    _callbackReward(info.promoKey, reward);
                }
                deletePromotionInfo();      // kept until installed, so a later install is rewarded.
            }
        }
        /*
         * request Cross Promotion Info.
         * 요청 키 ( 요청 시 기본 key :: serviceName, market 제외 exList.
         * key		type		Description
           ---------------------
         * exList	List<int>	request list promotion Key
         */
        public void requestDsCrossPromotionInfo( List<int> exList, Action<ResDsPromotion> callback )
        {
            // The callback is held in a field that reqDsCrossInfo reads and clears after one call.
            _callbackRequestInfo = callback;
            string reqData = getReqInfoData( exList );

            StartCoroutine( reqDsCrossInfo( reqData ) );
        }

        private string getReqInfoData( List<int> exList )
        {
            ReqDsPromotion req = new ReqDsPromotion();
            req.serviceName = _serviceName;
            // The enum name is sent as text, e.g. DSPromotionMarket.google becomes "google".
            req.market = _market.ToString();
            // The exclusion list is copied and null becomes an empty list, so the request always
            // carries a list, e.g. keys [3, 7] from the caller.
            req.exList = exList == null ? new List<int>() : new List<int>( exList );

            string req_json = null;
            try
            {
				req_json = JsonWriter.Serialize(req);
			}
            catch (Exception e)
            {
				Debug.Log ("jsonStrToJsonObj json writer fail : " + e.Message);
				// On serialization failure an empty body is sent instead of stopping the request.
				req_json = string.Empty;
            }
            return req_json;
        }

        // request Cross Info 
        private IEnumerator reqDsCrossInfo(string reqData )
        {
            // Reset before sending; the response callback sets it true on every path, including a
            // null body.
            _isCompletRequestInfo = false;
            _httpReq.reqeuest(BASE_DSCROSSPROMOTION_URL, reqData, onResponseDsPromotionInfo);
            while (_isCompletRequestInfo == false)
                yield return null;

            // Worked cases: a null response keeps the defaults (failInfo -99); a parse failure
            // gives failInfo -1 and info "json parsing error : " plus the raw text; a server
            // failure copies its code into failInfo and, as text, into info.
            ResDsPromotion res = new ResDsPromotion();
            if (_callbackRequestInfo != null)
            {
                if (_dsCrossPromoInfo != null)
                {
                    res.success = _dsCrossPromoInfo.success;
                    if (res.success == false)
                    {
                        if (_dsCrossPromoInfo.info == -1)
                        {
                            res.failInfo = -1;
                            res.info = "json parsing error : " + _dsCrossPromoInfo.reference;
                        }
                        else
                        {
                            res.failInfo = _dsCrossPromoInfo.info;
                            res.info = _dsCrossPromoInfo.info.ToString();
                        }
                    }
                    else
                    {
                        // On success info carries the reward string and promoKey the offer's key;
                        // if the promoted package is already installed, success turns false with
                        // failInfo -10 while both values stay set, letting the caller exclude that
                        // key.
                        res.info = _dsCrossPromoInfo.detail.reward;
                        res.promoKey = _dsCrossPromoInfo.detail.promoKey;
						// Error. this application was installed this terminal.
						string packageName = _dsCrossPromoInfo.detail.packageName;
						bool isInstalled = MadPlugin.instance.isInstalledPackage( packageName );
						if ( isInstalled == true )
						{
							res.failInfo = -10;
							res.success = false;
						}
                    }
                }
                // Called once, then cleared; with no callback set the result is dropped.
                _callbackRequestInfo(res);
                _callbackRequestInfo = null;
            }
            yield break;
        }

        // request Cross Info callback
        private void onResponseDsPromotionInfo( byte[] responseData )
        {
            // Cleared first so a null body reads as no info in reqDsCrossInfo and in
            // showPromotionPopup.
            _dsCrossPromoInfo = null;
            if (responseData == null)
            {
                _isCompletRequestInfo = true;
                return;
            }

            string response = null;
            try
            {
                response = Encoding.UTF8.GetString( responseData );
                if ( response != null )
                    _dsCrossPromoInfo = JsonReader.Deserialize<DSCrossInfo>(response);
            }
            catch (System.Exception e)
            {
                Debug.Log("DsCrossPromotion.onResponseDsPromotionInfo Exception : " + e.Message);
                // A decode or parse exception yields a failed DSCrossInfo with info -1 and the raw
                // text in reference, which reqDsCrossInfo turns into its parsing-error message.
                _dsCrossPromoInfo = new DSCrossInfo();
                _dsCrossPromoInfo.success = false;
                _dsCrossPromoInfo.info = -1;
                _dsCrossPromoInfo.reference = response;
            }
            
            _isCompletRequestInfo = true;
        }
        #endregion

        /*************************************************Promotion Image*************************************************/
        #region PromoImage
        private void requestDsCrossPromotionImage()
        {
            // The URL comes from the _lang block of the held detail.
            string url = getPromotionImageUrl();
            StartCoroutine( reqDsCrossPromotionImage( url ) );
        }

        /* request DS Cross promotion Image */
        private IEnumerator reqDsCrossPromotionImage( string url ) 
        {
            // All three are reset so a previous download's success flag or texture cannot satisfy
            // showUiPopup's waits.
            _isCompletRequestImage = false;
            _isSuccessDownloadImage = false;
			_downloadTexture2D = null;
            // The image fetch goes to the image URL with an empty body.
            _httpReq.reqeuest(url, string.Empty, onResponseDsPromotiomImage);
            
            while (_isCompletRequestImage == false)
                yield return null;
        }


        // request Cross Info callback
        private void onResponseDsPromotiomImage(byte[] responseData)
        {
            if (responseData == null)
            {   // fail
                _isSuccessDownloadImage = false;
                _isCompletRequestImage = true;    // download image complete, after its result.
                return;
            }

            // Both flags are set before the texture exists; makeTexture fills _downloadTexture2D
            // when the dispatcher runs it.
            _isSuccessDownloadImage = true;     // success
            _isCompletRequestImage = true;        // download image complete.
            UnityMainThreadDispatcher.Instance().Enqueue(makeTexture(responseData));
        }


        // make texture & do something
        IEnumerator makeTexture( byte[] data ) 
        {
			// 데이터를 하나의 Texture로 생성하여 로드합니다.
			int width = 1024;
			int height = 1024;
			try
			{
                // The 1024 by 1024 size is only a starting size; Texture2D.LoadImage resizes the
                // texture to the decoded image's dimensions.
                _downloadTexture2D = new Texture2D(width, height);
                _downloadTexture2D.LoadImage(data);
			}
			catch( System.Exception e )
			{
				Debug.Log ("DsCrossPromotion.makeTexture Exception : "+ e.Message );
                _downloadTexture2D = null;
            }
            yield return null;
        }
        #endregion

        /*************************************************Promotion Reward Paid************************************************/
        #region PromoRewardPaid
        /*
         * request Cross Promotion Reward Paid.
         * 요청 키 ( 요청 시 기본 key :: serviceName, market 제외 exList.
         * key		type		Description
           ---------------------
         * promoKey	int			Reward Paid Promotion Key
         */
        public void requestDsCrossPromotionRewardPaid( int promoKey, Action<ResDsPromotionRewardPaid> callback )
        {
            // The previous result is cleared so the callback does not see an earlier response.
            _resDsPromotionRewardPaid = null;
            _callbackRequestRewardPaid = callback;
            // The body holds the service name and promoKey and goes to the same base URL as the
            // info request.
            string reqData = getReqRewardPaidData( promoKey );

            StartCoroutine( reqDsCrossRewardPaid( reqData ) );
        }

        private string getReqRewardPaidData( int promoKey )
        {
            ReqDsPromotionRewardPaid req = new ReqDsPromotionRewardPaid();
            req.serviceName = _serviceName;
            req.promoKey = promoKey;

            string req_json = null;
            try
            {
                req_json = JsonWriter.Serialize(req);
            }
            catch (Exception e)
            {
                Debug.Log("jsonStrToJsonObj json writer fail : " + e.Message);
                req_json = string.Empty;
            }
            return req_json;
        }

        // request Cross Reward Paid
        private IEnumerator reqDsCrossRewardPaid(string reqData)
        {
            _isCompletRequestRewardPaid = false;
            _httpReq.reqeuest(BASE_DSCROSSPROMOTION_URL, reqData, onResponseDsPromotionRewardPaid);
            while (_isCompletRequestRewardPaid == false)
                yield return null;

            if (_callbackRequestRewardPaid != null)
            {
                // The callback gets null when no body came back, or a result with success false
                // and info -1 when parsing threw.
                _callbackRequestRewardPaid( this._resDsPromotionRewardPaid );
                _callbackRequestRewardPaid = null;
            }
            yield break;
        }

        // request Cross Info callback
        private void onResponseDsPromotionRewardPaid(byte[] responseData)
        {
            _resDsPromotionRewardPaid = null;
            if (responseData == null)
            {
                _isCompletRequestRewardPaid = true;
                return;
            }

            string response = null;
            try
            {
                response = Encoding.UTF8.GetString(responseData);
                if (response != null)
                    _resDsPromotionRewardPaid = JsonReader.Deserialize<ResDsPromotionRewardPaid>(response);
            }
            catch (System.Exception e)
            {
                Debug.Log("DsCrossPromotion.onResponseDsPromotionInfo Exception : " + e.Message);
                _resDsPromotionRewardPaid = new ResDsPromotionRewardPaid();
                _resDsPromotionRewardPaid.success = false;
                _resDsPromotionRewardPaid.info = -1;
            }

            _isCompletRequestRewardPaid = true;
        }

        #endregion


        #region SaveDSPromotionInfo
        private void deletePromotionInfo()
        {
            // With the key removed, loadPromotionInfo returns null, so resume checks do nothing
            // until another successful popup close.
            PlayerPrefs.DeleteKey(SAVE_DSPROMOTIONINFO);
        }

        private void savePromotionInfo(DSCrossInfoDetail promotionInfo)
        {
            string json = null;
            try
            {
                json = JsonWriter.Serialize(promotionInfo);
            }
            catch (Exception e)
            {
                Debug.Log("DsCrossPromotion.savePromotionInfo Exception : " + e.Message);
                json = string.Empty;
            }
            // A serialization failure stores an empty string, which loadPromotionInfo treats as
            // nothing saved.
            PlayerPrefs.SetString(SAVE_DSPROMOTIONINFO, json);
        }

        private DSCrossInfoDetail loadPromotionInfo()
        {
            DSCrossInfoDetail promotionInfo = null;
            // A missing key and an empty string both yield null; a parse exception is logged and
            // also yields null.
            string json = PlayerPrefs.GetString(SAVE_DSPROMOTIONINFO, string.Empty);
            try
            {
                if (string.IsNullOrEmpty(json))
                {
                    promotionInfo = null;
                }
                else
                {
                    promotionInfo = JsonReader.Deserialize<DSCrossInfoDetail>(json);
                }
            }
            catch (Exception e)
            {
                Debug.Log("DsCrossPromotion.loadPromotionInfo Exception : " + e.Message);
            }
            return promotionInfo;
        }
        #endregion
    }
}
