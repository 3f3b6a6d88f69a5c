// Stand-in for the native web view bridge (WebViewController, a component on the modal): nothing is shown; it holds
// the URL it was given and whether the view is open.
using UnityEngine;

public class WebViewController : MonoBehaviour
{
	public string Url;
	public bool IsValid { get; private set; }

	public void Valid()
	{
		IsValid = true;
		Debug.Log("WebView: " + Url);
	}

	public void Invalid() => IsValid = false;
}
