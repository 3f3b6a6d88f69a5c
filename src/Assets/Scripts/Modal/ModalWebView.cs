/*
 * Opens a modal that hosts a WebViewController on the same GameObject. The URL is set, and the
 * view made valid, only after the opening transition finishes one frame later. The positive button
 * invalidates the web view before the base close logic runs.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>Options for webview</summary>
public class ModalWebViewOptions  : ModalBaseOptions{
    public string url;
}


public class ModalWebView : ModalBase{
    
    /// <summary>Modal about webview</summary>
    public static ModalWebView Show(string title, ModalWebViewOptions options = null){
        ModalBase modalBase =
                ModalBase.Show("ModalWebView", title, null, options);
        ((ModalWebView)modalBase).UpdateContent(options);
        return (ModalWebView)modalBase;
    }

    /// <summary>Update webview content</summary>
    public void UpdateContent(ModalWebViewOptions options = null){
        // With null options no opening transition is started from here, and the web view never
        // gets a URL.
        if(options != null){
            CoroutineCommon.CallWaitForOneFrame(() => {
                OpenTransition(() => {
                    // This runs as the transition's completion callback, so the page loads only
                    // after the modal has finished opening.
                    var webview = gameObject.GetComponent<WebViewController>();
                    webview.Url = options.url;
                    webview.Valid();
                });
            });
        }
    }

    public override void OnClickPositiveButton(){
        WebViewController webViewController = gameObject.GetComponent<WebViewController>();
        // The web view is invalidated before the base handler runs, so it is turned off before the
        // modal closes.
        webViewController.Invalid();
        base.OnClickPositiveButton();
    }
}
