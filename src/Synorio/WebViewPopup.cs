/*
 * Shows a promotional page in a web view sized to the canvas and reports once, through a callback,
 * how it closed. `create` instantiates the prefab and stores the URL, a marker substring and the
 * callback, and then `showWebviewPopup` loads the page. The flag `_isFinish` is true while no page
 * session is active. The first load message clears it and starts a coroutine that watches the
 * Android back key. Leaving URLs without the marker, an interrupted frame load or an app pause
 * report true. The back key and `onExit` report false.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Synorio
{
	public class WebViewPopup : MonoBehaviour {

    string _url;

    Action<bool> _closedWebview;
    bool _isFinish = true;

    public WebViewObject _wView;

    const string WEBVIEW_FRAMELOAD_INTERRUPTED = "Frame load interrupted";

    /// <summary>
    /// Load messages that lack this substring count as navigation away and close the popup.
    /// </summary>
    string _checkNotContainUrlForClosed;

    public RectTransform _btnRectTransform;
    public RectTransform _canvasRectForWebview;
    
		public static WebViewPopup create(string url, string checkNotContainUrlForClosed, Action<bool> closedCallback)
    {
      var prefabObj = Instantiate(Resources.Load("DsPromotion/WebViewPopup"));
      var popup = ((GameObject)prefabObj).GetComponent<WebViewPopup>();

      popup.init(url, checkNotContainUrlForClosed, closedCallback);

      return popup;
    }

    void init(string url, string checkNotContainUrlForClosed, Action<bool> closedCallback)
    {
      _url = url;

      _closedWebview = closedCallback;

      _checkNotContainUrlForClosed = checkNotContainUrlForClosed;
    }

    /// <summary>
    /// Uses the full button size on the longer axis and half on the shorter one. For example, a
    /// 1920×1080 canvas with size 150 gives (150, 75).
    /// </summary>
    Vector2 getMargin(float maxMargin)
    {
      Vector2 rtnMargin;

      rtnMargin = new Vector2();

      Vector2 canvasSize = _canvasRectForWebview.rect.size;
      if (canvasSize.x > canvasSize.y)
      {
        rtnMargin.x = maxMargin;
        rtnMargin.y = maxMargin / 2;
      }
      else
      {
        rtnMargin.x = maxMargin / 2;
        rtnMargin.y = maxMargin;
      }

      return rtnMargin;
    }

    /// <summary>
    /// Scales a 100-unit button by the canvas's longer side relative to 1280. For example,
    /// 1920×1080 gives 100·1920/1280 = 150.
    /// </summary>
    float getCloseBtnSize()
    {
      // 쓰잘데기 없는 자동 사이즈 조절.

      float standardBaseWidthSize = 1280f;
      float citeriaSize = 100;

      Vector2 canvasSize = _canvasRectForWebview.rect.size;
      float scaleRate = canvasSize.x > canvasSize.y ? canvasSize.x : canvasSize.y;
      return citeriaSize * scaleRate / standardBaseWidthSize;
    }

		public void showWebviewPopup()
		{
      // Resetting the flag here lets the first load message of this session start the back-key
      // coroutine.
      _isFinish = true;
      _wView.Init(cbMsg =>
        {
        }, 
        false, 
        string.Empty, 
        cbErr =>
        {
          onErrMSg(cbErr);
        },
        cbld =>
        {
          onLoadMsg(cbld);
        },
        false);

      Vector2 canvasSizeCenter = _canvasRectForWebview.rect.center;
      Vector2 canvasSize = _canvasRectForWebview.rect.size;



      // 쓰잘데기 없는 자동 사이즈 조절.
      float activeBtnSize = getCloseBtnSize();

      _btnRectTransform.sizeDelta = new Vector2(activeBtnSize, activeBtnSize); 

      Vector2 margin = getMargin(activeBtnSize);

      _wView.SetMargins((int)margin.x, (int)margin.y, (int)margin.x, (int)margin.y);
      _wView.SetCenterPositionWithScale(canvasSizeCenter, canvasSize);    // auto-adjust to screen orientation.

      // Only spaces are escaped, and other characters in the URL pass through unchanged.
      _wView.LoadURL(_url.Replace(" ", "%20"));
      _wView.SetVisibility(true);
		}

    private void onErrMSg(string errMSg)
    {
      Debug.Log("WebView errMSg : " + errMSg);

      // Only an interrupted frame load during an active session closes the popup. Other errors are
      // just logged.
      if (errMSg.Contains(WEBVIEW_FRAMELOAD_INTERRUPTED) && !_isFinish)
      {
        closeWebView(true);
      }
    }

    private void onLoadMsg(string ldMsg)
    {
      Debug.Log("WebView ldMsg : " + ldMsg);

      if (_isFinish == true)
      {
        _isFinish = false;
        StartCoroutine(checkCloseWebView());
      }

      
      // Runs on the same first message that cleared the flag, so the starting page itself must
      // contain the marker or the popup closes at once.
      if (ldMsg.Contains(_checkNotContainUrlForClosed) == false && !_isFinish)
      {
        closeWebView(true);
      }
    }

    public IEnumerator checkCloseWebView()
    {
      // Ends once `closeWebView` sets the flag. The back key is checked only on Android, one frame
      // at a time.
      while (!_isFinish)
      {
        yield return null;

        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
          if (UnityEngine.Input.GetKey(KeyCode.Escape))
          {
            closeWebView(false);
          }
        }
      }

      _isFinish = true;

      yield break;
    }

    void OnApplicationPause(bool pause)
    {
      // When open unity Ad or Native billing Popup, or get window foucs something,
      // close webview.
      if (pause)
      {
        if (!_isFinish)
        {
          closeWebView(true);
        }
      }
    }

    public void onExit()
    {
      if (!_isFinish)
      {
        closeWebView(false);
      }
    }

    void closeWebView(bool success)
    {
      // The callback is cleared after its first call, so later closes in the same frame never
      // report twice.
      if (_closedWebview != null)
        { _closedWebview(success); _closedWebview = null; }

      _wView.SetVisibility(false);

      Destroy(this.gameObject);

      _isFinish = true;
    }
	}
}
