// Stand-in for the i-mobile ad plugin (IMobileSdkAdsUnityPlugin): an ad SERVICE stand-in with no
// ad to show. Starting or showing a spot tells each observer object, by message name, that the spot
// failed (imobileSdkAdsSpotDidFail), on the next frame.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { normal }
	public enum AdAlignPosition { left, center, right }
	public enum AdValignPosition { top, bottom }

	static readonly List<string> observers = new List<string>();
	static int views;

	public static void registerInline(string publisherId, string mediaId, string spotId) { }
	public static void registerFullScreen(string publisherId, string mediaId, string spotId) { }
	public static void addObserver(string gameObjectName) { if (!observers.Contains(gameObjectName)) observers.Add(gameObjectName); }
	public static void start(string spotId) => Fail(spotId);

	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust)
	{
		Fail(spotId);
		return ++views;
	}

	public static void show(string spotId) => Fail(spotId);
	public static void setVisibility(int adViewId, bool visible) { }

	static void Fail(string spotId) => Engine.Post(() =>
	{
		foreach (var name in observers.ToArray())
			GameObject.Find(name)?.SendMessage("imobileSdkAdsSpotDidFail", spotId + ":NO_AD");
	});
}
