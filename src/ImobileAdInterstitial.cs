/*
 * Shows a full-screen i-mobile ad before moving on to the collection or play scene. Start
 * registers and starts the spot. ShowAds records which scene follows: tag 1 leads to the
 * collection scene, tag 2 to the play scene, and any other tag to none. Each path then ends in the
 * same navigation, whether through an exception thrown by show, the close or fail callback, or a
 * check two seconds later that finds no show callback arrived.
 */
using UnityEngine;
using System.Collections;

public class ImobileAdInterstitial : MonoBehaviour {
	private string IMOBILE_INTERSTITIAL_MID = string.Empty;
	private string IMOBILE_INTERSTITIAL_SID = string.Empty;
	private const string IMOBILE_INTERSTITIAL_PID = "YOUR_IMOBILE_PUBLISHER_ID";
	private int tagButton;
	private bool isShow;
	// Use this for initialization
	void Start () {
		tagButton = 0;
		IMOBILE_INTERSTITIAL_MID = Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_IMOBILE_INTERSTITIAL_IOS_MEDIA_ID" : "YOUR_IMOBILE_INTERSTITIAL_ANDROID_MEDIA_ID";
		IMOBILE_INTERSTITIAL_SID = Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_IMOBILE_INTERSTITIAL_IOS_SPOT_ID" : "YOUR_IMOBILE_INTERSTITIAL_ANDROID_SPOT_ID";
		IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_INTERSTITIAL_PID, IMOBILE_INTERSTITIAL_MID, IMOBILE_INTERSTITIAL_SID);
		IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_INTERSTITIAL_SID);
	}
	
	public void ShowAds(int tag){
		tagButton = tag;
		try{
			IMobileSdkAdsUnityPlugin.show(IMOBILE_INTERSTITIAL_SID);
			StartCoroutine(WaitAds());
		}catch(System.Exception){
			if(tagButton == 1){
				Common.nameScene = "CollectionScene";
				Application.LoadLevel("Loading");
			}else if(tagButton == 2){
				Common.nameScene = "PlayScene";
				Application.LoadLevel("Loading");
			}
		}
	}
	
	/// <summary>
	/// The ready callback clears isShow, so a true left over from an earlier showing cannot hold
	/// back the two-second fallback.
	/// </summary>
	void imobileSdkAdsSpotDidReady(string value){
		isShow = false;
	}
	
	void imobileSdkAdsSpotDidShow(string value){
		isShow = true;
	}
	
	void imobileSdkAdsSpotDidClick(string value){
	}
	
	void imobileSdkAdsSpotDidClose(string value){	
		if(tagButton == 1){
			Common.nameScene = "CollectionScene";
			Application.LoadLevel("Loading");
		}else if(tagButton == 2){
			Common.nameScene = "PlayScene";
			Application.LoadLevel("Loading");
		}
	}
	
	void imobileSdkAdsSpotDidFail(string spotIdAndFailReason){
		if(tagButton == 1){
			Common.nameScene = "CollectionScene";
			Application.LoadLevel("Loading");
		}else if(tagButton == 2){
			Common.nameScene = "PlayScene";
			Application.LoadLevel("Loading");
		}
	}
	
	IEnumerator WaitAds(){
		yield return new WaitForSeconds(2f);
		// Only the show callback sets isShow. If the ad appears within two seconds, the move waits
		// for the close callback instead.
		if(!isShow){
			if(tagButton == 1){
				Common.nameScene = "CollectionScene";
				Application.LoadLevel("Loading");
			}else if(tagButton == 2){
				Common.nameScene = "PlayScene";
				Application.LoadLevel("Loading");
			}
		}
	}
}
