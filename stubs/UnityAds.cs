// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad SERVICE stand-in. A video is always
// ready; showing one reports Finished on the next frame, as a watched video does.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() => true;

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Log("Unity Ads: video shown");
			Engine.Post(() => options?.resultCallback?.Invoke(ShowResult.Finished));
		}
	}
}
