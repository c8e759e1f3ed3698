/*
 * Runs the purchase-confirmation dialog for one Item. ShowContentDialog must be called before
 * touches reach it, since it sets the item and resets the quantity to 1. The plus and minus
 * buttons then change the quantity and refresh the total, keeping owned plus bought at no more
 * than 99. Accept compares the total with Common.money: on success it deducts and saves the money,
 * writes the new count through Common.ds and hands over to the finish dialog; otherwise it opens
 * the not-enough-money dialog. Cancel and Escape return to objDialogKhung.
 */
using UnityEngine;
 
public class controlStoreDialogXacNhan : MonoBehaviour {
	public GameObject btnCancel;
	public GameObject btnThem;
	public GameObject btnBot;
	public GameObject objNameItem;
	public GameObject objSoluong;
	public GameObject objAccept;
	public GameObject objDialogNotMoney;
	public GameObject objDialogFinish;
	public GameObject objDialogKhung;
	public GameObject objTongGiaTien;

	public controlDialogStoreFinish ctdFinish;

	public TextMesh txtSoluong;
	public TextMesh txtNameItem;
	public TextMesh txtTongGiaTien;
	public Renderer renderTxtNameItem;
	public Renderer renderSoLuongItem;
	public Renderer renderTongGiaTien;
	public int soLuongItem;

	/// <summary>
	/// Null until ShowContentDialog runs; the plus and accept branches read it.
	/// </summary>
	Item item;
	public BoxCollider2D boxBtnThem;
	public BoxCollider2D boxBtnMua;
	public tk2dSprite tkSpriteBtnThem;
	public tk2dSprite tkSpriteBtnMua;
	public void Awake () {
		txtSoluong = objSoluong.GetComponent<TextMesh>();
		txtNameItem = objNameItem.GetComponent<TextMesh>();
		txtTongGiaTien = objTongGiaTien.GetComponent<TextMesh>();
		renderTxtNameItem = objNameItem.GetComponent<Renderer>();
		renderSoLuongItem = objSoluong.GetComponent<Renderer>();
		renderTongGiaTien = objTongGiaTien.GetComponent<Renderer>();
		renderTxtNameItem.sortingLayerName = "Dialog";
		renderTxtNameItem.sortingOrder = 1;
		renderSoLuongItem.sortingLayerName = "Dialog";
		renderSoLuongItem.sortingOrder = 1;
		renderTongGiaTien.sortingLayerName = "Dialog";
		renderTongGiaTien.sortingOrder = 1;
		ctdFinish = objDialogFinish.GetComponent<controlDialogStoreFinish>();
		boxBtnThem = btnThem.GetComponent<BoxCollider2D>();
		boxBtnMua = objAccept.GetComponent<BoxCollider2D>();
		tkSpriteBtnThem = btnThem.GetComponent<tk2dSprite>();
		tkSpriteBtnMua = objAccept.GetComponent<tk2dSprite>();
	}

	public void OnEnable()
	{
		
		// Only the active dialog listens for touches; OnDisable and OnDestroy remove the handler.
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	public void OnDisable()
	{
		UnsubscribeEvent();
	}

	public void OnDestroy()
	{
		UnsubscribeEvent();
	}

	public void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	public void On_TouchStart(Gesture gesture){
		if (gesture.pickedObject == btnCancel && !Common.storeMenu) {
			ControlSound.instance.PlaySoundButtonCancel();
			Common.showStoreDialog = false;
			objDialogKhung.SetActive(true);
			this.gameObject.SetActive(false);
		} else if (gesture.pickedObject == btnThem && !Common.storeMenu) {
			ControlSound.instance.PlaySoundButtonClickOther();
			// The count is raised first and rolled back if the cap is passed. With HasItem 97 and
			// 2 chosen, a tap makes 3, and 97 + 3 = 100 > 99, so the count returns to 2 and the
			// plus button is greyed (sprite 58) with its collider disabled.
			soLuongItem += 1;

			if(soLuongItem + item.HasItem > 99){
				tkSpriteBtnThem.spriteId = 58;
				boxBtnThem.enabled = false;
				soLuongItem -= 1;
			}else{
				txtSoluong.text = soLuongItem.ToString ();
				txtTongGiaTien.text = "合計：" + (item.Price * soLuongItem).ToString () + " 汚金";
			}
		} else if (gesture.pickedObject == btnBot && !Common.storeMenu) {
			ControlSound.instance.PlaySoundButtonClickOther();
			// Quantity never drops below 1; each decrease re-enables the plus button with sprite
			// 21.
			if (soLuongItem > 1) {
				soLuongItem -= 1;
				tkSpriteBtnThem.spriteId = 21;
				boxBtnThem.enabled = true;
				txtSoluong.text = soLuongItem.ToString ();
				txtTongGiaTien.text = "合計：" + (item.Price * soLuongItem).ToString () + " 汚金";
			}
		} else if (gesture.pickedObject == objAccept && !Common.storeMenu) {
			ControlSound.instance.PlaySoundButtonClickOK();
			int soTienMua = item.Price * soLuongItem;
			if (Common.money >= soTienMua) {
				Common.money -= soTienMua;
				// The new balance is saved immediately, before the item count is written.
				PlayerPrefs.SetInt("CGCPBMoney", Common.money);
				// The stored count becomes owned plus bought, e.g. 5 owned and 3 bought writes 8.
				int _soLuongItem = item.HasItem + soLuongItem;
				Common.ds.UpdateSoLuongItem(item.Id , _soLuongItem);
				//　を購入しました
				ctdFinish.Showtext(item.Name);
				objDialogFinish.SetActive(true);
				this.gameObject.SetActive(false);
			} else {
				objDialogNotMoney.SetActive(true);
				this.gameObject.SetActive(false);
			}
		} 
    }

	public void ShowContentDialog(Item _item){
		soLuongItem = 1;
		txtSoluong.text = "1";
		item = _item;

		// When the player already owns 99 or more, 1 + HasItem exceeds 99, so both plus and buy
		// are greyed (sprites 58 and 76) and disabled; otherwise sprites 21 and 23 and both
		// colliders come back.
		if(soLuongItem + item.HasItem > 99){
			tkSpriteBtnThem.spriteId = 58;
			boxBtnThem.enabled = false;
			tkSpriteBtnMua.spriteId = 76;
			boxBtnMua.enabled = false;
		}else{
			tkSpriteBtnThem.spriteId = 21;
			boxBtnThem.enabled = true;
			tkSpriteBtnMua.spriteId = 23;
			boxBtnMua.enabled = true;
		}

		txtNameItem.text = item.Name.ToString ();
		txtTongGiaTien.text = "合計：" + item.Price.ToString () + "汚金";
	}

	public void Start () {
		soLuongItem = 1;
		txtSoluong.text = "1";
	}
	
	// Update is called once per frame
	void Update () {
		// Escape closes like Cancel without checking Common.storeMenu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ControlSound.instance.PlaySoundButtonCancel();
			Common.showStoreDialog = false;
			objDialogKhung.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}
}
