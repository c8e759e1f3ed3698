/*
 * Runs a scripted tutorial one tap at a time. Boolean step flags decide which object the next
 * touch must hit, and On_TouchStart calls the matching Step_ method. Each Step_ method clears the
 * current flag, sets the next one and rearranges the dialog text, pointer objects, panels, camera
 * and DOTween animations. Awake caches the transforms and renderers that the steps use, and Start
 * launches the opening tween whose completion arms the first flag. The last steps write one fixed
 * MushRoom result into Common and load the "Loading" scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ControlScenario : MonoBehaviour {

	public GameObject profileArasa;
	public GameObject objGioiThieuArasa;
	public GameObject objKhungHoiThoai;
	public GameObject objContenHoiThoai;
	public GameObject objMuiten;
	private Transform transfromMuiten;
	private Transform transformProfileHoiThoai;
	private TextMesh txtHoiThoai;
	private Renderer renderHoiThoai;
	//--Step 1
	private bool step_one;
	//--Step 2
	private bool step_two;
	public GameObject objStepTwo;
	//--step 3
	private bool step_three;
	//--Step 4
	public GameObject mainCamera;
	public GameObject objNenden;
	private Transform transformCamera;
	private Transform transformKhungHoiThoai;
	private Transform transformNenDen;
	private bool step_four;
	public GameObject objStepThree;
	public GameObject objBantay;
	private ControlTutorialHandler controlHandler;
	private Transform transformBantay;
	public GameObject objGiuong;
	private Renderer renderGiuong;
	//Step 5
	public GameObject objStepFour;
	public GameObject objNameRoom;
	public GameObject objButtonOk;
	private Renderer renderNameRoom;
	private bool step_five;
	//Step 6
	public GameObject objThongTin;
	private Transform transformThongTin;
	public GameObject nameRoom;
	private Transform transfromGiuong;
	private bool step_five_bonus;
	//Step 6
	private bool step_six;
	public GameObject objStepFive;
	public GameObject objKhungSize;
	private Renderer renderKhungSize;
	//Step 7
	private bool step_seven;
	//Step 8:
	public GameObject[] listFace;
	/// <summary>
	/// Filled in Awake from listFace. It is allocated with room for exactly three renderers, so
	/// listFace must hold no more than three objects.
	/// </summary>
	private Renderer[] renderFace;
	private bool step_eight;
	//Step 9:
	public GameObject[] listComponentItem;
	/// <summary>
	/// Filled in Awake from listComponentItem, with a fixed length of six. Step_Nine and Step_Ten
	/// move these renderers between sorting layers.
	/// </summary>
	private Renderer[] renderComponentItem;
	private bool step_nine;
	//Step 10:
	public GameObject objItem;
	private bool step_ten;
	//Step 11;
	public GameObject objStepSix;
	public GameObject btnUseItem;
	private bool step_eleven;
	//Step 12:
	public GameObject objStepSeven;
	private bool step_twelve;
	//Step 13;
	public GameObject btnFinish;
	private bool step_thirteen;
	//Step 14:
	public GameObject objStepEight;
	public GameObject textSize;
	private TextMesh txtSize;
	private bool step_fourteen;
	//Step 15:
	private bool step_fifteen;
	//Step 16:
	public GameObject btnUserItemSp;
	private bool step_sixteen;
	//Step 17;
	private bool step_seventeen;
	public GameObject scrollMenu;
	private Transform transfromMenu;
	public GameObject menuItem;
	public GameObject[] objMenu;
	/// <summary>
	/// Filled in Awake from objMenu, with a fixed length of six. Index 0 is always sorted one order
	/// below the other entries in Step_Seventeen and Step_Eighteen.
	/// </summary>
	private Renderer[] listRenderMenu;
	//Step 18
	private bool step_eighteen;
	public GameObject objStepNine;
	//Step 19
	private bool step_nineteen;
	//Step 20
	private bool step_twenty;
	//Step 21
	private bool step_twentyOne;
	public GameObject btnItemSp;
	//Step 22
	private bool step_twentyTwo;
	public GameObject objStepTen;
	public GameObject itemSp;
	//Step 23
	private bool step_twentyThree;
	//bonus step 23
	private bool step_twentyThree_bonus;
	//Step 24
	private bool step_twentyFour;
	//Step 25
	public GameObject objStepEleven;
	private bool step_twentyFive;
	public GameObject objTextNameItem;
	//Step26
	private bool step_twentySix;
	public GameObject objStepTwelve;
	public GameObject btnSudungItemSp;
	//Step 27
	private bool step_twentySeven;
	public GameObject objStepThirdteen;
	public GameObject objEffectItem;
	//box collider
	private BoxCollider2D box;
	//Click vao giuong
	public GameObject objGiuongEffect;
	private Renderer renderGiuongThirdteen;
	//Step 28
	private bool step_twentyEight;
	//Step 29
	private bool step_twentyNine;
	//Step 30
	private bool step_thirdty;
	public GameObject effect;
	//bonus step 30
	private bool step_thirdty_bonus;
	//Step 31
	private bool step_thirdtyOne;
	//Step 32
	public GameObject objStepFourteen;
	public GameObject btnThuHoach;
	public GameObject effectThuHoach;
	/// <summary>
	/// Set to true only at the end of Step_ThirdTyTwo. While it is true, any touch other than the
	/// btnThuHoach match loads the next scene at once, without waiting for Result.
	/// </summary>
	private bool canThuHoach;

	/// <summary>
	/// Awake runs before Start, so every cached Transform, TextMesh and Renderer exists before the
	/// opening tween can finish and the steps begin. Each public GameObject read here must be
	/// assigned in the Inspector, because .transform and GetComponent are called on it directly.
	/// </summary>
	void Awake(){
		ControlSound.instance.PlaySoundBGPlay();
		//---------Step 1---------
		transfromMuiten = objMuiten.transform;
		transformProfileHoiThoai = objGioiThieuArasa.transform;
		//---------Step 4---------
		transformKhungHoiThoai = objKhungHoiThoai.transform;
		transformBantay = objBantay.transform;
		transformCamera = mainCamera.transform;
		transformNenDen = objNenden.transform;
		//---------Step 5-------
		transformThongTin = objThongTin.transform;
		//----Step 6--------------
		transfromMenu = scrollMenu.transform;
		transfromGiuong = objGiuong.transform;
		//----Step 27-------
		box = objGiuongEffect.GetComponent<BoxCollider2D> ();
		//---------------
		txtHoiThoai = objContenHoiThoai.GetComponent<TextMesh> ();
		txtSize = textSize.GetComponent<TextMesh> ();
		renderHoiThoai = objContenHoiThoai.GetComponent<Renderer> ();
		renderNameRoom = objNameRoom.GetComponent<Renderer> ();
		// The dialog text sits on the "Component" layer at order 5 and the room name on the
		// "Dialog" layer at order 1. These values are set only here; later steps change other
		// renderers' sorting and never these two.
		renderHoiThoai.sortingLayerName = "Component";
		renderHoiThoai.sortingOrder = 5;
		renderNameRoom.sortingLayerName = "Dialog";
		renderNameRoom.sortingOrder = 1;
		//-----Step 8----------------
		renderFace = new Renderer[3];
		//--------Setp 16------------
		renderComponentItem = new Renderer[6];
		renderKhungSize = objKhungSize.GetComponent<Renderer> ();
		//----Step 6-------------
		listRenderMenu = new Renderer[6];
		//----Get list component Item---------------
		for (int i = 0; i < listFace.Length; i++) {
			renderFace[i] = listFace[i].GetComponent<Renderer>();
		}
		//----Get list component Item for menu---------------
		for (int i = 0; i < listComponentItem.Length; i++) {
			renderComponentItem[i] = listComponentItem[i].GetComponent<Renderer>();
		}
		//---List Component for menu-------        
		for (int i = 0; i < objMenu.Length; i++) {
			listRenderMenu [i] = objMenu [i].GetComponent<Renderer> ();
		}
		//-----Get  object custom hand------
		controlHandler = objBantay.GetComponent<ControlTutorialHandler>();
		//---------------
		canThuHoach = false;
		//-------thuhoach
		renderGiuongThirdteen = objGiuongEffect.GetComponent<Renderer>();
	}
	/// <summary>
	/// Moves the intro profile to local y 2.30 over 10 seconds at a constant speed. FinishStepOne
	/// runs when that tween completes and is the only place step_one becomes true, so earlier taps
	/// match no flag and are ignored.
	/// </summary>
	void Start(){
		//-----Step One--------
		transformProfileHoiThoai.DOLocalMoveY(2.30f, 10.0f).SetEase(Ease.Linear).OnComplete (FinishStepOne);
		// Runs right after the tween starts, long before it can complete, so this reset never
		// clears the step_one set by FinishStepOne.
		SetStep ();
	}
	/// <summary>
	/// Returns all step flags to false. Because bool fields already default to false, calling it
	/// from Start leaves the tutorial waiting for FinishStepOne.
	/// </summary>
	void SetStep(){
		step_one = false;
		step_two = false;
		step_three = false;
		step_four = false;
		step_five = false;
		step_six = false;
		step_seven = false;
		step_eight = false;
		step_nine = false;
		step_ten = false;
		step_eleven = false;
		step_twelve = false;
		step_thirteen = false;
		step_fourteen = false;
		step_fifteen = false;
		step_sixteen = false;
		step_seventeen = false;
		step_eighteen = false;
		step_nineteen = false;
		step_twenty = false;
		step_twentyOne = false;
		step_twentyTwo = false;
		step_twentyThree = false;
		step_twentyFour = false;
		step_twentyFive = false;
		step_twentySix = false;
		step_twentySeven = false;
		step_twentyEight = false;
		step_twentyNine = false;
		step_thirdty = false;
		step_thirdty_bonus = false;
		step_thirdtyOne = false;
		step_five_bonus = false;
		step_twentyThree_bonus = false;
	}

	/// <summary>
	/// Completion callback of the intro tween. It shows objMuiten beside the first dialog line and
	/// arms step one, so the next tap on the dialog text advances to Step_Two.
	/// </summary>
	void FinishStepOne(){
		objMuiten.SetActive(true);
		txtHoiThoai.text = "こんにちは、汚部屋女子だお。\nよろしくね";
		transfromMuiten.localPosition = new Vector3(-1.40f,-0.05f,0.0f);
		step_one = true;
	}

	/// <summary>
	/// Runs as the OnComplete of the menu slide in Step_Seventeen, so the hand appears and starts
	/// its scroll motion only after the menu has bounced into place.
	/// </summary>
	void ShowHandMenu(){
		transformBantay.localPosition = new Vector3 (0.57f, 1.68f, 0.0f);
		controlHandler.ScrollMove ();
		objBantay.SetActive (true);
	}

	/// <summary>
	/// Subscribes while the component is enabled. OnDisable and OnDestroy both unsubscribe through
	/// UnsubscribeEvent, so a disabled or destroyed tutorial stops reacting to touches.
	/// </summary>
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

	/// <summary>
	/// Tests the step flags in tutorial order, and each match returns at once. This matters because
	/// one handler sets the next flag, and many steps share the same target. For example, with
	/// step_one true, a tap on objContenHoiThoai runs Step_Two, which sets step_two. Without the
	/// return, the step_two test would match the same tap and jump straight to Step_Three.
	/// </summary>
	private void On_TouchStart(Gesture gesture){
		//Step_One
			if (step_one && gesture.pickedObject == objContenHoiThoai) {
				Step_Two ();
				ControlSound.instance.PlaySoundButtonClickOK();
				return;
			}
		//Step_Two
			if (step_two && gesture.pickedObject == objContenHoiThoai) {
				Step_Three ();
				ControlSound.instance.PlaySoundButtonClickOK();
				return;
			}
		//Step_Three
		if (step_three && gesture.pickedObject == objContenHoiThoai) {
			Step_Four ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Four
		if (step_four &&  gesture.pickedObject == objContenHoiThoai) {
			Step_Five ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Five
		if (step_five && gesture.pickedObject == objGiuong) {
			Step_Five_Bonus ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Five_Bonus
		if (step_five_bonus && gesture.pickedObject == objGiuong) {
			Step_Six ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Six
		if (step_six && gesture.pickedObject == objButtonOk) {
			Step_Seven ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Seven
		if (step_seven && gesture.pickedObject == objContenHoiThoai) {
			Step_Eight ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Eight
		if (step_eight && gesture.pickedObject == objContenHoiThoai) {
			Step_Nine ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Nine
		if (step_nine && gesture.pickedObject == objContenHoiThoai) {
			Step_Ten ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Ten
		if (step_ten && gesture.pickedObject == objItem) {
			Step_Eleven ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Eleven
		if (step_eleven && gesture.pickedObject == btnUseItem) {
			Step_Twelve ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twelve
		if (step_twelve && gesture.pickedObject == objContenHoiThoai) {
			Step_Thirteen ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Thirdteen
		if (step_thirteen && gesture.pickedObject == btnFinish) {
			Step_Fourteen ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Fourteen
		if (step_fourteen && gesture.pickedObject == objContenHoiThoai) {
			Step_Fifteen();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Fifteen
		if (step_fifteen && gesture.pickedObject == objContenHoiThoai) {
			Step_Sixteen();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Sixteen
		if (step_sixteen && gesture.pickedObject == btnUserItemSp) {
			Step_Seventeen();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_Seventeen
		if (step_seventeen && gesture.pickedObject == menuItem) {
			Step_Eighteen();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Eighteen
		if (step_eighteen && gesture.pickedObject == objContenHoiThoai) {
			Step_Nineteen();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Nineteen
		if (step_nineteen && gesture.pickedObject == objContenHoiThoai) {
			Step_Twenty();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twenty
		if (step_twenty && gesture.pickedObject == objContenHoiThoai) {
			Step_TwentyOne();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twenty One
		if (step_twentyOne && gesture.pickedObject == btnItemSp) {
			Step_TwentyTwo();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twenty Two
		if (step_twentyTwo && gesture.pickedObject == itemSp) {
			Step_TwentyThree();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twenty Three
		if (step_twentyThree &&  gesture.pickedObject == objGiuong) {
			Step_TwentyThree_Bonus();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//step_TwentyThree_Bonus
		if (step_twentyThree_bonus && gesture.pickedObject == objGiuong) {
			Step_TwentyFour ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_TwemtyFour
		if (step_twentyFour && gesture.pickedObject == objContenHoiThoai) {
			Step_TwentyFive ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twenty Five
		if (step_twentyFive && gesture.pickedObject == objTextNameItem) {
			Step_TwentySix ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twenty Six
		if (step_twentySix && gesture.pickedObject == btnSudungItemSp) {
			Step_TwentySeven ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step twenty Seven
		if (step_twentySeven && gesture.pickedObject == objContenHoiThoai) {
			Step_TwentyEight ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Twenty Eight
		if (step_twentyEight && gesture.pickedObject == objContenHoiThoai) {
			Step_TwentyNine ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step twenty Nigne
		if (step_twentyNine && gesture.pickedObject == objContenHoiThoai) {
			Step_ThirdTy ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step Thirdty
		if (step_thirdty && (gesture.pickedObject == objGiuongEffect || gesture.pickedObject == effect)) {
			Step_ThirdTyBonus ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step_ThirdtyBonus
		if (step_thirdty_bonus && (gesture.pickedObject == objGiuongEffect || gesture.pickedObject == effect)) {
			Step_ThirdTyOne ();
			ControlSound.instance.PlaySoundButtonClickOK();
			return;
		}
		//Step thirdty one
		if (step_thirdtyOne && gesture.pickedObject == btnThuHoach) {
			Step_ThirdTyTwo ();
		}
		else if(canThuHoach){
			StopAllCoroutines();
			Common.nameScene = "ResultScene";
			Application.LoadLevel("Loading");
			canThuHoach = false;
		}
	}

	// Tutorial
	void Step_Two(){
		step_one = false;
		profileArasa.SetActive (false);
		txtHoiThoai.text = "さぁ、カビを採取するために\nまずはアイテムを放置するお。";
		transfromMuiten.localPosition = new Vector3 (1.49f, -0.05f, 0.0f);
		step_two = true;
	}

	void Step_Three(){
		step_two = false;
		objStepTwo.SetActive (true);
		txtHoiThoai.text = "初回ログインボーナスとして\n【枝豆の皮】をプレゼント";
		transfromMuiten.localPosition = new Vector3 (1.0f, -0.05f, 0.0f);
		step_three = true;
	}

	/// <summary>
	/// Switches to the left-hand view: the camera moves to x -3.75, and the dialog frame, dark
	/// backdrop and info panel shift with it. Step_TwentyThree and Step_TwentySeven repeat this
	/// layout, while Step_Six, Step_TwentyFour and Step_ThirdTyOne restore the centred one.
	/// </summary>
	void Step_Four(){
		step_three = false;
		step_four = true;
		textSize.SetActive (true);
		txtSize.text = "エリアを選択して下さい";
		objStepThree.SetActive (true);
		objThongTin.SetActive (true);
		objStepTwo.SetActive (false);
		txtHoiThoai.text = "早速ベッドに放置してみるお。\n放置したいエリアを２回タップしてね";
		transformCamera.localPosition = new Vector3 (-3.750f, 0.0f, -10.0f);
		transformKhungHoiThoai.localPosition = new Vector3 (-3.750f, -5.96f, 0.0f);
		transfromMuiten.localPosition = new Vector3 (2.8f, 0.0f, 0.0f);
		transformNenDen.localPosition = new Vector3 (-2.87f, 0.0f, 0.0f);
		objNenden.SetActive (true);
		transformThongTin.localPosition = new Vector3 (-5.32f, 5.63f, 0.0f);
	}

	/// <summary>
	/// ZoomInButton and ZoomOutButton(true) call each other from OnComplete, so the bed grows to
	/// 1.03 and shrinks to 1.0 every 0.6 seconds. The loop continues until its tweens are cleared
	/// or paused. Passing false ends after a single shrink.
	/// </summary>
	void ZoomOutButton(bool _loop){
		if(_loop){
			transfromGiuong.DOScale (1.0f, 0.3f).OnComplete (ZoomInButton);
		}else{
			transfromGiuong.DOScale (1.0f, 0.3f);
		}
	}
	
	void ZoomInButton(){
		transfromGiuong.DOScale (1.03f, 0.3f).OnComplete (()=>{
			ZoomOutButton(true);
		});
	}
	
	/// <summary>
	/// Same ping-pong pulse as ZoomOutButton, applied to objGiuongEffect instead of objGiuong.
	/// </summary>
	void ZoomOutButtonEffectGiuong(bool _loop){
		if(_loop){
			objGiuongEffect.transform.DOScale (1.0f, 0.3f).OnComplete (ZoomInButtonEffectGiuong);
		}else{
			objGiuongEffect.transform.DOScale (1.0f, 0.3f);
		}
	}
	
	void ZoomInButtonEffectGiuong(){
		objGiuongEffect.transform.DOScale (1.03f, 0.3f).OnComplete (()=>{
			ZoomOutButtonEffectGiuong(true);
		});
	}

	void Step_Five(){
		// Kills every running tween before the bed double-tap step, so no leftover animation
		// competes with the hand motion started below.
		DOTween.Clear (false);
		step_four = false;
		objMuiten.SetActive (false);
		txtHoiThoai.text = string.Empty;
		objBantay.SetActive (true);
		transformBantay.localPosition = new Vector3 (-5.64f, -0.84f, 0.0f);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 180.0f);
		controlHandler.FirstTwo ();
		step_five = true;
	}

	/// <summary>
	/// Starts the endless bed pulse that signals the first tap was received. Step_Six stops it on
	/// the second tap.
	/// </summary>
	void Step_Five_Bonus(){
		step_five = false;
		step_five_bonus = true;
		transfromGiuong.DOScale (1.03f, 0.3f).OnComplete (()=>{
			ZoomOutButton(true);
		});
	}

	void Step_Six(){
		// Clearing stops the pulse wherever it happens to be, anywhere between scale 1.0 and 1.03.
		// The DOScale below then eases the bed back to exactly 1.0 over 0.3 seconds.
		DOTween.Clear (true);
		transfromGiuong.DOPause ();
		transfromGiuong.DOScale (1.0f, 0.3f);
		step_five_bonus = false;
		step_six = true;
		objStepThree.SetActive (false);
		objStepFour.SetActive (true);
		renderKhungSize.sortingOrder = 5;
		transformCamera.localPosition = new Vector3 (0.0f, 0.0f, -10.0f);
		transformKhungHoiThoai.localPosition = new Vector3 (0.010f, -5.96f, 0.0f);
		transformNenDen.localPosition = new Vector3 (0.05f, 0.0f, 0.0f);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 270.0f);
		transformBantay.localPosition = new Vector3 (-2.45f, -3.30f, 0.0f);
		transformThongTin.localPosition = new Vector3 (-1.56f, 5.63f, 0.0f);
		controlHandler.FirstMove ();
		// The bed counter starts here at 0/20; Step_Twelve and Step_TwentyFour later show 2/20.
		txtSize.text = "ベッド : 0/20";
		nameRoom.SetActive (true);
	}
	
	/// <summary>
	/// Moves on from the size panel (objStepFour) to the item panel (objStepFive) and hides the
	/// hand while dialog lines are shown.
	/// </summary>
	void Step_Seven(){
		objStepFour.SetActive (false);
		objStepFive.SetActive (true);
		step_six = false;
		step_seven = true;
		transformBantay.localPosition = new Vector3 (-3.28f, 0.85f, 0.0f);
		transfromMuiten.localPosition = new Vector3 (0.44f, -0.07f, 0.0f);
		objBantay.SetActive (false);
		txtHoiThoai.text = "放置アイテムと放置可能エリアには\n相性があるから要注意";
		objMuiten.SetActive (true);
	}

	/// <summary>
	/// Raises the face renderers to order 2 so they show while this line of dialog is displayed.
	/// </summary>
	void Step_Eight(){
		step_seven = false;
		step_eight = true;
		txtHoiThoai.text = "【枝豆の皮】と【ベッド】の相性は\n良いみたいだお!";
		transfromMuiten.localPosition = new Vector3 (-0.66f, -0.07f, 0.0F);
		for (int i = 0; i < renderFace.Length; i++) {
			renderFace[i].sortingOrder = 2;
		}
	}
	
	/// <summary>
	/// Moves the item renderers to the "Default" layer at order 2. Step_Ten puts them back on
	/// "Component" at order 4 when the hand points at objItem.
	/// </summary>
	void Step_Nine(){
		step_eight = false;
		step_nine = true;
		objBantay.SetActive (false);
		for (int i = 0; i < renderComponentItem.Length; i++) {
			renderComponentItem[i].sortingLayerName = "Default";
			renderComponentItem[i].sortingOrder = 2;
		}
		txtHoiThoai.text = "各エリア事にアイテムを放置\nできるサイズが決まっているお";
		transformBantay.localPosition = new Vector3 (-3.7f, 0.85f, 0.0f);
		transfromMuiten.localPosition = new Vector3 (1.77f, -0.06f, 0.0f);
	}

	void Step_Ten(){
		DOTween.Clear (true);
		step_nine = false;
		step_ten = true;
		txtHoiThoai.text = string.Empty;
		objMuiten.SetActive (false);
		objBantay.SetActive (true);
		for (int i = 0; i < renderComponentItem.Length; i++) {
			renderComponentItem[i].sortingLayerName = "Component";
			renderComponentItem[i].sortingOrder = 4;
		}
		transformBantay.localPosition = new Vector3 (-3.7f, 0.85f, 0.0f);
		controlHandler.ChooseItem();
	}

	/// <summary>
	/// Confirms the item through the hand animator and swaps objStepFive for objStepSix, which
	/// holds btnUseItem, the target of the next tap.
	/// </summary>
	void Step_Eleven(){
		DOTween.Clear (true);
		step_ten = false;
		step_eleven = true;
		txtHoiThoai.text = "いざ放置！";
		controlHandler.XacNhanItem ();
		objStepFive.SetActive (false);
		objStepSix.SetActive (true);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 270.0f);
		transformBantay.localPosition = new Vector3 (-2.50f, -3.33f, 0.0f);
	}

	/// <summary>
	/// The counter reads 2/20 here, so the placed item is shown as taking two units of the bed's
	/// capacity.
	/// </summary>
	void Step_Twelve(){
		step_eleven = false;
		step_twelve = true;
		objStepSix.SetActive (false);
		objStepSeven.SetActive (true);
		txtSize.text = "ベッド : 2/20";
		txtHoiThoai.text = "アイテムにはそれぞれ決められた\n放置時間があるお";
		objMuiten.SetActive (true);
		transfromMuiten.localPosition = new Vector3 (-0.35f, -0.06f, 0.0f);
		objBantay.SetActive (false);
	}
	
	/// <summary>
	/// Activates btnFinish, which is the only object step thirteen accepts, and points the hand at
	/// it with the hand rotation reset to zero.
	/// </summary>
	void Step_Thirteen(){
		DOTween.Clear (true);
		step_twelve = false;
		step_thirteen = true;
		btnFinish.SetActive (true);
		txtHoiThoai.text = string.Empty;
		objMuiten.SetActive (false);
		objBantay.SetActive (true);
		transformBantay.localPosition = new Vector3 (-0.05f, -3.29f, 0.0f);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
		controlHandler.FirstFour ();
	}

	/// <summary>
	/// Restores the area prompt on textSize and shows objStepEight for the dialog that follows.
	/// </summary>
	void Step_Fourteen(){
		step_thirteen = false;
		step_fourteen = true;
		objStepSeven.SetActive (false);
		txtSize.text = "エリアを選択して下さい";
		objStepEight.SetActive (true);
		txtHoiThoai.text = "今回は特別にカビの成長促進アイテム\n【成長促進剤】をプレゼント";
		objBantay.SetActive (false);
		objMuiten.SetActive (true);
		transfromMuiten.localPosition = new Vector3 (1.29f, -0.02f, 0.0f);
	}

	/// <summary>
	/// A dialog-only step: it changes the text and the arrow position, and the next tap on
	/// objContenHoiThoai moves on.
	/// </summary>
	void Step_Fifteen(){
		step_fourteen = false;
		step_fifteen = true;
		txtHoiThoai.text = "早速使ってみるお";
		transfromMuiten.localPosition = new Vector3 (-0.26f, 0.47f, 0.0f);
	}

	/// <summary>
	/// Activates btnUserItemSp, the next required target, and reuses the same 270-degree hand pose
	/// and FirstMove motion as Step_Six.
	/// </summary>
	void Step_Sixteen(){
		DOTween.Clear (true);
		step_fifteen = false;
		step_sixteen = true;
		txtHoiThoai.text = string.Empty;
		objBantay.SetActive (true);
		btnUserItemSp.SetActive (true);
		objMuiten.SetActive (false);
		transformBantay.localPosition = new Vector3 (-2.70f, -3.47f, 0.0f);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 270.0f);
		controlHandler.FirstMove ();
	}

	/// <summary>
	/// Slides scrollMenu down to local y 2.29 over one second with a bounce. The backdrop is turned
	/// on, and menu entry 0 gets order 4 while entries 1 to 5 get order 5, so the first entry draws
	/// beneath the others.
	/// </summary>
	void Step_Seventeen(){
		DOTween.Clear (true);
		step_sixteen = false;
		step_seventeen = true;
		objBantay.SetActive (false);
		objStepEight.SetActive (false);
		transfromMenu.DOLocalMoveY (2.29f, 1.0f).SetEase (Ease.OutBounce).OnComplete (ShowHandMenu);
		objNenden.SetActive (true);
		for (int i = 0; i < listRenderMenu.Length; i++) {
			if(i == 0){
				listRenderMenu[i].sortingOrder = 4;
			}else{
				listRenderMenu[i].sortingOrder = 5;
			}
		}
	}

	/// <summary>
	/// Slides the menu away to y 9.8 in 0.25 seconds. Menu orders drop to 1 and 2, which keeps
	/// entry 0 one order below the rest.
	/// </summary>
	void Step_Eighteen(){
		step_seventeen = false;
		step_eighteen = true;
		objBantay.SetActive (false);
		transfromMenu.DOLocalMoveY (9.8f, 0.25f).SetEase (Ease.Linear);
		objStepNine.SetActive (true);
		txtHoiThoai.text = "アイテムにはカビの発生源となる\n放置アイテムと";
		objMuiten.SetActive (true);
		transfromMuiten.localPosition = new Vector3 (-0.70f, -0.03f, 0.0f);
		for (int i = 0; i < listRenderMenu.Length; i++) {
			if(i == 0){
				listRenderMenu[i].sortingOrder = 1;
			}else{
				listRenderMenu[i].sortingOrder = 2;
			}
		}
	}

	void Step_Nineteen(){
		step_eighteen = false;
		step_nineteen = true;
		txtHoiThoai.text = "カビの成長を助ける\n成長促進アイテムがあるお。";
		transfromMuiten.localPosition = new Vector3 (1.17f, -0.03f, 0.0f);
	}

	void Step_Twenty(){
		step_nineteen = false;
		step_twenty = true;
		// The smaller font size fits the longer line below. Nothing later resets it, so every
		// remaining dialog line also uses size 34.
		txtHoiThoai.fontSize = 34;
		txtHoiThoai.text = "さっきプレゼントした成長促進剤は\n成長促進アイテムの方に保存されているお";
		transfromMuiten.localPosition = new Vector3 (3.30f, -0.03f, 0.0f);
	}

	/// <summary>
	/// Clears the dialog and points the inverted hand at btnItemSp, the only object step twenty-one
	/// accepts.
	/// </summary>
	void Step_TwentyOne(){
		DOTween.Clear (true);
		step_twenty = false;
		step_twentyOne = true;
		txtHoiThoai.text = string.Empty;
		objMuiten.SetActive (false);
		objBantay.SetActive (true);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 180.0f);
		transformBantay.localPosition = new Vector3 (1.6f, 5.0f, 0.0f);
		controlHandler.TwentyOneMove ();
	}

	/// <summary>
	/// Swaps objStepNine for objStepTen and points the hand at itemSp for the next tap.
	/// </summary>
	void Step_TwentyTwo(){
		DOTween.Clear (true);
		step_twentyOne = false;
		step_twentyTwo = true;
		objStepTen.SetActive (true);
		objStepNine.SetActive (false);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 270.0f);
		transformBantay.localPosition = new Vector3(-3.00f,-1.77f,0.0f);
		controlHandler.ChooseItemSp ();
	}
	
	/// <summary>
	/// Repeats the left-hand view and the bed double-tap of steps four and five, this time for the
	/// special item.
	/// </summary>
	void Step_TwentyThree(){
		DOTween.Clear (true);
		step_twentyTwo = false;
		step_twentyThree = true;
		objStepTen.SetActive (false);
		objStepThree.SetActive (true);
		transformCamera.localPosition = new Vector3 (-3.750f, 0.0f, -10.0f);
		transformKhungHoiThoai.localPosition = new Vector3 (-3.750f, -5.96f, 0.0f);
		transformNenDen.localPosition = new Vector3 (-2.87f, 0.0f, 0.0f);
		transformThongTin.localPosition = new Vector3 (-5.32f, 5.63f, 0.0f);
		transformBantay.localPosition = new Vector3 (-5.72f, -1.50f, 0.0f);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 180.0f);
		controlHandler.FirstSix ();
	}

	void Step_TwentyThree_Bonus(){
		step_twentyThree = false;
		step_twentyThree_bonus = true;
		transfromGiuong.DOScale (1.03f, 0.3f).OnComplete (()=>{
			ZoomOutButton(true);
		});
	}

	/// <summary>
	/// Pausing the bed's tweens stops the pulse chain, because a paused tween does not reach its
	/// OnComplete. The new DOScale then eases the bed back to 1.0.
	/// </summary>
	void Step_TwentyFour(){
		transfromGiuong.DOPause ();
		transfromGiuong.DOScale (1.0f, 0.3f);
		step_twentyThree_bonus = false;
		step_twentyFour = true;
		objStepThree.SetActive (false);
		objStepEleven.SetActive (true);
		objBantay.SetActive (false);
		txtSize.text = "ベッド : 2/20";
		transformCamera.localPosition = new Vector3 (0.0f, 0.0f, -10.0f);
		transformKhungHoiThoai.localPosition = new Vector3 (0.010f, -5.96f, 0.0f);
		transformNenDen.localPosition = new Vector3 (0.05f, 0.0f, 0.0f);
		transformThongTin.localPosition = new Vector3 (-1.56f, 5.63f, 0.0f);
		txtHoiThoai.text = "成長を促進させたいアイテムを選択してね";
		objMuiten.SetActive (true);
		transfromMuiten.localPosition = new Vector3 (3.28f, 0.43f, 0.0f);
	}

	/// <summary>
	/// Points the hand at the item name; only a tap on objTextNameItem advances from here.
	/// </summary>
	void Step_TwentyFive(){
		DOTween.Clear (true);
		step_twentyFour = false;
		step_twentyFive = true;
		txtHoiThoai.text = string.Empty;
		objBantay.SetActive (true);
		transformBantay.localPosition = new Vector3 (-0.19f, -0.19f, 0.0f);
		transformBantay.localEulerAngles = Vector3.zero;
		controlHandler.TwentyFiveMove ();
		objMuiten.SetActive (false);
	}
	
	/// <summary>
	/// Swaps objStepEleven for objStepTwelve, which holds btnSudungItemSp, the next required
	/// target.
	/// </summary>
	void Step_TwentySix(){
		DOTween.Clear (true);
		step_twentyFive = false;
		step_twentySix = true;
		objStepEleven.SetActive (false);
		objStepTwelve.SetActive (true);
		controlHandler.TwentySixMove ();
		transformBantay.localPosition = new Vector3 (-1.68f, -4.06f, 0.0f);
	}

	/// <summary>
	/// Moves to the left-hand view, shows objEffectItem and raises the bed effect's renderer to
	/// order 4. The coroutine is started by name, and StopAllCoroutines in the touch handler can
	/// still stop it.
	/// </summary>
	void Step_TwentySeven(){
		renderGiuongThirdteen.sortingOrder = 4;
		step_twentySix = false;
		objBantay.SetActive (false);
		step_twentySeven = true;
		objStepTwelve.SetActive (false);
		objStepThirdteen.SetActive (true);
		objEffectItem.SetActive (true);
		transformCamera.localPosition = new Vector3 (-3.750f, 0.0f, -10.0f);
		transformKhungHoiThoai.localPosition = new Vector3 (-3.750f, -5.96f, 0.0f);
		transformNenDen.localPosition = new Vector3 (-2.87f, 0.0f, 0.0f);
		transformThongTin.localPosition = new Vector3 (-5.32f, 5.63f, 0.0f);
		txtHoiThoai.text = "これは…!\n美しいカビエフェクトだお!";
		objMuiten.SetActive (true);
		transfromMuiten.localPosition = new Vector3 (1.05f, -0.03f, 0.0f);
		StartCoroutine ("ShowEffectThuThap");
		box.enabled = false;
	}

	/// <summary>
	/// After one second, replaces the short item effect with the persistent effect that steps
	/// thirty and thirty-bonus accept as a tap target.
	/// </summary>
	IEnumerator ShowEffectThuThap(){
		yield return new WaitForSeconds(1.0f);
		effect.SetActive (true);
		objEffectItem.SetActive (false);
	}

	/// <summary>
	/// No touch can arrive between these two assignments, so setting the new flag before clearing
	/// the old one changes nothing.
	/// </summary>
	void Step_TwentyEight(){
		txtHoiThoai.text = "カビが採取できるようになった合図だお";
		step_twentyEight = true;
		step_twentySeven = false;
		transfromMuiten.localPosition = new Vector3 (3.0f, 0.44f, 0.0f);
	}

	void Step_TwentyNine(){
		txtHoiThoai.text = "採取エフェクトが出ているエリアを\nタップしてカビを採取するお";
		step_twentyEight = false;
		step_twentyNine = true;
		transfromMuiten.localPosition = new Vector3 (1.11f, -0.03f, 0.0f);
		box.enabled = false;
	}

	/// <summary>
	/// Enables the collider again and points the hand at the bed effect, so steps thirty and
	/// thirty-bonus can be completed by tapping it.
	/// </summary>
	void Step_ThirdTy(){
		DOTween.Clear (true);
		step_twentyNine = false;
		step_thirdty = true;
		txtHoiThoai.text = string.Empty;
		objBantay.SetActive (true);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 180.0f);
		transformBantay.localPosition = new Vector3 (-5.78f, -1.34f, 0.0f);
		controlHandler.FirstTwo ();
		objMuiten.SetActive (false);
		box.enabled = true;
	}

	/// <summary>
	/// The first tap on the bed effect only starts its pulse; a second tap reaches Step_ThirdTyOne.
	/// </summary>
	void Step_ThirdTyBonus(){
		DOTween.Clear (true);
		objBantay.SetActive (false);
		objGiuongEffect.transform.DOScale (1.03f, 0.3f).OnComplete (()=>{
			ZoomOutButtonEffectGiuong(true);
		});
		step_thirdty = false;
		step_thirdty_bonus = true;
	}

	/// <summary>
	/// Returns to the centred view and shows objStepFourteen with the hand on it. Only a tap on
	/// btnThuHoach then triggers the harvest in Step_ThirdTyTwo.
	/// </summary>
	void Step_ThirdTyOne(){
		DOTween.Clear (true);
		step_thirdty_bonus = false;
		step_thirdtyOne = true;
		txtHoiThoai.text = "さぁ、準備は良い？\nいざ採取!!";
		objStepThirdteen.SetActive (false);
		objStepFourteen.SetActive (true);
		transformCamera.localPosition = new Vector3 (0.0f, 0.0f, -10.0f);
		transformKhungHoiThoai.localPosition = new Vector3 (0.010f, -5.96f, 0.0f);
		transformNenDen.localPosition = new Vector3 (0.05f, 0.0f, 0.0f);
		transformThongTin.localPosition = new Vector3 (-1.56f, 5.63f, 0.0f);
		transformBantay.localEulerAngles = new Vector3 (0.0f, 0.0f, 270.0f);
		transformBantay.localPosition = new Vector3 (-2.39f, -4.50f, 0.0f);
		transfromMuiten.localPosition = new Vector3 (-1.62f, -0.03f, 0.0f);
		objBantay.SetActive (true);
		controlHandler.FirstFive ();
	}

	/// <summary>
	/// Waits two seconds so the harvest effect can play. It then sets Common.nameScene before
	/// loading the "Loading" scene.
	/// </summary>
	IEnumerator Result(){
		yield return new WaitForSeconds (2.0f);
		Common.nameScene = "ResultScene";
		Application.LoadLevel ("Loading");
	}

	/// <summary>
	/// Builds the fixed tutorial reward, a MushRoom with Id 1 and a count of 1. It writes the
	/// reward through Common.ds, shows the harvest effect and starts Result, which changes scenes
	/// after two seconds.
	/// </summary>
	void Step_ThirdTyTwo(){
		objBantay.SetActive (false);
		objStepFourteen.SetActive (false);
		MushRoom _mushRoom = new MushRoom ();
		_mushRoom.Id = 1;
		_mushRoom.Name = "フワカビ ( 青 )";
		_mushRoom.Description = "結構見かけるカビ。\n性格は大人しく心優しい。\n皆に愛される天然タイプ。";
		int[] _khoiLuong = new int[]{ 30, 32, 34, 36, 38, 40, 42, 44, 46, 48 };
		// Random.Range with int arguments excludes the upper bound, so the index is 0 to 9 and the
		// weight is an even value from 30 to 48. For example, index 3 gives 36.
		_mushRoom.KhoiLuong = _khoiLuong [Random.Range (0, 10)];
		_mushRoom.SoLuong = 1;
		Common.ds.UpdateHasNewNam (_mushRoom.Id, 1);
		Common.ds.CreateHasMushRoom (_mushRoom.Id, _mushRoom.KhoiLuong);
		Common.ds.UpdateKhoiLuongNam (_mushRoom.Id, _mushRoom.KhoiLuong, _mushRoom.SoLuong);
		// Clearing both lists before adding means each holds only this mushroom, which matches
		// tongNamThu being set to 1.
		Common.listMushroomGet.Clear ();
		Common.listIdNewMushroomGet.Clear ();
		Common.tongNamThu = 1;
		Common.listMushroomGet.Add (_mushRoom);
		Common.listIdNewMushroomGet.Add (_mushRoom.Id);
		Common.ds.UpdateTrangThaiItem (1);
		ControlSound.instance.PlaySoundThuThap ();
		effectThuHoach.SetActive (true);
		StartCoroutine ("Result");
		// Set last, once the result is recorded. From now on, a tap anywhere else skips the
		// remaining wait in Result.
		canThuHoach = true;
	}
}
