/*
 * Runs the dialog shown after a purchase. Awake puts its text on the "Dialog" sorting layer and
 * hides the object; the purchase dialog fills the text with Showtext and then activates it.
 * Touches are handled only while it is active. Cancel or Escape closes it and shows objKhungStore
 * again, while OK resets Common.tapStore, sets the next scene to "PlayScene" and loads "Loading".
 */
using UnityEngine;

public class controlDialogStoreFinish : MonoBehaviour {
	public GameObject btnCancel;
	public GameObject objDialogStore;
	public GameObject objbtnOk;
	public GameObject objText;
	public GameObject objKhungStore;

	TextMesh txtContent;
	Renderer render;
	// Use this for initialization

	void Awake(){
		txtContent = objText.GetComponent<TextMesh> ();
		render = objText.GetComponent<Renderer> ();
		render.sortingLayerName = "Dialog";
		render.sortingOrder = 2;
		this.gameObject.SetActive (false);

	}

	void OnEnable()
	{
		
		// Subscribing here and removing the handler in OnDisable and OnDestroy keeps a hidden or
		// destroyed dialog from reacting to touches.
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void On_TouchStart(Gesture gesture){
		if (gesture.pickedObject == btnCancel && !Common.storeMenu) {
			ControlSound.instance.PlaySoundButtonCancel();
			Common.showStoreDialog = false;
			this.gameObject.SetActive(false);
			objKhungStore.SetActive(true);
		} else if (gesture.pickedObject == objbtnOk && !Common.storeMenu) {
			ControlSound.instance.PlaySoundButtonClickOK();
			Common.nameScene = "PlayScene";
			Common.tapStore = 0;
			Application.LoadLevel("Loading");
		}
	}

	public void Showtext(string _nameItem){
		txtContent.text = _nameItem + "\n を購入しました";
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Escape closes the dialog like Cancel but does not check Common.storeMenu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ControlSound.instance.PlaySoundButtonCancel();
			Common.showStoreDialog = false;
			this.gameObject.SetActive(false);
			objKhungStore.SetActive(true);
		}
	}
}
