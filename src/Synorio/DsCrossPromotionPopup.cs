/*
 * Defines the JSON-mapped classes for the cross-promotion info response, its per-language blocks
 * and the request and reward-paid payloads, plus the Unity UI popup that shows a downloaded
 * promotion image. create instantiates the popup prefab from Resources and hands it the title,
 * link, texture and close callback. showDsCrossPromoPopup sizes and fills the image and title,
 * then starts a coroutine that watches for Android's back key. onGoLink opens the market link and
 * onExit cancels; both go through popupClose, which sets the finish flag, calls the callback once
 * and destroys the popup object.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

namespace Synorio
{
	/* DSCrossInfoDetailLang */
	public class DSCrossInfoDetailLang
	{
		public string title;
		public string imgUrl;
		public string webviewUrl;
		public DSCrossInfoDetailLang()
		{ }

		/// <summary>
		/// Renders the block as text, e.g. {title : A, img_url : B, webviewUrl : C}; null fields
		/// appear empty.
		/// </summary>
		public override string ToString ()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			sb.Append ("{");
			sb.AppendFormat ("title : {0}, img_url : {1}, webviewUrl : {2}", title, imgUrl, webviewUrl);
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	/* DS Cross promotion InfoDetail */
	public class DSCrossInfoDetail
	{
		/// <summary>
		/// promoKey and reward are what the reward callback receives, packageName drives the
		/// installed-app checks, and marketLinkUrl is opened from the Unity UI popup.
		/// </summary>
		public int promoKey;
		public string reward;
		public string packageName;
		public string marketLinkUrl;
		public DSCrossInfoDetailLang kr;
		public DSCrossInfoDetailLang eng;
		public DSCrossInfoDetailLang cn;
		public DSCrossInfoDetailLang tw;
		public DSCrossInfoDetailLang jp;
		public DSCrossInfoDetail()
		{ }

		public override string ToString ()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			sb.Append ("{");
			sb.Append ("promoKey : " + promoKey);
			sb.Append (", reward : " + reward);
			sb.Append (", packageName : " + packageName );
			sb.Append (", marketLinkUrl : " + marketLinkUrl );
			// Missing language blocks print as null instead of throwing.
			sb.Append (", kr : " + ( kr == null ? "null" : kr.ToString () ) );
			sb.Append (", eng : " + ( eng == null ? "null" : eng.ToString () ));
			sb.Append (", cn : " + ( cn == null ? "null" : cn.ToString () ));
			sb.Append (", tw : " + ( tw == null ? "null" : tw.ToString () ) );
			sb.Append (", jp : " + ( jp == null ? "null" : jp.ToString () ) );
			sb.Append ("}");
			return sb.ToString();
		}
	}

	// DS Cross Info
	public class DSCrossInfo
	{
        /// <summary>
        /// info carries the server's code on failure and is set to -1 when client-side parsing
        /// fails; reference is set to the raw response text in that parse-failure case.
        /// </summary>
        public bool success;
		public string reference;
		public int info;
		public DSCrossInfoDetail detail;

        public DSCrossInfo()
        { }

		public override string ToString ()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			sb.Append ("{");
            sb.Append ("success :" + success );
			sb.Append (", info :" + info );
			sb.Append (", detail : " + (detail == null ? "null" : detail.ToString ()));
			sb.Append ("}");
			return sb.ToString ();
		}
	}

    public class ReqDsPromotion
    {
        public string serviceName;
        public string market;
        public System.Collections.Generic.List<int> exList;

        public ReqDsPromotion()
        { }
    }

	public class ReqDsPromotionRewardPaid
	{
		public string serviceName;
		public int promoKey;

		public ReqDsPromotionRewardPaid()
		{ }
	}

	public class ResDsPromotionRewardPaid
	{
        public bool success;
        public int info;

		public ResDsPromotionRewardPaid()
		{ }
	}


    public class DsCrossPromotionPopup : MonoBehaviour
    {
        public static DsCrossPromotionPopup create(string serviceName, string promotionTitle, string linkUrl, Texture2D promotionImage, Action<bool> closedCallback )
        {
            // Requires a prefab at the Resources path DsPromotion/DsCrossPromotionPopup carrying
            // this component; the public wiring fields below come from that prefab.
            GameObject newPopup = (GameObject)Instantiate(Resources.Load("DsPromotion/DsCrossPromotionPopup"));
            DsCrossPromotionPopup rtn = newPopup.GetComponent<DsCrossPromotionPopup>();
            rtn.init(serviceName, promotionTitle, linkUrl, promotionImage, closedCallback);
            return rtn;
        }

        //#############################################################################
        // member variables
        //#############################################################################
        private Action<bool> _closeCallback;

        /// <summary>
        /// Starts true and is set false when shown; checkClosePopup loops while it is false.
        /// </summary>
        private bool _isFinish = true;

        private string _serviceName = "ralvaren";
        private string _linkUrl = string.Empty;
        private string _promotionTitle = string.Empty;

		private Texture2D _promotionTexture2D;

        public GameObject _popupPanel;

        public RectTransform _panelTransform;
        public RectTransform _canvasRectTransform;

        public Image _buttonImage;
        public RectTransform _buttonRectTransform;

		public Text _promoText;
        public RectTransform _textRectTransform;


        private void init(string serviceName, string promotionTitle, string linkUrl, Texture2D promotionImage, Action<bool> closedCallback )
        {
            _serviceName = serviceName;
			_promotionTitle = promotionTitle;
            _linkUrl = linkUrl;
			_promotionTexture2D = promotionImage;
            _closeCallback = closedCallback;
        }

        public void onGoLink()
        {
            // Opens the market link and closes reporting true, which makes DsCrossPromotion save
            // the promotion detail.
            Application.OpenURL(_linkUrl);
            popupClose(true);
        }


        public void onExit()
        {
            popupClose(false);
        }
		

        private void popupClose( bool success )
        {
            // The callback runs at most once because it is cleared; destroying the object also
            // stops checkClosePopup.
            _isFinish = true;
            if (_closeCallback != null)
            {
                _closeCallback(success);
                _closeCallback = null;
            }
            Destroy(this.gameObject);
        }


        public void showDsCrossPromoPopup()
        {
            makePromoPupup();

            _isFinish = false;
            StartCoroutine(checkClosePopup());
        }

        public IEnumerator checkClosePopup()
        {
            while (_isFinish == false)
            {
                yield return null;
                // The back key is polled only on Android; other platforms close through onGoLink
                // or onExit.
                if (Application.platform == RuntimePlatform.Android)
                {   // Android Back button support
                    if (Input.GetKey(KeyCode.Escape))
                        popupClose(false);
                }
            }
            _isFinish = true;
        }

        private void makePromoPupup()
        {
			_popupPanel.SetActive (true);
			// change promotion popup image size
			Vector2 canvasPromoRect = _canvasRectTransform.sizeDelta;
			Vector2 panelPromoRect = _panelTransform.sizeDelta;
			// The available area is the canvas size plus the panel sizeDelta, and on each axis the
			// image takes the smaller of that and the texture size, e.g. canvas (800, 600) plus
			// panel (-100, -100) gives (700, 500), so a 1024 by 512 texture is shown at 700 by
			// 500.
			canvasPromoRect.x += panelPromoRect.x;
			canvasPromoRect.y += panelPromoRect.y;
			float imageW = canvasPromoRect.x < _promotionTexture2D.width ? canvasPromoRect.x : _promotionTexture2D.width;
			float imageH = canvasPromoRect.y < _promotionTexture2D.height ? canvasPromoRect.y : _promotionTexture2D.height;
			// promo image setting
			_buttonImage.sprite = Sprite.Create( _promotionTexture2D, new Rect(0, 0, _promotionTexture2D.width, _promotionTexture2D.height), new Vector2( 0.5f, 0.5f ) );
			_buttonRectTransform.sizeDelta = new Vector2( imageW, imageH );
			// move text_Title
			Vector3 pos = _textRectTransform.position;
			// The title goes 20 units below the button position minus the button height and is
			// given the image width.
			pos.y = _buttonRectTransform.position.y - _buttonRectTransform.sizeDelta.y - 20.0f;
			_textRectTransform.position = pos;

			Vector2 size = _textRectTransform.sizeDelta;
			size.x = imageW;
			_textRectTransform.sizeDelta = size;
			_promoText.text = _promotionTitle;
		}
    }
}
