/*
 * Sends configuration requests as form POSTs from coroutines and hands the response body to a
 * caller's callback. Init sets the static Instance and resets the base address, so Instance stays
 * null until Init has run. Both GetConfig overloads build a fresh field dictionary and start the
 * Post coroutine, which calls the action only on HTTP 200. SetGameUser refills a separate instance
 * dictionary of device and build fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class UrlController : MonoBehaviour
{
    public static UrlController Instance;
    const string URLRELEASE = "http://config.example:8202";//SDK


    /// <summary>
    /// Base address used by PostUrl; Init resets it to the same constant.
    /// </summary>
    string _url = URLRELEASE;

    Dictionary<string, string> _postData = new Dictionary<string, string>();

    private void Awake()
    {


    }

    public void Init()
    {
        Instance = this;
        _url = URLRELEASE;
    }
    /// <summary>
    /// Clears first so repeated calls replace the fields rather than keep stale keys.
    /// </summary>
    public void SetGameUser()
    {
        _postData.Clear();
        _postData["gameName"] = Application.productName;
        _postData["mac"] = SystemInfo.deviceUniqueIdentifier;
        _postData["version"] = Application.version;
        _postData["platform"] = "release";
        _postData["gaid"] = GameGlobalData.GetGaid;
    }

    /// <summary>
    /// 获取多包配置
    /// </summary>
    /// <param name="version"></param>
    /// <param name="buildId"></param>
    /// <param name="packName"></param>
    public void GetConfig(string version, string buildId, string packName, System.Action<string> action = null)
    {
        // A new dictionary per call, so overlapping requests never share form fields.
        Dictionary<string, string> postData = new Dictionary<string, string>();
        Debug.Log("[stackball]=========" + version + ",===" + buildId + ",====" + packName);
        postData["pkg_name"] = packName;
        postData["ver_code"] = buildId;
        postData["ver_name"] = version;
        postData["os"] = "android";
        StartCoroutine(Post(postData, action));
    }

    /// <summary>
    /// Fixed iOS variant: same four fields as the other overload, with constant package, version
    /// and build values.
    /// </summary>
    public void GetConfig(System.Action<string> action = null)
    {
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData["pkg_name"] = "com.rentaria.tantantannew.ios";
        postData["ver_code"] = "0";
        postData["ver_name"] = "1.0.0";
        postData["os"] = "ios";
        StartCoroutine(Post(postData, action));
    }

    /// <summary>
    /// Builds the target by appending a slash and the event name, e.g. a base address plus "login"
    /// becomes base + "/login".
    /// </summary>
    IEnumerator PostUrl(string url, string eventName, Dictionary<string, string> postData, System.Action<string> action)
    {
        url += "/" + eventName;
        UnityWebRequest request = UnityWebRequest.Post(url, postData);
        yield return request.SendWebRequest();
        if (request.isHttpError)
        {
            Debug.Log(request.error);

        }

        else if (request.responseCode == 200)
        {
            string result = request.downloadHandler.text;

        }

    }
    /// <summary>
    /// The callback runs only on HTTP 200; HTTP errors and other codes are logged and the action is
    /// not called. A connection failure is not an HTTP error, so it usually reaches the last branch
    /// with response code 0.
    /// </summary>
    IEnumerator Post(Dictionary<string, string> postData, System.Action<string> action)
    {
        UnityWebRequest request = UnityWebRequest.Post("http://sdk.example/api/v1/getConfig", postData);

        yield return request.SendWebRequest();
        if (request.isHttpError)
        {
            Debug.Log("[UrlController]request.responseCode = " + request.error);

        }
        else if (request.responseCode == 200)
        {
            string result = request.downloadHandler.text;
            //处理结果
            if (action != null)
            {
                action.Invoke(result);
            }

        }
        else
        {
            Debug.Log("[UrlController]request.responseCode = " + request.responseCode);
        }
        // Runs after every branch, once the coroutine has resumed from the finished request.
        request.Dispose();
    }

    /// <summary>
    /// Plain GET whose response text is read into a local.
    /// </summary>
    IEnumerator GetUrl(System.Action<string> action)
    {
        UnityWebRequest request = UnityWebRequest.Get("http://www.baidu.com");
        yield return request.SendWebRequest();
        if (request.isHttpError)
        {
            Debug.Log(request.error);

        }
        else if (request.responseCode == 200)
        {
            string result = request.downloadHandler.text;

        }

    }

}
