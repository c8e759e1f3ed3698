/*
 * Runs a purchase confirmation dialog for one support item. ShowContentDialog loads the item and
 * resets the quantity to 1. Touch-start events on the plus, minus, accept and cancel buttons then
 * change the quantity or finish the sale, and Escape acts as cancel. The quantity plus the count
 * already owned is held at 99 or below. Accepting hides this dialog and shows either the finish
 * dialog or the not-enough-money dialog.
 */
using UnityEngine;
public class ControlStoreXacNhanSP : controlStoreDialogXacNhan {

    /// <summary>
    /// Set by ShowContentDialog. The plus, minus and accept handlers dereference it, so that method
    /// must run before they are tapped.
    /// </summary>
    private ItemSupport item;


    private void Awake()
    {
        // These methods hide the base ones, so they forward explicitly to keep the base setup
        // running.
        base.Awake();
    }

    void Start()
    {
        base.Start();
    }

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        soLuongItem = 1;
        txtSoluong.text = "1";
    }

    private void OnDisable()
    {
        UnsubscribeEvent();
    }

    private void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    public void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickedObject == btnCancel && !Common.storeMenu)
        {
            ControlSound.instance.PlaySoundButtonCancel();
            Common.showStoreDialog = false;
            objDialogKhung.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else if (gesture.pickedObject == btnThem && !Common.storeMenu)
        {
            ControlSound.instance.PlaySoundButtonClickOther();
            soLuongItem++;
            // Example: with 97 owned and a quantity of 2, a tap raises it to 3, and 3 + 97 = 100 >
            // 99. The quantity goes back to 2, the plus collider is disabled, and the texts keep
            // showing 2.
            if (soLuongItem + item.HasItem > 99)
            {
                tkSpriteBtnThem.spriteId = 58;
                boxBtnThem.enabled = false;
                soLuongItem--;
            }
            else
            {
                txtSoluong.text = soLuongItem.ToString();
                txtTongGiaTien.text = "合計：" + (item.Price * soLuongItem).ToString() + " 汚金";
            }            
        }
        else if (gesture.pickedObject == btnBot && !Common.storeMenu)
        {
            ControlSound.instance.PlaySoundButtonClickOther();
            // Minus stops at 1. It re-enables plus because the lower quantity is back under the
            // cap.
            if (soLuongItem > 1)
            {
                soLuongItem--;
                txtSoluong.text = soLuongItem.ToString();
                txtTongGiaTien.text = "合計：" + (item.Price * soLuongItem).ToString() + " 汚金";
                tkSpriteBtnThem.spriteId = 21;
                boxBtnThem.enabled = true;
            }
        }
        else if(gesture.pickedObject == objAccept && !Common.storeMenu)
        {
            ControlSound.instance.PlaySoundButtonClickOK();
            int gia    = item.Price * soLuongItem;
            if (Common.money >= gia)
            {
                // The deduction is saved to PlayerPrefs straight away.
                Common.money -= gia;
                PlayerPrefs.SetInt("CGCPBMoney", Common.money);
                // The owned count sent to Common.ds is the old count plus the purchase.
                // item.HasItem itself is not changed here.
                int hasitem = item.HasItem + soLuongItem;
                Common.ds.UpdateSoLuongItemSupport(item.Id, hasitem);
                ctdFinish.Showtext(item.Name);
                objDialogFinish.SetActive(true);
                this.gameObject.SetActive(false);
            }
            else
            {
                objDialogNotMoney.SetActive(true);
                this.gameObject.SetActive(false);
            }
        }
    }

    public void ShowContentDialog(ItemSupport _item)
    {
        soLuongItem = 1;
        item = _item;
        txtNameItem.text = item.Name.ToString();
        txtTongGiaTien.text = "合計：" + item.Price.ToString() + "汚金";

        // If 99 or more are already owned, even a quantity of 1 is over the cap, so both plus and
        // buy are disabled.
        if (soLuongItem + item.HasItem > 99)
        {
            tkSpriteBtnThem.spriteId = 58;
            boxBtnThem.enabled = false;

            tkSpriteBtnMua.spriteId = 76;
            boxBtnMua.enabled = false;
        }
        else
        {
            tkSpriteBtnThem.spriteId = 21;
            boxBtnThem.enabled = true;
            tkSpriteBtnMua.spriteId = 23;
            boxBtnMua.enabled = true;
        } 
    }

	// Update is called once per frame
	void Update () {
        // Unlike the touch handler, this does not check Common.storeMenu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ControlSound.instance.PlaySoundButtonCancel();
            Common.showStoreDialog = false;
            objDialogKhung.SetActive(true);
            this.gameObject.SetActive(false);
        }
	}

}
