// Stand-in for the UniWebView plug-in (beside the enums in src/UniWebView.cs): the host has no web view, so a page never loads.
using System;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public event LoadCompleteDelegate OnLoadComplete;

    public UniWebViewEdgeInsets insets { get; set; }
    public string url { get; set; }
    public bool toolBarShow { get; set; }

    public void Load()
    {
        if (OnLoadComplete != null) OnLoadComplete(this, false, "No web view on this host: " + url);
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
    }
}
