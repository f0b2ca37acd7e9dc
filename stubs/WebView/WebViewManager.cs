// Stand-in for the web view plug-in (not the real plug-in): pages open nowhere; the last URL is kept.
using UnityEngine;
using Wizard;

public class WebViewManager
{
    private static WebViewManager s_Instance;

    public WebViewScreen m_WebViewScreen;

    public string LastOpenedUrl { get; private set; }

    public static WebViewManager getInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new WebViewManager();
            s_Instance.m_WebViewScreen = new GameObject("WebViewScreen").AddComponent<WebViewScreen>();
        }
        return s_Instance;
    }

    public void OpenWeb(string url)
    {
        LastOpenedUrl = url;
    }
}
