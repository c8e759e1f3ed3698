/*
 * Confirmation dialog for using a support item on one NuoiMoc record. SetContentDialog sets the
 * shown name and sprite, and SetData sets the record sequence and the target record's index. OK
 * applies the item, lowers its stored count, plays an effect at the room's position and closes one
 * second later. Cancel and Escape close at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ControlDialogHotro : BasePlay {

	public GameObject nameItem;
	public GameObject nameItemThuong;
	public GameObject textTure;
	public GameObject btnOK;
	public GameObject btnCancel;
	public List<GameObject> listObjectEnable;
	public GameObject objEffectItemHoTro;
	private Transform tf_EffectItemHoTro;
	private TextMesh txtNameItem;
	private TextMesh txtNameItemThuong;
	private Renderer rd_thisObject;
	private tk2dSprite spriteTexture;
	private IEnumerable<NuoiMoc> ieNuoiMoc;
	private int stt;
	public string strItemThuong;
	private List<int> listIDMoc;


	private void Awake()
	{
		txtNameItem = nameItem.GetComponent<TextMesh> ();
		txtNameItemThuong = nameItemThuong.GetComponent<TextMesh> ();
		spriteTexture = textTure.GetComponent<tk2dSprite> ();
		tf_EffectItemHoTro = objEffectItemHoTro.transform;
		rd_thisObject = gameObject.GetComponent<Renderer> ();
	}

	private void Start()
	{

	}

	public void SetContentDialog(string _nameItem, int _spriteID)
	{
		txtNameItem.text = _nameItem;
		spriteTexture.spriteId = _spriteID;
	}

	/// <summary>
	/// Undoes the hiding done on OK, so a reopened dialog shows its renderer and child objects
	/// again. It also copies strItemThuong into txtNameItemThuong.
	/// </summary>
	private void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;

		txtNameItemThuong.text = strItemThuong;
		rd_thisObject.enabled = true;
		for (int i = 0; i < listObjectEnable.Count; i++) 
		{
			listObjectEnable [i].SetActive (true);
		}
	}

	private void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	private void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	private void On_TouchStart(Gesture gesture)
	{
		// SetData must have run before OK is pressed, with stt less than the record count.
		if (gesture.pickedObject == btnOK) 
		{
			ControlSound.instance.PlaySoundButtonClickOK();
			AddItemHoTro(Common.idItemHoTro, ieNuoiMoc.ElementAt(stt).Id);

			for (int i = 0; i < Common.listColliderRoom.Count; i++) 
			{
				Common.listColliderRoom[i].enabled = true;
				Common.listColliderCoin[i].enabled = true;
			}

			// Reads HasItem from the first ItemSupport row for Common.idItemHoTro and writes it
			// back one lower.
			IEnumerable<ItemSupport> ie = Common.ds.GetItemSupport (Common.idItemHoTro);
			int soLuong = ie.ElementAt (0).HasItem;
			soLuong--;
			Common.ds.UpdateSoLuongItemSupport (Common.idItemHoTro, soLuong);

			// Collects record ids in sequence order. For support items 1 and 2, the id at index
			// Common.idItemUseUp gets UpdateStatusItemUp, so that index must be within the list.
			listIDMoc = new List<int>();
			foreach(NuoiMoc nm in ieNuoiMoc)
			{
				listIDMoc.Add (nm.Id);
			}

			if (Common.idItemHoTro == 1 || Common.idItemHoTro == 2)
			{
				Common.ds.UpdateStatusItemUp(listIDMoc[Common.idItemUseUp]);
			}

			Common.clickBarItem = false;
			Common.showDialog = false;
			Common.showDialogItemHoTro = false;
			objEffectItemHoTro.SetActive(true);
			SetPositionEffect();
			// Only the visuals are hidden here, because deactivating the object would stop the
			// Disable coroutine; Unity halts coroutines when their GameObject is deactivated.
			rd_thisObject.enabled = false;

			for (int i = 0; i < listObjectEnable.Count; i++) 
			{
				listObjectEnable[i].SetActive(false);
			}

			StartCoroutine("Disable");
		}
		else if (gesture.pickedObject == btnCancel) 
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
			Common.showDialogItemHoTro = false;
			Common.txtKLRoom.text = "エリアを選択して下さい";
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// After one second, refreshes every room and deactivates the dialog, which unsubscribes the
	/// touch handler through OnDisable.
	/// </summary>
	IEnumerator Disable()
	{
		yield return new WaitForSeconds(1f);

		for(int i = 0; i < Common.listRoom.Count; i++)
		{
			Common.listControlRoom[i].UpdateRoom();
		}

		gameObject.SetActive (false);
	}

	/// <summary>
	/// Places the effect for rooms 1 to 5 by Common.idRoomTemp; any other value leaves it at its
	/// last position.
	/// </summary>
	private void SetPositionEffect()
	{
		switch (Common.idRoomTemp) 
		{
		case 1:
			tf_EffectItemHoTro.localPosition = new Vector3 (-5.43f, -1.73f, 0.0f);
			break;
		case 2:
			tf_EffectItemHoTro.localPosition = new Vector3 (3.28f, -1.73f, 0.0f);
			break;
		case 3:
			tf_EffectItemHoTro.localPosition = new Vector3 (0.17f, -3.93f, 0.0f);
			break;
		case 4:
			tf_EffectItemHoTro.localPosition = new Vector3 (-2.44f, 0.47f, 0.0f);
			break;
		case 5:
			tf_EffectItemHoTro.localPosition = new Vector3 (1.28f, 0.86f, 0.0f);
			break;
		default:
			break;
		}
	}

	public void SetData(IEnumerable<NuoiMoc> _ieNuoiMoc, int _stt)
	{
		ieNuoiMoc = _ieNuoiMoc;
		stt = _stt;
	}

	/// <summary>
	/// Escape closes like btnCancel, with the same flag resets and label text.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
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
			Common.showDialogItemHoTro = false;
			Common.txtKLRoom.text = "エリアを選択して下さい";
			gameObject.SetActive (false);
		}
	}
}
