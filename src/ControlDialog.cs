/*
 * Shows a room's NuoiMoc records as scrollable rows, each with a name, a running time and a check
 * mark, and lets the player close the dialog, open the store or drag a knob to scroll.
 * SetContentDialog fills the rows and stores the record sequence and date list. StartUpdateTime
 * then refreshes the time texts every second through UpdateShowTime, and OnDisable stops that
 * repeat and resets the rows. OnEnable subscribes the EasyTouch handlers and puts the rows and
 * content back at their saved start positions. On_Drag moves the content and sets touchMove, which
 * makes Update recompute row visibility instead of watching for Escape.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ControlDialog : BasePlay {

	public GameObject btnCancel;
	public GameObject objNameRoom;
	public GameObject objBackground;
	public GameObject objBuyItem;
	public GameObject objStore;
	public GameObject objContent;
	public GameObject objTitleTime;
	public GameObject objNoneItem;
	public GameObject objBtnThuThap;

	/// <summary>
	/// OnDisable sets this sprite's spriteId to 50; UpdateShowTime changes it to 9 and enables
	/// boxBtnThuThap at the same time.
	/// </summary>
	private tk2dSprite tk2d_objBtnThuThap;
	private BoxCollider2D boxBtnThuThap;

	public List<GameObject> listItemDialog;
	public List<GameObject> listThoGianItemDialog;
	public List<GameObject> listCheckMark;
	/// <summary>
	/// Start time for each row, assigned by SetContentDialog; entry i drives the time text of row i
	/// in UpdateShowTime.
	/// </summary>
	public List<DateTime> listDate;
	public List<GameObject> listThongBaoUp;

	public List<TextMesh> listTextContentItemDialog;
	public List<TextMesh> listTextThoiGian;

	public List<Transform> listTransFormTextItem;
	public List<Transform> listTransFormTextTime;
	public List<Transform> listUpTranfrom;
	public List<Transform> listTransFormCheck;

	public ControlContentStore controlContentStore;
	public TextMesh txtDialogNameRoom;
	public Transform transfromContent;

	public int khoiluong;
	public bool touchMove;

	public List<Renderer> listRenderTextContentItemDialog;
	public List<Renderer> listRenderTextThoiGianItemDialog;
	public List<Renderer> listRenderCheckMark;

	public List<Vector3> listVectorName;
	public List<Vector3> listVectorTime;
	public List<Vector3> listTransFromUp;
	public List<Vector3> listVectorCheckMark;

	public GameObject thanhKeo;
	public GameObject diemKeo;
	private Transform transformDiemKeo;
	/// <summary>
	/// Finger that began dragging diemKeo; On_Drag ignores events from any other finger.
	/// </summary>
	private int fingerIndex = 0;
	/// <summary>
	/// Offset between the touch point and the knob at drag start, so the knob keeps its grip point
	/// instead of jumping under the finger.
	/// </summary>
	private Vector3 deltaPosition;
	private Vector3 v;
	/// <summary>
	/// Knob world position at the last content move; the next scroll is measured from here.
	/// </summary>
	private Vector3 vGoc;
	/// <summary>
	/// Scroll ratio set in SetContentDialog; the content moves dura/2.35 units for each unit of
	/// knob movement.
	/// </summary>
	private float dura;
	private bool down = true;
	private bool up;
	/// <summary>
	/// Knob world position after the previous drag event, used to tell direction when the knob sits
	/// at a clamp end.
	/// </summary>
	private Vector3 gockeo = Vector3.zero;
	/// <summary>
	/// Records shown in the rows, read with ElementAt using the row index, so their order must
	/// match the name list.
	/// </summary>
	private IEnumerable<NuoiMoc> ieNuoiMoc;
	private bool checkEffect;

	/// <summary>
	/// Builds per-row component caches in inspector list order, so index i in each cache belongs to
	/// row i. listRenderCheckMark and listTransFormCheck are appended to rather than recreated, so
	/// they must already exist from serialization.
	/// </summary>
	public void Awake()
	{
		txtDialogNameRoom = objNameRoom.GetComponent<TextMesh> ();

		listTextContentItemDialog = new List<TextMesh> ();
		listTransFormTextItem = new List<Transform> ();
		listTransFormTextTime = new List<Transform> ();
		listUpTranfrom = new List<Transform> ();
		listRenderTextContentItemDialog = new List<Renderer> ();
		listRenderTextThoiGianItemDialog = new List<Renderer> ();
		listTextThoiGian = new List<TextMesh> ();

		tk2d_objBtnThuThap = objBtnThuThap.GetComponent<tk2dSprite> ();
		boxBtnThuThap = objBtnThuThap.GetComponent<BoxCollider2D> ();

		for(int i = 0; i < listItemDialog.Count; i++)
		{
			listTextContentItemDialog.Add (listItemDialog[i].GetComponent<TextMesh> ());
			listTransFormTextItem.Add (listItemDialog[i].transform);
			listRenderTextContentItemDialog.Add (listItemDialog[i].GetComponent<Renderer> ());
		}

		for(int i = 0; i < listThoGianItemDialog.Count; i++)
		{
			listTextThoiGian.Add (listThoGianItemDialog[i].GetComponent<TextMesh> ());
			listTransFormTextTime.Add (listThoGianItemDialog[i].transform);
			listRenderTextThoiGianItemDialog.Add (listThoGianItemDialog[i].GetComponent<Renderer> ());
		}

		for (int i = 0; i < listThongBaoUp.Count; i++) 
		{
			listUpTranfrom.Add (listThongBaoUp [i].transform);
		}

		for (int i = 0; i < listCheckMark.Count; i++) 
		{
			listRenderCheckMark.Add (listCheckMark[i].GetComponent<Renderer> ());
			listTransFormCheck.Add (listCheckMark [i].transform);
		}

		controlContentStore = objStore.GetComponent<ControlContentStore> ();
		transfromContent = objContent.transform;
		transformDiemKeo = diemKeo.transform;
	}

	public void Start()
	{
		touchMove = false;
		vGoc = transformDiemKeo.position;
	}

	/// <summary>
	/// Hides a row's name, time and check mark when its name text's world y leaves the band -1.46
	/// to 1.18, so rows scrolled outside the window are not drawn. For example, a row at y 1.3 is
	/// hidden and one at 0.5 is shown. The other renderer lists must be at least as long as
	/// listTransFormTextItem.
	/// </summary>
	private void SetTextDialog()
	{
		for (int i = 0; i < listTransFormTextItem.Count; i++) 
		{
			if(listTransFormTextItem[i].position.y > 1.18f || listTransFormTextItem[i].position.y < -1.46f)
			{
				listRenderTextContentItemDialog[i].enabled = false;
				listRenderTextThoiGianItemDialog[i].enabled = false;
				listRenderCheckMark[i].enabled = false;
			}
			else
			{
				listRenderTextContentItemDialog[i].enabled = true;
				listRenderTextThoiGianItemDialog[i].enabled = true;
				listRenderCheckMark[i].enabled = true;
			}
		}
	}
		
	private void Update ()
	{
		// While a drag is in progress only visibility is refreshed; Escape is checked only after
		// On_TouchUp clears touchMove.
		if (touchMove) {
			SetTextDialog ();
		} else {
		
			// Escape closes the dialog like btnCancel but leaves the room label text alone. Rooms
			// refresh, room and coin colliders are re-enabled, and deactivation runs OnDisable.
			// listColliderCoin must be at least as long as listColliderRoom.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				for(int i = 0; i < Common.listRoom.Count; i++)
				{
					Common.listControlRoom[i].UpdateRoom();
				}
				Common.showDialog = false;
				for (int i = 0; i < Common.listColliderRoom.Count; i++) 
				{
					Common.listColliderRoom [i].enabled = true;
					Common.listColliderCoin [i].enabled = true;
				}

				ControlSound.instance.PlaySoundButtonCancel();
				Common.clickBarItem = false;
				gameObject.SetActive (false);
			}
		}
	}

	public void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so touches reach this dialog only
		// while it is active.
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_Drag += On_Drag;

		// Resets scrolling: content, knob and every row element return to their saved local
		// positions. vGoc is read after the knob moves, so the first drag measures from the reset
		// position.
		transfromContent.localPosition = new Vector3 (0.0f, - 0.39f, 0.0f);
		transformDiemKeo.localPosition = new Vector3 (2.31f, 0.38f, 0.0f);
		vGoc = diemKeo.transform.position;

		for (int i = 0; i < listVectorName.Count; i++) 
		{
			listTransFormTextItem [i].localPosition = listVectorName [i];
		}
		
		for (int i = 0; i < listVectorTime.Count; i++) 
		{
			listTransFormTextTime [i].localPosition = listVectorTime [i];
		}

		for (int i = 0; i < listTransFromUp.Count; i++) 
		{
			listUpTranfrom [i].localPosition = listTransFromUp [i];
		}

		for (int i = 0; i < listVectorCheckMark.Count; i++) 
		{
			listTransFormCheck [i].localPosition = listVectorCheckMark[i];
		}

		// Runs after positions are restored so that visibility matches the unscrolled layout.
		SetTextDialog ();

		// The collect button starts without a collider; UpdateShowTime enables it once a row shows
		// 00:00:00.
		boxBtnThuThap.enabled = false;
		checkEffect = false;
	}

	/// <summary>
	/// Called once by SetContentDialog, then every second after StartUpdateTime. Round-tripping Now
	/// through its default string drops fractions of a second, so differences come out in whole
	/// seconds.
	/// </summary>
	public void UpdateShowTime()
	{
		DateTime timenow = DateTime.Parse(DateTime.Now.ToString());

		foreach(NuoiMoc nm in ieNuoiMoc)
		{
			// A Status 0 record whose DateEnd, parsed with invariant culture, is now or past gives
			// a TimeSpan without a minus sign, so UpdateStatusNuoiMoc is called with its Id. A
			// DateEnd one minute ahead gives "-00:01:00" and is skipped.
			if(nm.Status == 0)
			{
				TimeSpan checkTime = timenow.Subtract (DateTime.Parse (nm.DateEnd, System.Globalization.CultureInfo.InvariantCulture));
				string dauTru = "-";
				bool checkFinish = checkTime.ToString ().Contains (dauTru);
				if (!checkFinish) {
					UpdateStatusNuoiMoc (Common.ds, nm.Id);
				}
			}
		}
	
		// XuLyChuoiNgayThang builds row i's time text from now minus listDate[i]; listTextThoiGian
		// and listCheckMark need at least as many entries as listDate.
		if (listDate.Count > 0) {
			for (int i = 0; i < listDate.Count; ++i) {
				TimeSpan hieuThoiGian = timenow.Subtract (DateTime.Parse (listDate [i].ToString ()));
				string time = XuLyChuoiNgayThang (hieuThoiGian);

				listTextThoiGian [i].text = time;

				// When a visible row reads exactly 00:00:00 and its mark is still hidden, the mark
				// is shown. The first such row also swaps the sprite from 50 to 9 and enables the
				// collider; later rows find the sprite already changed.
				if (listTextThoiGian [i].gameObject.activeInHierarchy &&
					listTextThoiGian [i].text.Equals ("00:00:00") && !listCheckMark [i].gameObject.activeInHierarchy) {
					listCheckMark [i].SetActive (true);

					if (tk2d_objBtnThuThap.spriteId == 50) {
						tk2d_objBtnThuThap.spriteId = 9;
						boxBtnThuThap.enabled = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Stops the per-second refresh and passes each row list to DisableGameObjectDialog. It
	/// restores the normal text colour on the first ten rows, so each renderer list needs at least
	/// ten entries. Resetting spriteId to 50 re-arms the switch in UpdateShowTime for the next
	/// opening.
	/// </summary>
	public void OnDisable()
	{
		CancelInvoke ("UpdateShowTime");
		DisableGameObjectDialog (listItemDialog);
		DisableGameObjectDialog (listThoGianItemDialog);
		DisableGameObjectDialog (listThongBaoUp);
		DisableGameObjectDialog (listCheckMark);
		for (int i = 0; i < 10; i++) 
		{
			listRenderTextContentItemDialog[i].material.color = new Color32(209, 195, 211, 255);
			listRenderTextThoiGianItemDialog[i].material.color = new Color32(209, 195, 211, 255);
		}

		tk2d_objBtnThuThap.spriteId = 50;
		boxBtnThuThap.enabled = false;

		UnsubscribeEvent();

		khoiluong = 0;
	}

	/// <summary>
	/// Removing handlers again after OnDisable has no effect, because removing a delegate that is
	/// not subscribed does nothing.
	/// </summary>
	public void OnDestroy()
	{
		UnsubscribeEvent();
	}

	public void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= On_Drag;
	}

	/// <summary>
	/// Ends the drag state so Update goes back to watching for Escape.
	/// </summary>
	public void On_TouchUp(Gesture gesture)
	{
		touchMove = false;
	}

	/// <summary>
	/// btnCancel closes the dialog like Escape and also resets the room label text. objBuyItem
	/// opens the store, sets clickRoom and typeClickItem before LoadData, then hides this dialog.
	/// </summary>
	public void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickedObject == btnCancel) 
		{
			ControlSound.instance.PlaySoundButtonCancel();
			for(int i = 0; i < Common.listRoom.Count; i++)
			{
			Common.listControlRoom[i].UpdateRoom();
			}
			Common.showDialog = false;
			for (int i = 0; i < Common.listColliderRoom.Count; i++) 
			{
				Common.listColliderRoom [i].enabled = true;
				Common.listColliderCoin [i].enabled = true;
			}
			Common.clickBarItem = false;
			gameObject.SetActive (false);
			Common.txtKLRoom.text = "エリアを選択して下さい";
		}
		else if (gesture.pickedObject == objBuyItem) 
		{
			ControlSound.instance.PlaySoundButtonClickOther();
			objStore.SetActive (true);
			controlContentStore.clickRoom = true;
			Common.typeClickItem = true;
			controlContentStore.LoadData();
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Only a drag that starts on the knob is tracked; the finger and the grip offset are stored
	/// for On_Drag.
	/// </summary>
	void On_DragStart(Gesture gesture)
	{
		if (gesture.pickedObject == diemKeo) 
		{
				fingerIndex = gesture.fingerIndex;
				Vector3 positionOnScreen = gesture.GetTouchToWorldPoint (gesture.pickedObject.transform.position);
				deltaPosition = positionOnScreen - diemKeo.transform.position;
		}
	}

	/// <summary>
	/// Moves the knob vertically with x fixed at 2.35 and world y clamped to -1.38..1.0. It scrolls
	/// the content by the knob's move since vGoc, times dura/2.35. For example, with dura 1.75 and
	/// the knob moving down 0.5, uptovitri is -0.5 and the content rises 0.5 * 1.75 / 2.35, about
	/// 0.37.
	/// </summary>
	void On_Drag(Gesture gesture)
	{
		if (gesture.pickedObject == diemKeo && fingerIndex == gesture.fingerIndex) 
		{
			// Drags are ignored while the knob's local y is outside -2.05..0.4.
			if (transformDiemKeo.localPosition.y <= 0.4f) {
				if (transformDiemKeo.localPosition.y >= -2.05f) {
			
					Vector3 positionOnScreen = gesture.GetTouchToWorldPoint (gesture.pickedObject.transform.position);
					v = positionOnScreen - deltaPosition;

					if (v.y > 1.0f) {
						v.y = 1.0f;
					} else if (v.y < -1.38f) {
						v.y = -1.38f;
					}

					transformDiemKeo.position = new Vector3 (2.35f, v.y, 0.0f);

					float uptovitri = transformDiemKeo.position.y - vGoc.y;

					// Between the clamp ends both flags are set, so any change scrolls. At 1.0
					// only an upward move from gockeo scrolls, and at -1.38 only a downward one,
					// so events pinned at an end do not keep scrolling. vGoc changes only when the
					// content moves.
					if (transformDiemKeo.position.y != vGoc.y) {

						if (transformDiemKeo.position.y == 1.0f) {
							up = false;
							down = true;
						} else if (transformDiemKeo.position.y == -1.38f) {
							up = true;
							down = false;
						} else if (transformDiemKeo.position.y < 1.0f) {
							if (transformDiemKeo.position.y > -1.38f) {
								up = true;
								down = true;
							}
						}

						if (up && transformDiemKeo.transform.position.y < gockeo.y) {
							transfromContent.position = new Vector3 (transfromContent.position.x, transfromContent.position.y - uptovitri / (2.35f / dura), 0.0f);
							vGoc = transformDiemKeo.position;
						} else if (down && transformDiemKeo.transform.position.y > gockeo.y) {
							transfromContent.position = new Vector3 (transfromContent.position.x, transfromContent.position.y - uptovitri / (2.35f / dura), 0.0f);
							vGoc = transformDiemKeo.position;
						} else if (up && down) {			
							transfromContent.position = new Vector3 (transfromContent.position.x, transfromContent.position.y - uptovitri / (2.35f / dura), 0.0f);
							vGoc = transformDiemKeo.position;
						}
					}
					// Stored on every event, scrolled or not, as the reference for the next
					// direction check.
					gockeo = transformDiemKeo.transform.position;


					// Makes Update refresh row visibility until the touch ends.
					touchMove = true;
				}
			}
		}
	}

	/// <summary>
	/// Starts the one-second repeat with no initial delay; OnDisable cancels it, so it must be
	/// called again after each reopening.
	/// </summary>
	public void StartUpdateTime()
	{
		InvokeRepeating ("UpdateShowTime", 0.0f, 1.0f);
	}

	/// <summary>
	/// The name and time lists must have equal length, no longer than the row lists, and the record
	/// sequence needs at least that many elements, because all are indexed by the same i.
	/// </summary>
	public void SetContentDialog(List<string> _listStringNameItem, List<string> _listStringThoiGian, 
		List<DateTime> _listDate, IEnumerable<NuoiMoc> _ieNuoiMoc)
	{
		ieNuoiMoc = _ieNuoiMoc;
		listDate = _listDate;

		txtDialogNameRoom.text = Common.nameRoom;

		// The scroll bar appears only for more than three rows. dura comes from the last filled
		// row's world y: with that row at -3.0, khoangCach is 4.2 and dura is 1.75.
		if (_listStringNameItem.Count > 3) {
			thanhKeo.SetActive (true);
			diemKeo.SetActive (true);
			float khoangCach = 1.2f - listTextContentItemDialog [_listStringNameItem.Count - 1].transform.position.y;
			dura = khoangCach - 2.45f;
		} else {
			thanhKeo.SetActive(false);
			diemKeo.SetActive(false);
		}


		// checkEffect turns true if any shown record has Status 1. Only then are row colours
		// changed: Status 1 rows get the normal colour and the rest a dimmed, partly transparent
		// one.
		for (int i = 0; i < _listStringNameItem.Count; i++) {
			if(ieNuoiMoc.ElementAt(i).Status == 1)
			{
				checkEffect = true;
				break;
			}
		}

		if (_listStringNameItem.Count > 0) {
			objTitleTime.SetActive(true);
			objNoneItem.SetActive(false);
			for (int i = 0; i < _listStringNameItem.Count; i++) {
				listItemDialog [i].SetActive (true);
				listThoGianItemDialog [i].SetActive (true);
				listTextContentItemDialog [i].text = _listStringNameItem [i];
				listTextThoiGian [i].text = _listStringThoiGian [i];

				// Shows the row's listThongBaoUp badge for records with StatusUp 1; OnDisable
				// hides it again.
				if (_ieNuoiMoc.ElementAt(i).StatusUp == 1) {
					listThongBaoUp [i].SetActive (true);
				}

				if(checkEffect)
				{
					if(ieNuoiMoc.ElementAt(i).Status == 1)
					{
						listRenderTextContentItemDialog[i].material.color = new Color32(209, 195, 211, 255);
						listRenderTextThoiGianItemDialog[i].material.color = new Color32(209, 195, 211, 255);
					}
					else
					{
						listRenderTextContentItemDialog[i].material.color = new Color32(116, 112, 94, 150);
						listRenderTextThoiGianItemDialog[i].material.color = new Color32(116, 112, 94, 150);
					}
				}
			}
		} else {
			// With no rows, the time title is hidden and objNoneItem is shown instead.
			objTitleTime.SetActive (false);
			objNoneItem.SetActive (true);
		}

		// Fills the time texts at once instead of waiting for the first repeat.
		UpdateShowTime();
	}
}
