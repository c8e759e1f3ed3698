/*
 * Confirmation dialog for the item chosen through ShowContentDialog. OK inserts
 * Common.soLuongItemTrong NuoiMoc records for that item into the current room, lowers the item's
 * stored count, refreshes every room and closes. Cancel and Escape close without changing data.
 * EasyTouch is subscribed only while the object is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControlDialogFinish : BasePlay {

	public GameObject objItem;
	public GameObject objDate;
	public GameObject objBtnOk;
	public GameObject objBtnCancel;
	public List<GameObject> listFace;
	private TextMesh txtItem;
	private TextMesh txtDate;

	private List<ControlRoom> listControlRoom;

	private int idItem;
	public GameObject objTextInfor;

	/// <summary>
	/// Sum of KhoiLuong over the room's records after an OK; reset to zero on each enable.
	/// </summary>
	private int tongKhoiLuong;


	private void Awake ()
	{
		txtItem = objItem.GetComponent<TextMesh> ();
		txtDate = objDate.GetComponent<TextMesh> ();
	}

	private void Start ()
	{
		tongKhoiLuong = 0;
	}

	private void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ControlSound.instance.PlaySoundButtonCancel();
			for (int i = 0; i < Common.listRoom.Count; i++) {
				Common.listControlRoom [i].UpdateRoom ();
			}

			Common.showDialog = false;
			for (int i = 0; i < Common.listColliderRoom.Count; i++) {
				Common.listColliderRoom [i].enabled = true;
				Common.listColliderCoin [i].enabled = true;
			}
			gameObject.SetActive (false);
		}
	}

	private void OnEnable ()
	{
		EasyTouch.On_TouchStart += On_TouchStart;

		tongKhoiLuong = 0;
	}

	private void OnDisable ()
	{
		UnsubscribeEvent ();
	}

	void OnDestroy ()
	{
		UnsubscribeEvent ();
	}

	private void UnsubscribeEvent ()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void On_TouchStart (Gesture gesture)
	{
		if (gesture.pickedObject == objBtnOk) {

			ControlSound.instance.PlaySoundButtonClickOK();

			// Inserts one record per unit of Common.soLuongItemTrong; a value of 3 inserts three
			// records with the same idItem.
			for (int i = 0; i < Common.soLuongItemTrong; i++) {
				InsertDataTableNuoiMoc (Common.ds, Common.idRoom, idItem, 1, idItem);
			}

			// HasItem comes from the last Item returned. The count is lowered only when it covers
			// the amount used: HasItem 5 with 3 used leaves 2, while HasItem 2 stays 2.
			IEnumerable<Item> ie = Common.ds.GetItem (idItem);
			int soLuong = 0;
			foreach (Item i in ie) {
				soLuong = i.HasItem;
			}
			if (soLuong >= Common.soLuongItemTrong) {
				soLuong = soLuong - Common.soLuongItemTrong;
			}

			for (int i = 0; i < Common.listControlRoom.Count; i++) {
				Common.listControlRoom [i].UpdateRoom ();
			}
			UpdateItem (Common.ds, idItem, soLuong);

			Common.showDialog = false;
			for (int i = 0; i < Common.listColliderRoom.Count; i++) {
				Common.listColliderRoom [i].enabled = true;
				Common.listColliderCoin [i].enabled = true;
			}

			// Deactivating runs OnDisable and unsubscribes, but this handler still runs its
			// remaining steps.
			gameObject.SetActive (false);

			if (Common.clickBarItem) {
				Common.clickBarItem = false;
			}

			for (int i = 0; i < listFace.Count; i++) {
				if (listFace [i].activeInHierarchy) {
					listFace [i].SetActive (false);
				}
			}

			// Adds the KhoiLuong of each record's item in the room, read after the inserts so the
			// new records are counted too.
			IEnumerable<NuoiMoc> ieNuoiMoc = Common.ds.GetNuoiMoc (Common.idRoom);
			foreach (NuoiMoc nm in ieNuoiMoc) {
				ie = Common.ds.GetItem (nm.IdItem);

				foreach (Item i in ie) {
					tongKhoiLuong = tongKhoiLuong + i.KhoiLuong;
				}
			}
			Common.txtKLRoom.text = "エリアを選択して下さい";

		}

		// Cancel closes like Escape and also resets the room label text.
		if (gesture.pickedObject == objBtnCancel) {
			ControlSound.instance.PlaySoundButtonCancel();
			for (int i = 0; i < Common.listRoom.Count; i++) {
				Common.listControlRoom [i].UpdateRoom ();
			}
			Common.showDialog = false;
			for (int i = 0; i < Common.listColliderRoom.Count; i++) {
				Common.listColliderRoom [i].enabled = true;
				Common.listColliderCoin [i].enabled = true;
			}
			gameObject.SetActive (false);

			Common.txtKLRoom.text = "エリアを選択して下さい";
		}
	}

	/// <summary>
	/// Must be called before OK is pressed, because the OK branch inserts and decrements the idItem
	/// set here.
	/// </summary>
	public void ShowContentDialog (string nameItem, string time, int _idItem)
	{
		txtItem.text = nameItem;
		txtDate.text = time;
		idItem = _idItem;
	}
}
