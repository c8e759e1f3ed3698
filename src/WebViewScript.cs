/*
 * Shows a web page in the WebViewBehavior on the same object, but only when that page can be
 * reached. Start runs as a coroutine that probes the URL on a worker thread and yields each frame
 * until the probe ends. If the page is reachable it sets margins, loads the page, shows it and
 * attaches the callback; otherwise it hides the view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;

public class WebViewScript : MonoBehaviour 
{	
	private WebViewCallbackTest m_callback;
	private WebViewBehavior webview;
	// Use this for initialization
	IEnumerator Start () 
	{
		m_callback = new WebViewCallbackTest ();

		webview = GetComponent<WebViewBehavior> ();

		// The probe runs off the main thread, so the scene goes on while it waits.
		var online = System.Threading.Tasks.Task.Run (() => HasConnection ());
		// Result is read only after completion, so the main thread never blocks on the network.
		while (!online.IsCompleted) {
			yield return null;
		}
		if (online.Result) {
			if (webview != null) {
				// On iPad, Screen.height / 1.7787f is used as the layout width, and half of the
				// leftover screen width is added to the left and right margins, centring the view.
				if (SystemInfo.deviceModel.Contains ("iPad")) {
					webview.SetMargins ((int)(Screen.height / 1.7787f / 0.5622189f + (Screen.width - Screen.height / 1.7787f) / 2),
						(int)(Screen.height / 31.023256f),
						(int)(Screen.height / 1.7787f / 9.615385f +(Screen.width - Screen.height / 1.7787f) / 2),
						(int)(Screen.height / 1.1135225f));
				} else {
					webview.SetMargins ((int)(Screen.width / 2.631579f),
						(int)(Screen.height / 31.023256f),
						(int)(Screen.width / 9.615385f),
						(int)(Screen.height / 1.1135225f));
				}
	
				webview.LoadURL ("http://games.example/gwdr/imobile_gwdr.html");
		
				webview.SetVisibility (true);
				webview.setCallback (m_callback);
			}
		
		}else if (webview != null) {

			webview.SetVisibility (false);
		}
	}

	/// <summary>
	/// True only when opening a stream to the page succeeds; any exception, such as no network or a
	/// failed request, gives false.
	/// </summary>
	public bool HasConnection ()
	{
		try {
			using (WebClient client = new WebClient ())
			using (WebClient client2 = new WebClient ())
			using (client2.OpenRead ("http://games.example/gwdr/imobile_gwdr.html")) {
				return true;
			}
		} catch {
			return false;
		}
	}

	public void Hide(){
		if (webview != null) {
			webview.SetVisibility(false);
		}
	}

	public void Show(){
		if (webview != null) {
			webview.SetVisibility(true);
		}
	}
}
