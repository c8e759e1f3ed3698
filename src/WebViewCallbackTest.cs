/*
 * Implements IWebViewCallback with empty load start, finish and fail handlers.
 */
using UnityEngine;

class WebViewCallbackTest:MiteNex.WebView.IWebViewCallback
{
	public void onLoadStart(string url)
	{
	}
	
	public void onLoadFinish(string url)
	{
	}
	
	public void onLoadFail(string url)
	{
	}
}
