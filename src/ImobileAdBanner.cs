using UnityEngine;

/// <summary>
/// i-mobile inline banner pinned bottom-centre.
/// </summary>
public class ImobileAdBanner : MonoBehaviour {
	private string IMOBILE_BANNER_MID = string.Empty;
	private string IMOBILE_BANNER_SID = string.Empty;
	private const string IMOBILE_BANNER_PID = "YOUR_IMOBILE_PUBLISHER_ID";
	private static int adViewId;
	// Use this for initialization
	void Start () {
		IMOBILE_BANNER_MID = Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_IMOBILE_BANNER_IOS_MEDIA_ID" : "YOUR_IMOBILE_BANNER_ANDROID_MEDIA_ID";
		IMOBILE_BANNER_SID = Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_IMOBILE_BANNER_IOS_SPOT_ID" : "YOUR_IMOBILE_BANNER_ANDROID_SPOT_ID";
		// adViewId is 0 until show returns an id; after that, Start, in this scene or a later one,
		// only makes the existing view visible again instead of registering it a second time.
		if(adViewId == 0){
			IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_BANNER_SID);
			// The SDK reports events to the GameObject with this name, through the imobileSdkAds
			// methods below.
			IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
			IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_SID);
			adViewId = IMobileSdkAdsUnityPlugin.show(IMOBILE_BANNER_SID, IMobileSdkAdsUnityPlugin.AdType.normal, IMobileSdkAdsUnityPlugin.AdAlignPosition.center, IMobileSdkAdsUnityPlugin.AdValignPosition.bottom, true);
		}else{
			Show();
		}
	}
	
	public void Hide(){
		IMobileSdkAdsUnityPlugin.setVisibility(adViewId, false);
	}
	
	public void Show(){
		IMobileSdkAdsUnityPlugin.setVisibility(adViewId, true);
	}
	
	private void imobileSdkAdsSpotDidReady(string value){
	}
	
	private void imobileSdkAdsSpotDidShow(string value){
	}
	
	private void imobileSdkAdsSpotDidClick(string value){
	}
	
	private void imobileSdkAdsSpotDidClose(string value){	
	}
	
	private void imobileSdkAdsSpotDidFail(string spotIdAndFailReason){
	}
	
	/// <summary>
	/// The view is hidden, not removed, when this object goes away.
	/// </summary>
	void OnDestroy(){
		Hide();
	}
}
