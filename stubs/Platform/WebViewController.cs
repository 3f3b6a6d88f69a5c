// Stand-in for the native web view bridge (WebViewController, a component on the modal): nothing is shown; it holds
// the URL it was given and logs when the view opens and closes.
using UnityEngine;

public class WebViewController : MonoBehaviour
{
	public string Url;

	public void Valid() => Debug.Log("WebView open: " + Url);

	public void Invalid() => Debug.Log("WebView closed: " + Url);
}
