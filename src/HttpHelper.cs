/*
 * Runs HTTP GET and POST requests as coroutines on one persistent GameObject created on first use.
 * GET and POST use the legacy WWW class, while the New variants use UnityWebRequest with a JSON
 * content type and a 10-second timeout. Every request ends by calling an optional callback with
 * success, the response text or error, and the objback string passed through unchanged so callers
 * can tag responses. POST methods return the Coroutine so a request can be abandoned with
 * StopHttpRespone, after which its callback never runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class HttpHelper: MonoBehaviour
{
    private HttpHelper()
    {
    }

    private static HttpHelper _instance;

    /// <summary>
    /// True once Instance() has created the helper; it does not create one itself.
    /// </summary>
    public static bool isValied
    {
        get { return _instance != null; }
    }

    /// <summary>
    /// Lazily builds a GameObject named "HttpHelper" and adds this component, whose Awake keeps it
    /// across scene loads.
    /// </summary>
    public static HttpHelper Instance()
    {
        if (_instance == null)
        {
            GameObject o = new GameObject();
            o.name = "HttpHelper";
            _instance = o.AddComponent<HttpHelper>();
        }

        return _instance;
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void HttpGet(string url, Action<bool, string, string> callback, string objback = "")
    {
        StartCoroutine(GET(url, callback, objback));
    }

    public Coroutine HttpPost(string url, byte[] data, Action<bool, string, string> callback, string objback = "")
    {
        Coroutine proxy = StartCoroutine(POST(url, data, callback, objback));
        return proxy;
    }

    public void Http_NewGet(string url, Action<bool, string, string> callback, string objback = "")
    {
        StartCoroutine(NEW_GET(url, callback, objback));
    }

    public Coroutine Http_NewPost(string url, byte[] data, Action<bool, string, string> callback, string objback = "")
    {
        Coroutine proxy = StartCoroutine(NEW_POST(url, data, callback, objback));
        return proxy;
    }

    public Coroutine Http_NewPost(string url, string data, Action<bool, string, string> callback, string objback = "")
    {
        Coroutine proxy = StartCoroutine(NEW_POST(url, data, callback, objback));
        return proxy;
    }

    /// <summary>
    /// Stopping the coroutine drops the request's callback; for UnityWebRequest variants the using
    /// block's Dispose still runs on stop.
    /// </summary>
    public void StopHttpRespone(Coroutine c)
    {
        StopCoroutine(c);
    }

    IEnumerator GET(string url, Action<bool, string, string> callback, string objback)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            if (callback != null)
            {
                // The warning is logged only when a callback is supplied; with no callback the
                // error passes silently.
                Debug.LogWarning(www.error);
                callback(false, www.error, objback);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(true, www.text, objback);
            }
        }
        www.Dispose();
    }

    IEnumerator NEW_GET(string url, Action<bool, string, string> callback, string objback)
    {
        // The using block disposes the request after the callback, on success and on error alike.
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.error != null)
            {
                if (callback != null)
                {
                    Debug.LogWarning(www.error);
                    callback(false, www.error, objback);
                }
            }
            else if (www.isHttpError)
            {
                // HTTP error statuses report the response body as the failure text instead of the
                // error string.
                Debug.Log(www.downloadHandler.text);
                if (callback != null)
                {
                    callback(false, www.downloadHandler.text, objback);
                }
            }

            else
            {
                if (callback != null)
                {
                    callback(true, www.downloadHandler.text, objback);
                }
            }
        }
    }

    IEnumerator POST(string _url, byte[] data, Action<bool, string, string> callback, string objback)
    {
        WWW postData = new WWW(_url, data);
        yield return postData;
        if (postData.error != null)
        {
            if (callback != null)
            {
                Debug.LogWarning(postData.error);
                callback(false, postData.error, objback);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(true, postData.text, objback);
            }
        }
        postData.Dispose();
    }


    /// <summary>
    /// The type parameter defaults to application/json, and the byte[] Http_NewPost overload never
    /// overrides it.
    /// </summary>
    IEnumerator NEW_POST(string url, byte[] data, Action<bool, string, string> callback, string objback, string type = "application/json")
    {
        using (UnityWebRequest www = new UnityWebRequest(url, "POST"))
        {
            www.uploadHandler = new UploadHandlerRaw(data);
            www.downloadHandler = new DownloadHandlerBuffer();

            www.SetRequestHeader("Content-Type", type);
            // Timeout is in seconds; a timed-out request is handled like other network errors.
            www.timeout = 10;
            yield return www.SendWebRequest();
            if (www.isNetworkError)
            {
                Debug.Log(www.error);
                if (callback != null)
                {
                    callback(false, www.error, objback);
                }
            }
            else if (www.isHttpError)
            {
                Debug.Log(www.downloadHandler.text);
                if (callback != null)
                {
                    callback(false, www.downloadHandler.text, objback);
                }
            }

            else
            {
                if (callback != null)
                {
                    callback(true, www.downloadHandler.text, objback);
                }
            }
        }
    }

    IEnumerator NEW_POST(string url, string data, Action<bool, string, string> callback, string objback)
    {
        using (UnityWebRequest www = new UnityWebRequest(url, "POST"))
        {
            // Encodes the string as UTF-8 and always sends it as application/json.
            byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(data);

            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();

            www.SetRequestHeader("Content-Type", "application/json");
            www.timeout = 10;
            yield return www.SendWebRequest();
            if (www.isNetworkError)
            {
                Debug.Log(www.error);
                if (callback != null)
                {
                    callback(false, www.error, objback);
                }
            }
            else if (www.isHttpError)
            {
                Debug.Log(www.downloadHandler.text);
                if (callback != null)
                {
                    callback(false, www.downloadHandler.text, objback);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(true, www.downloadHandler.text, objback);
                }
            }
        }
    }
}
