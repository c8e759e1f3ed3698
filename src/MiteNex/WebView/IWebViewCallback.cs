namespace MiteNex.WebView
{
	/// <summary>
	/// Told when a web view's page starts, finishes or fails to load.
	/// </summary>
	public interface IWebViewCallback
	{
		void onLoadStart(string url);
		void onLoadFinish(string url);
		void onLoadFail(string url);
	}
}
