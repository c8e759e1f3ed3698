/*
 * Handles a two-button dialog that receives taps through EasyTouch's touch-start event while
 * enabled. Cancel, by button or escape, clears Common.showStoreDialog, shows objDialogXacNhan and
 * hides this dialog. The buy-money button opens dialogBuyMoney in its place.
 */
using UnityEngine;

public class ControlStoreDialogNotMoney : MonoBehaviour {

	public GameObject btnCancel;
	public GameObject btnBuyMoney;
	public GameObject dialogBuyMoney;

	public GameObject objDialogXacNhan;

	// Use this for initialization
	void Awake () {
		// Keeps objDialogXacNhan hidden from the start until a cancel shows it.
		objDialogXacNhan.SetActive(false);
	}

	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void On_TouchStart(Gesture gesture){
		if(gesture.pickedObject == btnCancel){
			ControlSound.instance.PlaySoundButtonCancel();
			Common.showStoreDialog = false;
			objDialogXacNhan.SetActive(true);
			this.gameObject.SetActive(false);
		}else if(gesture.pickedObject == btnBuyMoney){
			ControlSound.instance.PlaySoundButtonClickOK();
			dialogBuyMoney.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape acts the same as the cancel button.
		if(Input.GetKeyDown("escape")){
			ControlSound.instance.PlaySoundButtonCancel();
			Common.showStoreDialog = false;
			objDialogXacNhan.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}
}
