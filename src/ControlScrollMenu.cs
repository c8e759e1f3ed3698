/*
 * Slides a menu panel up and down when its scroll button is tapped, and sends taps on the other
 * menu buttons to the Loading scene. Taps arrive through EasyTouch's touch-start event, which is
 * subscribed only while the object is enabled. The statusTouch flag blocks further taps while a
 * slide tween runs, and SetStatus clears it when the tween completes. On screens other than the
 * collection screen, Common.storeMenu records whether the panel is lowered, and
 * ControlStoreDialogBuyMoney reads it to ignore coin taps.
 */
using UnityEngine;
using DG.Tweening;

public class ControlScrollMenu : MonoBehaviour {

	public GameObject btnTitle;
	public GameObject btnPlay;
	public GameObject btnBoSuuTam;
	public GameObject btnStore;
	public GameObject btnScroll;
	/// <summary>
	/// Chooses which pair of target heights the slide uses.
	/// </summary>
	public bool isCollectScreen;

	private Transform thisTransform;
	/// <summary>
	/// True when the panel is at its raised position; it starts true and is flipped before each
	/// slide.
	/// </summary>
	private bool up;
	/// <summary>
	/// True while a slide tween runs; every tap is ignored until the tween's OnComplete calls
	/// SetStatus.
	/// </summary>
	private bool statusTouch;

	// Use this for initialization
	void Awake ()
	{
		thisTransform = transform;	
	}

	void Start () {
		up = true;
		statusTouch = false;
		// Matches up = true: the panel starts raised, so the store menu is not marked as lowered.
		Common.storeMenu = false;
	}
	
	// Update is called once per frame
	void Update () {
	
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

	void SetStatus(){
		statusTouch = false;
	}

	/// <summary>
	/// The scroll button also needs Common.showStoreDialog to be false. The navigation buttons
	/// store the target scene name in Common.nameScene, reset Common.tapStore and load the scene
	/// named Loading.
	/// </summary>
	void On_TouchStart(Gesture gesture){
		if(!statusTouch){
			if(gesture.pickedObject == btnScroll && !Common.showStoreDialog){
				ControlSound.instance.PlaySoundButtonClickOther();
				statusTouch = true;
				
				// Flipped before tweening, so up now names the destination rather than the current
				// position.
				up = !up;
				
				// Example: on the collection screen, raising tweens local Y to 10.23 linearly in
				// 0.5 s, and lowering tweens to 3.95 with a bounce over 1 s; other screens use 9.3
				// and 3.14.
				if(isCollectScreen){
					if(up){
						thisTransform.DOLocalMoveY(10.23f, 0.5f).SetEase(Ease.Linear).OnComplete (SetStatus);
					}else{
						thisTransform.DOLocalMoveY(3.95f, 1.0f).SetEase(Ease.OutBounce).OnComplete (SetStatus);
					}
				}else{
					if(up){
						thisTransform.DOLocalMoveY(9.3f, 0.5f).SetEase(Ease.Linear).OnComplete (SetStatus);
						Common.storeMenu = false;
					}else{
						thisTransform.DOLocalMoveY(3.14f, 1f).SetEase(Ease.OutBounce).OnComplete (SetStatus);
						// Common.storeMenu stays true while the panel is lowered, so the coin shop
						// ignores taps until it is raised again.
						Common.storeMenu = true;
					}
				}
				
			}else if(gesture.pickedObject == btnTitle){
				ControlSound.instance.PlaySoundButtonClickOther();
				Common.nameScene = "TitleScene";
				Common.tapStore = 0;
				Application.LoadLevel("Loading");
			}else if(gesture.pickedObject == btnPlay){
				ControlSound.instance.PlaySoundButtonClickOther();
				Common.nameScene = "PlayScene";
				Common.tapStore = 0;
				Application.LoadLevel("Loading");
			}else if(gesture.pickedObject == btnBoSuuTam){
				ControlSound.instance.PlaySoundButtonClickOther();
				Common.nameScene = "CollectionScene";
				Common.tapStore = 0;
				Application.LoadLevel("Loading");
			}else if(gesture.pickedObject == btnStore){
				ControlSound.instance.PlaySoundButtonClickOther();
				Common.nameScene = "StoreScene";
				Common.tapStore = 0;
				Application.LoadLevel("Loading");
			}
		}
	}
}
