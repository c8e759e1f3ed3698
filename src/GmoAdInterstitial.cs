using UnityEngine;
using UnityEngine.UI;

public class GmoAdInterstitial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string mediaID = string.Empty;
		mediaID = "YOUR_SMAAD_INTERSTITIAL_MEDIA_ID";
		// Shows a SMAAD full-screen ad once, when the object starts.
		SmaadInterstitialObserver.ShowInterstitial(mediaID);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
