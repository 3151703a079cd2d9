/*
 * Runs HTTP requests on one background thread that polls every second for a pending request.
 * `create` installs a process-wide certificate check and starts the thread. `reqeuest` stores the
 * URL, body and callback in shared fields, and the thread picks them up. Each completed request
 * passes the response bytes, or null on any failure, to the callback on that worker thread.
 * `Dispose` or the finalizer stops the loop and joins the thread.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Synorio
{
  public class HttpAsyncRequest : IDisposable
  {
    /// <summary>
    /// Read buffer for the response body, allocated at 4096 bytes when the thread starts and reused
    /// for every request.
    /// </summary>
    byte[] _tempBuffer = null;

    Thread _asyncThread;
    bool _isThreadStop = true;

    Action<byte[]> _callbackAsyncRequest;

    string _reqAsyncUrl;
    /// <summary>
    /// Acts as the pending-request flag: null means idle, and any non-null value, even empty, means
    /// a request is waiting.
    /// </summary>
    string _reqAsyncData;

    /// <summary>
    /// Guards the three request fields, so the worker takes a URL, body and callback set together.
    /// </summary>
    readonly object _reqLock = new object();
    
    public static HttpAsyncRequest create()
    {
      var request = new HttpAsyncRequest();

      request.init();

      return request;
    }

    ~HttpAsyncRequest()
    {
      stopThread();
    }

    void init()
    {
      // Replaces the callback for the whole process on every `create`, and accepts a certificate
      // only when there are no SSL policy errors.
      ServicePointManager.ServerCertificateValidationCallback =
       delegate (System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
       {
         return sslPolicyErrors == SslPolicyErrors.None;
       };

      startThread();
    }

    public void Dispose()
    {
      stopThread();
    }

    void startThread()
    {
      _isThreadStop = false;

      _reqAsyncData = null;

      _tempBuffer = new byte[4096];

      _asyncThread = new Thread(new ThreadStart(onAsyncRequest));
      _asyncThread.Start();
    }

    void stopThread()
    {
      _isThreadStop = true;
      
      _callbackAsyncRequest = null;

      _reqAsyncData = null;

      _tempBuffer = null;

      if (_asyncThread != null)
      {
        // Join can wait up to about one second, because the worker may be inside its
        // `Thread.Sleep` when the flag changes.
        _asyncThread.Join();
        _asyncThread = null;
      }
    }

    /// <summary>
    /// Returns false once stopped. A call made before the worker takes the previous request
    /// overwrites it, so only the last one is sent.
    /// </summary>
    public bool reqeuest(string reqAsyncUrl, string reqData, Action<byte[]> callback)
    {
      if (_isThreadStop == true)
      {
        return false;
      }

      lock (_reqLock)
      {
        _reqAsyncUrl = reqAsyncUrl;

        // Mapping null to empty keeps the pending flag set, and `requestProc` later sends an empty
        // body as a GET.
        _reqAsyncData = reqData == null ? string.Empty : reqData;

        _callbackAsyncRequest = callback;
      }

      return true;

    }

    void onAsyncRequest()
    {
      while (!_isThreadStop)
      {
        if (_reqAsyncData != null)
        {
          string reqAsyncUrl, reqAsyncData;
          Action<byte[]> callback;
          // Taken and cleared before `requestProc` runs, so requests are handled strictly one at a
          // time and one made meanwhile waits for the next turn with its own callback.
          lock (_reqLock)
          {
            reqAsyncUrl = _reqAsyncUrl;
            reqAsyncData = _reqAsyncData;
            callback = _callbackAsyncRequest;
            _reqAsyncData = null;
          }
          requestProc(reqAsyncUrl, reqAsyncData, callback);
        }

        Thread.Sleep(1000);
      }
    }

    private void requestProc(string url, string reqDataStr, Action<byte[]> callback)
    {
      byte[] reqDataBytes = null;

      if (string.IsNullOrEmpty(reqDataStr) == false)
      {
        reqDataBytes = Encoding.UTF8.GetBytes(reqDataStr);
      }

      try
      {
        HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);

        // A non-empty body chooses POST with its UTF-8 length as `ContentLength`. Otherwise the
        // request is a GET.
        if (reqDataBytes != null)
        {
          // POST
          httpWebRequest.Method = "POST";
          httpWebRequest.ContentLength = reqDataBytes.Length;

          using (Stream requestst = httpWebRequest.GetRequestStream())
          {
            requestst.Write(reqDataBytes, 0, reqDataBytes.Length);
          }
        }
        else
        {
          // GET
          httpWebRequest.Method = "GET";
        }

        HttpWebResponse httpWebRespond = (HttpWebResponse)httpWebRequest.GetResponse();

        if (httpWebRespond != null)
        {
          // Any status other than 200 gives the callback null, and the body is not read.
          if (httpWebRespond.StatusCode != HttpStatusCode.OK)
          {
            httpWebRespond.Close();
            toCallback(callback, null);
            return;
          }

          using (MemoryStream msDownloadData = new MemoryStream())
          {
            using (Stream respondst = httpWebRespond.GetResponseStream())
            {
              int readByte = 0;

              while ((readByte = respondst.Read(_tempBuffer, 0, _tempBuffer.Length)) != 0)
              {
                msDownloadData.Write(_tempBuffer, 0, readByte);
              }
            }

            // An empty body is reported as null, the same as a failure, so callers cannot tell a
            // zero-length 200 from an error.
            if (msDownloadData.Length > 0)
            {
              toCallback(callback, msDownloadData.ToArray());
            }
            else
            {
              toCallback(callback, null);
            }
          }
        }
        else
        {
          toCallback(callback, null);
        }
      }
      catch (Exception e)
      {
        Debug.Log("HttpAyncRequest.requestProc Exception : " + e.Message);

        toCallback(callback, null);
      }
    }


    void toCallback(Action<byte[]> callback, byte[] data)
    {
      // A request still running when the instance stops calls nothing back.
      if (callback != null && _isThreadStop == false)
      {
        callback(data);
      }
    }
  }
}
