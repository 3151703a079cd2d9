using UnityEngine;

using System.IO;
using System.Text;

using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using Mad;

public class MadRalvarenRest : MonoBehaviour {

    public delegate void MadRalvarenRestDelegate(int id, string resJson);
    public event MadRalvarenRestDelegate OnRalvarenResponse = null;

    private static string url => PunchServer.Url("https://api.coupon-service.example");
    private const int ivSize = 32;
    public const string serviceName = "punch";
    public const string ralvarenKey = "YOUR_SERVICE_KEY";
    private static MadRalvarenRest _instance = null;
    private static GameObject container;
    public static MadRalvarenRest Instance {

        get {

            bool bFirst = false;

            if (_instance == null) {
                _instance = FindObjectOfType(typeof(MadRalvarenRest)) as MadRalvarenRest;
                bFirst = true;
            }

            if (_instance == null) {

                container = new GameObject();
                container.name = "MadRalvarenRest";

                DontDestroyOnLoad(container);

                _instance = container.AddComponent(typeof(MadRalvarenRest)) as MadRalvarenRest;
                bFirst = true;
            }

            if (bFirst) {
                // first 스크립트 접근 시, 최초 1회만 세팅 (비용 감소)
                // 최초 1회만이므로 _instance 에서 세팅 (static 이므로)

#if true
                ServicePointManager.ServerCertificateValidationCallback =
                    delegate (object sender, X509Certificate certificate,
                                                         X509Chain chain, SslPolicyErrors sslPolicyErrors)
                    { return sslPolicyErrors == SslPolicyErrors.None; };
#endif
            }

            return _instance;
        }
    }

    private HttpWebRequest getRequest()
    {
        HttpWebRequest sendReq = (HttpWebRequest)HttpWebRequest.Create(url);
        sendReq.Method = "POST";
        sendReq.ContentType = "application/x-www-form-urlencoded";

        return sendReq;
    }
    public void post(int id, string funcName, string jsonStr)
    {
        HttpsPost(id, funcName, jsonStr);
    }
    private void HttpsPost(int id, string funcName, string jsonStr)
    {
        string sdata = MadCrypt.AESEncrypt256(jsonStr, ralvarenKey, ivSize);
        string szTail = "serviceName="+ serviceName;
        szTail += "&function=" + funcName;
        szTail += "&data=" + sdata;
        szTail += "&length=" + jsonStr.Length;
        byte[] bytes = Encoding.UTF8.GetBytes(szTail);

        HttpWebRequest sendReq = this.getRequest();
        sendReq.ContentLength = bytes.Length;
        using (Stream sendStream = sendReq.GetRequestStream())
        {
            sendStream.Write(bytes, 0, bytes.Length);
        }

        string resDataString;
        WebResponse Res = sendReq.GetResponse();
        if (Res != null)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Stream stream = Res.GetResponseStream())
                {
                    byte[] buffer = new byte[4096];
                    int bytesRead = 0;
                    while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        ms.Write(buffer, 0, bytesRead);
                    }
                }

                if (this.OnRalvarenResponse == null)
                {
                    return;
                }

                if(ms.Length <= 0)
                {
                    this.OnRalvarenResponse(id, "request error : response length <= 0");
                    return;
                }

                resDataString = Encoding.UTF8.GetString(ms.ToArray());
                string r = MadCrypt.AESDecrypt256(resDataString, ralvarenKey, ivSize);  
                this.OnRalvarenResponse(id, r);
            }
        }
        else
        {
            this.OnRalvarenResponse(id, "request error : response == null");
        }
    }
}
