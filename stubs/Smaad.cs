// Stand-in for the SMAAD ad plugin (SmaadNativeAdObserver, SmaadInterstitialObserver): an ad
// SERVICE stand-in with no ad. A native ad comes back with an empty AdId, which the game takes as
// no ad; an interstitial shows nothing.
using UnityEngine;

public class SmaadAdvertisement
{
	public string AdId = string.Empty;
	public string ImageUrl = string.Empty;
	public string ClickUrl = string.Empty;
	public int SizeX;
	public int SizeY;
}

public static class SmaadNativeAdObserver
{
	public static SmaadAdvertisement GetAd(string mediaId, int type) => new SmaadAdvertisement();
	public static void SendImpression(string mediaId, string adId) { }
	public static void OpenClickUrl(string url) => Application.OpenURL(url);
}

public static class SmaadInterstitialObserver
{
	public static void ShowInterstitial(string mediaId) => Engine.Log("SMAAD interstitial " + mediaId + ": no ad");
}
