namespace MiteNex.WebView
{
	/// <summary>
	/// A native web view laid over the game: WebViewBehavior drives one of these.
	/// </summary>
	public interface IWebView
	{
		void Init(string name);
		void Term();
		void SetMargins(int left, int top, int right, int bottom);
		void SetVisibility(bool state);
		void LoadURL(string url);
		void EvaluateJS(string js);
	}
}
