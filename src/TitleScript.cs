/*
 * Drives the title screen. A touch on one of seven buttons plays a click sound, locks input
 * through canTouch, and stores that button's number in idButton. It then runs a 0.25 s shrink to
 * 0.95 followed by a 0.25 s return to 1, after which ZoomDone acts on the stored number. The
 * actions are: start Play or Tutorial through the Loading scene, open the more-games page, load
 * Help, toggle sound, or share to Twitter, Facebook or LINE. When an app is missing or there is no
 * connection, IsShowDialog hides both ad views and disables the button colliders until a touch
 * release or Android back closes the dialog.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class TitleScript : MonoBehaviour {

	public GameObject buttonPlay;
	public GameObject buttonHelp;
	public GameObject buttonSound;

	public GameObject buttonTwitter;
	public GameObject buttonFace;
	public GameObject buttonLine;

	public GameObject buttonMoreGame;

	public GameObject buttonCancelDebug;
	public GameObject buttonShowDebug;
	public GameObject objDebug;

	public GameObject dialogNotConnectInternet;
	public GameObject dialogAppNotInstalled;
	public TextMesh textAppNotInstalled;

	public ShareSocial shareSocial;

	public NendBannerManagerScript nendAdBanner;
	public WebViewScript imobileAdNative;


	private BoxCollider2D boxBtnPlay;
	private BoxCollider2D boxBtnHelp;
	private BoxCollider2D boxBtnSound;
	
	private BoxCollider2D boxBtnTwitter;
	private BoxCollider2D boxBtnFace;
	private BoxCollider2D boxBtnLine;
	
	private BoxCollider2D boxBtnMoreGame;

	/// <summary>
	/// False from a button press until ZoomDone runs, and while the debug panel is open. While it
	/// is false, On_TouchStart ignores every button except buttonCancelDebug.
	/// </summary>
	private bool canTouch;

	private tk2dSprite sprite;
	private tk2dSprite tkButtonSound;
	/// <summary>
	/// Holds the number of the last pressed button, read by ZoomOutButton and ZoomDone: 1 Play, 2
	/// More Game, 3 Help, 4 Sound, 5 Twitter, 6 Face, 7 Line.
	/// </summary>
	private int idButton;

	void Awake () {
		boxBtnPlay 	= buttonPlay.GetComponent<BoxCollider2D> ();
		boxBtnHelp 	= buttonHelp.GetComponent<BoxCollider2D> ();
		boxBtnSound = buttonSound.GetComponent<BoxCollider2D> ();

		boxBtnTwitter = buttonTwitter.GetComponent<BoxCollider2D> ();
		boxBtnFace 	  = buttonFace.GetComponent<BoxCollider2D> ();
		boxBtnLine 	  = buttonLine.GetComponent<BoxCollider2D> ();

		boxBtnMoreGame = buttonMoreGame.GetComponent<BoxCollider2D> ();

		// This object's tk2dSprite is used only to look up sprite ids by name for the sound
		// button.
		sprite =  this.GetComponent<tk2dSprite>();
		tkButtonSound =  buttonSound.GetComponent<tk2dSprite>();

		canTouch = true;

		textAppNotInstalled.GetComponent<Renderer> ().sortingLayerName = "Dialog";
		textAppNotInstalled.GetComponent<Renderer> ().sortingOrder = 2;

		// Both dialogs start closed, whatever state they were saved with in the scene.
		if (dialogAppNotInstalled.activeSelf) {
			dialogAppNotInstalled.SetActive(false);
		}

		if (dialogNotConnectInternet.activeSelf) {
			dialogNotConnectInternet.SetActive(false);
		}
	}	

	void Start () {

		ControlSound.instance.PlaySoundBGTitle ();

		if(ControlSound.soundOff == false) {
			// The sound button sprite follows the static ControlSound.soundOff flag, so the icon
			// matches the setting each time the title scene loads.
			tkButtonSound.spriteId = sprite.GetSpriteIdByName("title_btn_sound_on");
		} else {
			tkButtonSound.spriteId = sprite.GetSpriteIdByName("title_btn_sound_off");
		}

		canTouch = true;
	}


	void Update(){

		if (Application.platform == RuntimePlatform.Android) {
			// Android back closes whichever dialog is open and restores the ads and colliders.
			// canTouch is left as is because ZoomDone already set it to true before the dialog
			// opened.
			if (Input.GetKeyUp (KeyCode.Escape)) {

				if(dialogAppNotInstalled.activeInHierarchy) {
					IsShowDialog(false);
					dialogAppNotInstalled.SetActive(false);
				}
				if(dialogNotConnectInternet.activeInHierarchy) {
					IsShowDialog(false);
					dialogNotConnectInternet.SetActive(false);
				}
			}
		}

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
		// The native ad view is also hidden on destroy, so it is not left showing after the title
		// screen is gone.
		imobileAdNative.Hide ();
	}

	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	public void On_TouchStart(Gesture gesture){	
		// Buttons are checked in order and the first match wins. A touch that hits none of them
		// leaves canTouch true.
		if (canTouch) {
			if (gesture.pickedObject == buttonPlay) {

				ControlSound.instance.PlaySoundButtonClickOK ();
				canTouch = false;
				
				ZoomInButton(buttonPlay, 1);
			
			} else if (gesture.pickedObject == buttonMoreGame) {

				ControlSound.instance.PlaySoundButtonClickOther ();
				canTouch = false;

				ZoomInButton(buttonMoreGame , 2);

			} else if (gesture.pickedObject == buttonHelp) {

				ControlSound.instance.PlaySoundButtonClickOther ();
				canTouch = false;

				ZoomInButton(buttonHelp, 3);

			} else if (gesture.pickedObject == buttonSound) {

				ControlSound.instance.PlaySoundButtonClickOther ();
				canTouch = false;

				ZoomInButton(buttonSound, 4);
				
			} else if (gesture.pickedObject == buttonTwitter) {

				ControlSound.instance.PlaySoundButtonClickOther ();
				canTouch = false;

				ZoomInButton(buttonTwitter, 5);
				
			} else if (gesture.pickedObject == buttonFace) {

				ControlSound.instance.PlaySoundButtonClickOther ();
				canTouch = false;

				ZoomInButton(buttonFace, 6);
				
			} else if (gesture.pickedObject == buttonLine) {

				ControlSound.instance.PlaySoundButtonClickOther ();
				canTouch = false;

				ZoomInButton(buttonLine, 7);
			} else if (gesture.pickedObject == buttonShowDebug) {
				
				ControlSound.instance.PlaySoundButtonClickOther ();
				// Opening the debug panel keeps canTouch false and hides both ads until
				// buttonCancelDebug is pressed.
				canTouch = false;
				
				objDebug.SetActive(true);
				nendAdBanner.Hide();
				imobileAdNative.Hide();
			}

		} else if(gesture.pickedObject == buttonCancelDebug) {

			ControlSound.instance.PlaySoundButtonClickOther ();

			nendAdBanner.Show();
			imobileAdNative.Show ();

			canTouch = true;

			objDebug.SetActive(false);
		}
	}

	public void On_TouchDown(Gesture gesture){	
	}
	
	public void On_TouchUp(Gesture gesture){

		// Any touch release closes an open dialog, whatever was touched, because the button
		// colliders are off while a dialog shows.
		if (dialogAppNotInstalled.activeInHierarchy) {
			IsShowDialog(false);	
			dialogAppNotInstalled.SetActive(false);
		}
		
		if (dialogNotConnectInternet.activeInHierarchy) {
			IsShowDialog(false);	
			dialogNotConnectInternet.SetActive(false);
		}
	}

	void ZoomInButton(GameObject button, int _idButton){

		// Because canTouch blocks other presses until ZoomDone, idButton keeps this value through
		// the whole tween chain. For example, pressing Help stores 3, which ZoomDone turns into
		// loading HelpScene.
		idButton = _idButton;

		button.transform.DOScale (0.95f, 0.25f).OnComplete (ZoomOutButton);
	}
	
	void ZoomOutButton() {

		GameObject getButton = null;

		if (idButton == 1) {
			getButton = buttonPlay;
		} else if (idButton == 2) {
			getButton = buttonMoreGame;
		} else if (idButton == 3) {
			getButton = buttonHelp;
		} else if (idButton == 4) {
			getButton = buttonSound;
		} else if (idButton == 5) {
			getButton = buttonTwitter;
		} else if (idButton == 6) {
			getButton = buttonFace;
		} else if (idButton == 7) {
			getButton = buttonLine;
		}

		// Brings the pressed button back to full scale over 0.25 s. ZoomDone, the final completion
		// callback, then runs the action, about 0.5 s after the press.
		getButton.transform.DOScale (1f, 0.25f).OnComplete (ZoomOutButton).OnComplete (ZoomDone);
	}

	void ZoomDone() {

		// The share text is rebuilt on every action, so the hashtags appended for Twitter do not
		// pile up across presses.
		Common.TEXT_SHARE = "【汚部屋女子】私の汚部屋Lv.は " + Common.str_level + " です。\n" + Common.LINK_MORE;
		// Input is unlocked before the action runs. A dialog opened below therefore relies on
		// IsShowDialog disabling the colliders to block further presses.
		canTouch = true;

		if (idButton == 1) {

			nendAdBanner.Hide ();

			// The CGCPBTutorial preference must equal 1 to skip the tutorial. A missing key reads
			// as 0 and sends the player to TutorialScene. Both paths load the Loading scene, with
			// Common.nameScene naming the scene to go to.
			if (PlayerPrefs.GetInt ("CGCPBTutorial") == 1) {
				Common.nameScene = "PlayScene";
				Application.LoadLevel ("Loading");
			
			} else {
				Common.nameScene = "TutorialScene";
				Application.LoadLevel ("Loading");
			}
			
		} else if (idButton == 2) {

			// Other platforms, such as the editor, open nothing.
			if (Application.platform == RuntimePlatform.Android) {
				Application.OpenURL (Common.LINK_MORE_GAME_ANDROID);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Application.OpenURL (Common.LINK_MORE_GAME_IOS);
			}
			
		} else if (idButton == 3) {
			Common.nameScene = "HelpScene";
			Application.LoadLevel ("Loading");
			
		} else if (idButton == 4) {
			// Flips the static flag, swaps the icon to match, and passes the new state to
			// ControlSound.
			if (ControlSound.soundOff == false) {
				ControlSound.soundOff = true;
				tkButtonSound.spriteId = sprite.GetSpriteIdByName ("title_btn_sound_off");
			} else {
				ControlSound.soundOff = false;		
				tkButtonSound.spriteId = sprite.GetSpriteIdByName ("title_btn_sound_on");
			}
			
			ControlSound.instance.SoundOff (ControlSound.soundOff);
			
		} else if (idButton == 5) {
			// Twitter and LINE first check that the app is installed and then check the
			// connection. Facebook checks only the connection.
			if (shareSocial.CheckTwitterInstalled ()) {
				if (shareSocial.CheckConnectInternet ()) {
					
					Common.TEXT_SHARE = Common.TEXT_SHARE + " #汚部屋女子 #cyvavel";
					
					shareSocial.ShareTwitter (Common.TEXT_SHARE);
				} else {
					IsShowDialog (true);	
					dialogNotConnectInternet.SetActive (true);
				}
			} else {
				IsShowDialog (true);

				textAppNotInstalled.text = Common.TEXT_TWITTER_NOT_INSTALLED;
				
				dialogAppNotInstalled.SetActive (true);
			}
			
		} else if (idButton == 6) {
			if (shareSocial.CheckConnectInternet ()) {

				// The native ad is hidden before the Facebook share and is not shown again in this
				// method.
				imobileAdNative.Hide();

				Common.LINK_FB_NAME_SHARE = Common.TEXT_SHARE;

				shareSocial.ShareFace (
					Common.LINK_FB_PICTURE_SHARE, Common.LINK_FB_SHARE, 
					Common.LINK_FB_NAME_SHARE, Common.LINK_FB_DESCRIPTION_SHARE);
			} else {
				IsShowDialog (true);	

				dialogNotConnectInternet.SetActive (true);
			}
		} else if (idButton == 7) {

			if (shareSocial.CheckLineInstalled ()) {
				if (shareSocial.CheckConnectInternet ()) {
					shareSocial.ShareLine (Common.TEXT_SHARE);
				} else {
					IsShowDialog (true);

					dialogNotConnectInternet.SetActive (true);
				}
			} else {
				IsShowDialog (true);

				textAppNotInstalled.text = Common.TEXT_LINE_NOT_INSTALLED;
				
				dialogAppNotInstalled.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Passing true hides both ad views and disables the seven main button colliders; passing false
	/// reverses both. The debug buttons are left untouched.
	/// </summary>
	void IsShowDialog(bool isShow) {
		if (isShow) {
			nendAdBanner.Hide ();
			imobileAdNative.Hide();

		} else {
			nendAdBanner.Show ();	
			imobileAdNative.Show();
		}

		boxBtnPlay.enabled = !isShow;
		boxBtnHelp.enabled = !isShow;
		boxBtnSound.enabled = !isShow;

		boxBtnTwitter.enabled = !isShow;
		boxBtnFace.enabled = !isShow;
		boxBtnLine.enabled = !isShow;

		boxBtnMoreGame.enabled = !isShow;
	}
}
