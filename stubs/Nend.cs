// Stand-in for the nend ad plugin (NendUnityPlugin): an ad SERVICE stand-in with no ad to show.
// A banner reports AdFailedToReceive once it starts; an interstitial load reports
// FAILED_AD_REQUEST, and a show reports AD_NOT_READY, each on the next frame.
using System;
using UnityEngine;
using NendUnityPlugin.Common;

namespace NendUnityPlugin.Common
{
	public enum NendErrorCode { NO_AD = 3 }
	public enum NendAdInterstitialStatusCode { SUCCESS, INVALID_RESPONSE_TYPE, FAILED_AD_REQUEST, FAILED_AD_DOWNLOAD }
	public enum NendAdInterstitialShowResult { AD_SHOW_SUCCESS, AD_IS_READY, AD_NOT_READY, AD_IS_EMPTY, AD_IS_USELESS, AD_SHOW_FAILED }
	public enum NendAdInterstitialClickType { CLOSE = 1, OPEN_URL, UNEXECUTED_CLOSE }

	public class NendAdErrorEventArgs : EventArgs
	{
		public NendErrorCode ErrorCode { get; set; }
		public string Message { get; set; }
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs { public NendAdInterstitialStatusCode StatusCode { get; set; } }
	public class NendAdInterstitialShowEventArgs : EventArgs { public NendAdInterstitialShowResult ShowResult { get; set; } }
	public class NendAdInterstitialClickEventArgs : EventArgs { public NendAdInterstitialClickType ClickType { get; set; } }

	public static class NendUtils
	{
		/// <summary>The banner component of the object with that name.</summary>
		public static NendUnityPlugin.AD.NendAdBanner GetBannerComponent(string name) =>
			GameObject.Find(name)?.GetComponent<NendUnityPlugin.AD.NendAdBanner>();
	}
}

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public event EventHandler AdLoaded;
		public event EventHandler AdReceived;
		public event EventHandler<NendAdErrorEventArgs> AdFailedToReceive;
		public event EventHandler AdClicked;
		public event EventHandler AdBacked;
		public bool shown;

		void Start() => Engine.Post(() => AdFailedToReceive?.Invoke(this, new NendAdErrorEventArgs { ErrorCode = NendErrorCode.NO_AD, Message = "no ad" }));
		/// <summary>
		/// Show and Hide only set shown here, and Resume and Pause do nothing, unlike the plugin,
		/// which acts on the native banner view.
		/// </summary>
		public void Show() { shown = true; }
		public void Hide() { shown = false; }
		public void Resume() { }
		public void Pause() { }
	}

	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();
		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		public void Load(string apiKey, string spotId) =>
			Engine.Post(() => AdLoaded?.Invoke(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.FAILED_AD_REQUEST }));

		public void Show(string spotId) =>
			Engine.Post(() => AdShown?.Invoke(this, new NendAdInterstitialShowEventArgs { ShowResult = NendAdInterstitialShowResult.AD_NOT_READY }));
	}
}
