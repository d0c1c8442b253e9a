// Stand-in for the WebViewObject plug-in component (an in-app web page): nothing is shown; it keeps
// the settings and logs the URL it is asked to load. CallFromJS is the way a page's message reaches
// the game's callback, as the native view would send it.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> callback;

    public string Url { get; private set; }
    public bool Visibility { get; private set; }

    public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
    {
        callback = cb;
    }

    public void LoadURL(string url)
    {
        Url = url;
        Debug.Log("WebViewObject: load " + url);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
    }

    public void SetVisibility(bool v)
    {
        Visibility = v;
    }

    public void CallFromJS(string message)
    {
        if (callback != null)
        {
            callback(message);
        }
    }
}
