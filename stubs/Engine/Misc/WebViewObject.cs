// Stand-in for the WebViewObject plug-in component (an in-app web page): nothing is shown; LoadURL
// fetches the page (a GET through the engine's WWW) and keeps its text, then calls the loaded or
// error callback given to Init. CallFromJS is the way a loaded page's message (gacha, event,
// loginbonus, review, an http link...) reaches the game's callback, as the native view would send it.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> callback;
    Action<string> onError;
    Action<string> onLoaded;
    WWW page;

    public string Url { get; private set; }
    public bool Visibility { get; private set; }

    /// <summary>The loaded page's text; null while it loads or when it failed.</summary>
    public string Html { get; private set; }

    /// <summary>Why the page failed to load; null otherwise.</summary>
    public string Error { get; private set; }

    public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
    {
        callback = cb;
        onError = err;
        onLoaded = ld;
    }

    public void LoadURL(string url)
    {
        Url = url;
        Html = null;
        Error = null;
        Debug.Log("WebViewObject: load " + url);
        page = new WWW(url);
    }

    void Update()
    {
        if (page == null || !page.isDone)
        {
            return;
        }
        WWW done = page;
        page = null;
        if (string.IsNullOrEmpty(done.error))
        {
            Html = done.text;
            if (onLoaded != null)
            {
                onLoaded(Url);
            }
        }
        else
        {
            Error = done.error;
            Debug.Log("WebViewObject: " + Url + ": " + done.error);
            if (onError != null)
            {
                onError(done.error);
            }
        }
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
    }

    public void SetVisibility(bool v)
    {
        Visibility = v;
    }

    /// <summary>A message from the loaded page to the game; a page that has not loaded sends nothing.</summary>
    public void CallFromJS(string message)
    {
        if (Html != null && callback != null)
        {
            callback(message);
        }
    }
}
