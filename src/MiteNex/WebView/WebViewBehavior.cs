using UnityEngine;
using MiteNex.WebView;

/// <summary>
/// The component that holds a web view for its object: it opens the view on Awake, passes the
/// margins, page and visibility on to it, and closes it on destroy. WebViewNull is the view this
/// project has.
/// </summary>
public class WebViewBehavior : MonoBehaviour
{
	private IWebView webView;
	private IWebViewCallback callback;

	void Awake()
	{
		webView = new WebViewNull();
		webView.Init(gameObject.name);
	}

	void OnDestroy()
	{
		webView.Term();
	}

	public void setCallback(IWebViewCallback _callback)
	{
		callback = _callback;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		webView.SetMargins(left, top, right, bottom);
	}

	public void SetVisibility(bool state)
	{
		webView.SetVisibility(state);
	}

	public void LoadURL(string url)
	{
		webView.LoadURL(url);
	}
}
