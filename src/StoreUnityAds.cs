/*
 * Handles the store's watch-video button. On touch release it shows a Unity Ads video if one is
 * ready; otherwise it flashes the noAds notice for 1 s. Alongside this, it checks connectivity on
 * a worker thread and flashes the same notice when offline. A finished video closes the
 * not-enough-money dialog, restores the frame dialogs, ATM and button, and clears
 * Common.showStoreDialog. It then floats a "+ 300" label upward for 1.6 s, and when that tween
 * ends the label hides and ControlBonusMoney credits the reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoreUnityAds : MonoBehaviour {

	public GameObject buttonAds;
	public TextMesh textGetCoin;

	public GameObject noAds;

	public ControlStoreDialogNotMoney dialogNotMoney;
	public GameObject objDialogKhung;
	public GameObject objDialogKhungThongTin;
	public GameObject ATM;
	public GameObject button;

	void Awake () {

		// The label starts hidden and draws at order 8 on the Component layer, so it appears over
		// lower orders on that layer.
		textGetCoin.gameObject.SetActive (false);
		textGetCoin.GetComponent<Renderer> ().sortingLayerName = "Component";
		textGetCoin.GetComponent<Renderer> ().sortingOrder = 8;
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
		if(gesture.pickedObject == buttonAds) {
			
		}
	}
	
	
	public void On_TouchDown(Gesture gesture){	
	}
	
	/// <summary>
	/// Blocks the calling thread until the request opens or throws, so CheckConnection runs it off
	/// the main thread. Any exception counts as offline.
	/// </summary>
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
		if(gesture.pickedObject == buttonAds ) {
			
			ControlSound.instance.PlaySoundButtonClickOther ();
			
			if (Advertisement.IsReady ()) {
				// A null placement makes Advertisement.Show use the default placement. The outcome
				// arrives later through HandleShowResult.
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show (null, options);
			} else {
				// The activeInHierarchy check stops a second tap within the 1 s window from
				// starting another HideAds coroutine.
				if (noAds.activeInHierarchy == false) {
					noAds.SetActive(true);

					StartCoroutine (HideAds ());
				}
			}
			
			// The connection check starts on every tap, whether or not an ad was shown.
			StartCoroutine (CheckConnection ());
		}		
	}

	IEnumerator CheckConnection () {
		var online = System.Threading.Tasks.Task.Run (() => CheckForInternetConnection ());
		// Polling IsCompleted once per frame keeps the blocking request off the main thread.
		// online.Result is read only after the task completes, so reading it never waits.
		while (!online.IsCompleted) {
			yield return null;
		}
		if (online.Result == false) {
			noAds.SetActive(true);
			
			StartCoroutine(HideAds());
		}
	}
	
	IEnumerator HideAds() {
		
		yield return new WaitForSeconds (1f);
		
		noAds.SetActive(false);
	}


	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			
			dialogNotMoney.gameObject.SetActive(false);
			
			objDialogKhung.SetActive (true);
			objDialogKhungThongTin.SetActive (true);
			
			Common.showStoreDialog = false;
			ATM.SetActive (true);
			button.SetActive (true);
			
			ControlSound.instance.PlaySoundButtonClickTienRoi ();

			textGetCoin.text = "+ 300";
			// The label goes back to a fixed start position on every reward, so each 0.5-unit rise
			// begins from the same point instead of from where the last one ended.
			textGetCoin.transform.localPosition = new Vector3(0.34f, 9.3f, 0);

			textGetCoin.gameObject.SetActive(true);
			textGetCoin.transform.DOLocalMoveY (textGetCoin.transform.localPosition.y + 0.5f, 1.6f).OnComplete (TextMoveDone);
			textGetCoin.transform.GetComponent<DG.Tweening.DOTweenAnimation> ().DORestart (false);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}


	void TextMoveDone(){
		
		textGetCoin.gameObject.SetActive (false);

		// The reward is credited only here, after the 1.6 s rise ends. Skipped and Failed outcomes
		// reach no crediting code.
		ControlBonusMoney _control = new ControlBonusMoney ();
		int bonus = _control.BonusMoneyWatchVideo ();
	}
}
