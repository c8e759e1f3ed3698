/*
 * Handles the results screen's watch-video button, gated by ResultScrollbarScript. A press counts
 * only when that script's isShowDialog is false and its canTouch is true, and canTouch is then
 * cleared until the ad outcome arrives or the no-ads notice ends. A finished video credits the
 * bonus from ControlBonusMoney straight away and restarts the coin effect and label tweens.
 * Skipped and failed videos only unlock input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnityAdsScript : MonoBehaviour {

	public GameObject buttonAds;

	public GameObject effectGetCoin;

	public ResultScrollbarScript scripControlResult;

	public TextMesh textGetCoin;

	public GameObject noAds;

	void Awake () {

		// The coin effect starts hidden and is shown only after a finished video.
		effectGetCoin.SetActive (false);
		textGetCoin.GetComponent<Renderer> ().sortingLayerName = "Component";
		textGetCoin.GetComponent<Renderer> ().sortingOrder = 8;
	}


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDisable(){
		UnsubscribeEvent();	
	}
	
	void OnDestroy(){
		UnsubscribeEvent();	
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	public void On_TouchStart(Gesture gesture){	
		if(gesture.pickedObject == buttonAds && scripControlResult.isShowDialog == false) {

		}
	}


	public void On_TouchDown(Gesture gesture){	
	}

	public static bool CheckForInternetConnection() {
		try {
			using (var client = new System.Net.WebClient ())
				using (client.OpenRead ("http://www.google.com")) {
					return true;
				}
		} catch {
			return false;
		}
	}

	public void On_TouchUp(Gesture gesture){	
		if(gesture.pickedObject == buttonAds && scripControlResult.isShowDialog == false) {

			// canTouch lives on ResultScrollbarScript, and this script reads and writes it as a
			// shared lock.
			if (scripControlResult.canTouch) {

				ControlSound.instance.PlaySoundButtonClickOther ();
				
				scripControlResult.canTouch = false;

				if (Advertisement.IsReady ()) {
					var options = new ShowOptions { resultCallback = HandleShowResult };
					Advertisement.Show (null, options);
				} else {
					// The activeInHierarchy check stops a repeat from starting a second HideAds
					// coroutine within the 1 s window.
					if (noAds.activeInHierarchy == false) {
						noAds.SetActive (true);
						
						StartCoroutine (HideAds ());
					}
				}
			
				// The connection check runs whether or not an ad was shown.
				StartCoroutine (CheckConnection ());
			}
		}		
	}

	/// <summary>
	/// The connection check runs off the main thread, so the screen goes on while it waits.
	/// </summary>
	IEnumerator CheckConnection () {
		// Task.Run moves the blocking request onto a thread-pool thread. The loop below yields one
		// frame at a time until the task completes, so reading online.Result never waits.
		var online = System.Threading.Tasks.Task.Run (() => CheckForInternetConnection ());
		while (!online.IsCompleted) {
			yield return null;
		}
		if (online.Result == false) {
			// When offline, input is re-enabled as soon as the check answers, and HideAds
			// enables it again after 1 s.
			scripControlResult.canTouch = true;

			noAds.SetActive(true);
		
			StartCoroutine(HideAds());
		}
	}
	
	IEnumerator HideAds() {
		
		yield return new WaitForSeconds (1f);
		
		noAds.SetActive(false);

		scripControlResult.canTouch = true;
	}

	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			// The reward is credited as soon as the ad finishes, before any animation. The
			// returned bonus fills the label; for example, a bonus of 300 gives "+300汚金GET".
			ControlBonusMoney _control = new ControlBonusMoney ();
			int bonus = _control.BonusMoneyWatchVideo ();

			ControlSound.instance.PlaySoundButtonClickTienRoi ();
		
			// DORestart(false) replays each inspector-set tween from its original start rather
			// than from the current position. The effect is then activated so the replay is
			// visible.
			effectGetCoin.GetComponent<DG.Tweening.DOTweenAnimation> ().DORestart (false);
			textGetCoin.GetComponent<DG.Tweening.DOTweenAnimation> ().DORestart (false);

			effectGetCoin.SetActive (true);
			textGetCoin.text = "+" + bonus + "汚金GET";

			scripControlResult.canTouch = true;

			break;
		case ShowResult.Skipped:
			scripControlResult.canTouch = true;
			break;
		case ShowResult.Failed:
			scripControlResult.canTouch = true;
			break;
		}
	}


}
