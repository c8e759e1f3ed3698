using UnityEngine;
using System.Collections;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

/// <summary>
/// nend interstitial shown before ResultScene; every path ends in loading ResultScene.
/// </summary>
public class NendInterstitialManagerScript : MonoBehaviour {
	private bool isReady;
	private string apiKey = string.Empty;
	private string spotId = string.Empty;
	
	void Awake () {
		isReady = false;
		// Register a callback to be called when the loading ad is complete.
		NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;

		// Register a callback to be called when the ad is displayed.
		NendAdInterstitial.Instance.AdShown += OnShowInterstitialAd;

		// Register a callback to be called when the ad is clicked.
		NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAd;
		
		// Loading starts in Awake so the ad can be ready by the time Show is called.
		StartCoroutine(LoadAd());
	}
	
	void OnDestroy() 
	{
		NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
		NendAdInterstitial.Instance.AdShown -= OnShowInterstitialAd;
		NendAdInterstitial.Instance.AdClicked -= OnClickInterstitialAd;
	}
	
	IEnumerator LoadAd() {
		apiKey = "YOUR_NEND_API_KEY";
		spotId = "YOUR_NEND_SPOT_ID";
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		// Starts the device activity indicator; this class never stops it.
		Handheld.StartActivityIndicator();
		// A zero-second wait pushes the load to a later frame.
		yield return new WaitForSeconds(0f);
		NendAdInterstitial.Instance.Load(apiKey, spotId);
	}

	public void Show(){
		// If no ad has loaded yet, the player goes straight to the result instead of waiting.
		if(isReady){
			NendAdInterstitial.Instance.Show(spotId);
		}else{
			Common.nameScene = "ResultScene";
			Application.LoadLevel("Loading");
		}
	}
	
	void ReloadAd(){
		StartCoroutine(LoadAdDelay());
	}
	
	IEnumerator LoadAdDelay() {
		yield return new WaitForSeconds(3f);
		StartCoroutine(LoadAd());
	}

	public void OnFinishLoadInterstitialAd(System.Object sender, NendAdInterstitialLoadEventArgs args) {
		switch (args.StatusCode) {
		// Successfully loaded the ad.
		case NendAdInterstitialStatusCode.SUCCESS:
			// Only SUCCESS sets isReady; every failure code leaves it false, so Show skips the ad.
			isReady = true;
			break;
			
		case NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
			break;
			
		case NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
			break;
		case NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
			break;
		}
	}
	
	public void OnClickInterstitialAd(System.Object sender, NendAdInterstitialClickEventArgs args) {
		switch (args.ClickType) {
		// The ad was closed without its Close button, e.g. with the back key.
		case NendAdInterstitialClickType.UNEXECUTED_CLOSE:
		// The Close button was pressed.
		case NendAdInterstitialClickType.CLOSE:
			// Closing moves on; opening the link keeps the ad on screen.
			Common.nameScene = "ResultScene";
			Application.LoadLevel("Loading");
			break;
			
		// A link button was pressed.
		case NendAdInterstitialClickType.OPEN_URL:
			break;
		}
	}
	public void OnShowInterstitialAd (System.Object sender, NendAdInterstitialShowEventArgs args){
		switch (args.ShowResult) {
		case NendAdInterstitialShowResult.AD_IS_READY:
			break;
		case NendAdInterstitialShowResult.AD_SHOW_SUCCESS:
			break;
		// No ad shows: the player goes on to the result.
		case NendAdInterstitialShowResult.AD_NOT_READY:
		case NendAdInterstitialShowResult.AD_IS_EMPTY:
		case NendAdInterstitialShowResult.AD_IS_USELESS:
		case NendAdInterstitialShowResult.AD_SHOW_FAILED:
			Common.nameScene = "ResultScene";
			Application.LoadLevel("Loading");
			break;
		}
	}
}
