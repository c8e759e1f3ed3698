/*
 * Drives a paged help screen. Swipes or the next and previous buttons slide the help content
 * sideways by one page with a 0.2 second tween, and the close button or the Android back key send
 * the player to the title scene through the loading scene. The touch and swipe handlers share
 * posXHelp, the content's x at the start of a gesture, and canSwipe, which is cleared when a move
 * starts and set again in MoveDone so that moves never overlap. MoveDone then hides any arrow that
 * points past the first or last page.
 */
using UnityEngine;
using DG.Tweening;

public class HelpScript : MonoBehaviour {
	public GameObject helpContent;
	public GameObject buttonNext;
	public GameObject buttonPrevious;
	public GameObject buttonClose;
	private float posXHelp;
	private bool canSwipe;
	/// <summary>
	/// Width of one page in world units. Each move shifts the content by exactly this much, so page
	/// positions stay on a fixed grid.
	/// </summary>
	private float sizeSwipe;
	private Transform transHelpContent;
	private tk2dSprite tkButtonNext;
	private tk2dSprite tkButtonPre;

	public NendBannerManagerScript nendAdBanner;
	
	void Awake(){
		canSwipe = true;
		transHelpContent = helpContent.transform;
		sizeSwipe = 7.5f;
		tkButtonNext = buttonNext.GetComponent<tk2dSprite>();
		tkButtonPre = buttonPrevious.GetComponent<tk2dSprite>();
		// The screen opens on the first page, where there is nothing to go back to.
		buttonPrevious.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		nendAdBanner.Show();
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)) {
			ControlSound.instance.PlaySoundButtonCancel();
			Common.nameScene = "TitleScene";
			Application.LoadLevel("Loading");
		}
	}
	
	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_SwipeStart +=On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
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
		EasyTouch.On_SwipeStart -=On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	private void On_SwipeStart(Gesture gesture){
		posXHelp = transHelpContent.position.x;
	}
	
	private void On_Swipe(Gesture gesture){
	}
	
	private void On_SwipeEnd(Gesture gesture){
		if(canSwipe){
			// A move starts only while a page remains in that direction: left needs x above -56,
			// and right needs x below -9. If the content rests at -1, eight left moves step it to
			// -61, where the left test then fails.
			if(gesture.swipe == EasyTouch.SwipeDirection.Left && posXHelp > -56){
				canSwipe = false;
				transHelpContent.DOMoveX(posXHelp - sizeSwipe,0.2f).OnComplete(MoveDone).OnStart(MoveBegin);
			}else if(gesture.swipe == EasyTouch.SwipeDirection.Right && posXHelp < -9){
				canSwipe = false;
				transHelpContent.DOMoveX(posXHelp + sizeSwipe,0.2f).OnComplete(MoveDone).OnStart(MoveBegin);
			}
		}
	}
	
	public void On_TouchStart(Gesture gesture){
		if(gesture.pickedObject == buttonClose){
			ControlSound.instance.PlaySoundButtonCancel();
			ZoomInButton();
		}
		// Captured here so that the touch down and touch up handlers test and move from the
		// position the content had when the press began.
		posXHelp = transHelpContent.position.x;
		if(gesture.pickedObject == buttonNext && canSwipe && posXHelp > -56){
			ControlSound.instance.PlaySoundButtonClickOther();
			tkButtonNext.SetSprite(37);
		}else if (gesture.pickedObject == buttonPrevious && canSwipe && posXHelp < -9){
			ControlSound.instance.PlaySoundButtonClickOther();
			tkButtonPre.SetSprite(37);
		}
	}
	
	public void On_TouchDown(Gesture gesture){
		if(gesture.pickedObject == buttonNext && canSwipe && posXHelp > -56){
			tkButtonNext.SetSprite(37);
		}else if (gesture.pickedObject == buttonPrevious && canSwipe && posXHelp < -9){
			tkButtonPre.SetSprite(37);
		}
	}
	
	public void On_TouchUp(Gesture gesture){
		if(gesture.pickedObject == buttonNext && canSwipe && posXHelp > -56){
			tkButtonNext.SetSprite(36);
			canSwipe = false;
			transHelpContent.DOMoveX(posXHelp - sizeSwipe,0.2f).OnComplete(MoveDone).OnStart(MoveBegin);
		}else if (gesture.pickedObject == buttonPrevious && canSwipe && posXHelp < -9){
			tkButtonPre.SetSprite(36);
			canSwipe = false;
			transHelpContent.DOMoveX(posXHelp + sizeSwipe,0.2f).OnComplete(MoveDone).OnStart(MoveBegin);
		}
	}
	
	void ZoomInButton(){
		buttonClose.transform.DOScale(0.95f, 0.2f).OnComplete(ZoomOutButton);
	}
	
	void ZoomOutButton(){
		buttonClose.transform.DOScale(1f, 0.2f).OnComplete(ZoomOutButton).OnComplete(ZoomDone);
	}
	
	void ZoomDone(){
		Common.nameScene = "TitleScene";
		Application.LoadLevel("Loading");
	}
	
	void MoveDone(){
		posXHelp = transHelpContent.position.x;
		canSwipe = true;
		// The cast truncates toward zero, so -1 matches any x above -2 up to -1, and -61 matches
		// any x above -62 up to -61.
		if((int)posXHelp == -1){
			buttonPrevious.SetActive(false);
		}else if(!buttonPrevious.activeInHierarchy){
			buttonPrevious.SetActive(true);
		}
		
		if((int)posXHelp == -61){
			buttonNext.SetActive(false);
		}else if(!buttonNext.activeInHierarchy){
			buttonNext.SetActive(true);
		}
	}
	
	void MoveBegin(){
	}
}
