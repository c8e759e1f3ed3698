/*
 * Shows a confirmation panel for putting a chosen item into the room in Common.idRoomTemp. The
 * player picks a quantity, and the panel checks the combined KhoiLuong against a limit of 20.
 * ShowDialog fills the panel and computes the starting total from Common.ds. The plus and minus
 * touch handlers then move the quantity between 1 and the owned count, adding or removing one
 * item's KhoiLuong each step. Accept hands the quantity to Common.soLuongItemTrong and opens
 * ControlDialogFinish; exit or Escape restores every room and the saved info text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ControlDialogXacNhan : BasePlay
{
	public GameObject item;
	public GameObject btnAccept;
	public GameObject btnExit;
	public GameObject nameRoom;
	public GameObject nameItem;
	public GameObject objSoLuongItem;
	public GameObject btnThem;
    public GameObject btnBot;
    public GameObject objTextInformation;
    public GameObject objDialogFinish;

    private BoxCollider2D colliderButton;
    private TextMesh textNameRoom;
    private TextMesh textNameItem;
    private TextMesh textInformation;
    private tk2dSprite spriteItem;
    private tk2dSprite spriteButtonNuoi;
    private tk2dSprite spriteButtonThem;
    private ControlDialogFinish classDialogFinish;
    /// <summary>
    /// Id passed to ShowDialog; the accept handler looks the item up again by this id.
    /// </summary>
    private int idItem;
    private IEnumerable<Item> ieItem;
    private BoxCollider2D collider;
    /// <summary>
    /// Info text captured by ShowDialog before it is overwritten, and written back when the panel
    /// closes by exit or Escape.
    /// </summary>
    private string saveText;
    /// <summary>
    /// Owned count read from the item's HasItem; the plus button stops the quantity here.
    /// </summary>
    private int soluongItemSoHuu;
    /// <summary>
    /// Chosen quantity; starts at 1 and is set back to 1 on every enable.
    /// </summary>
    private int soluongItemThayDoi;

    private Renderer renderItem;
    private TextMesh txtSoluongItem;
    private Renderer renTextInformation;
    /// <summary>
    /// Running total: KhoiLuong of the items already in the room plus the chosen quantity times
    /// khoiLuongItem, compared against 20.
    /// </summary>
    private int tongKhoiLuong;
    private int khoiLuongItem;
    /// <summary>
    /// Total at the moment ShowDialog ran, with a quantity of 1; the minus button does nothing
    /// while the total equals it.
    /// </summary>
    private int khoiLuongGoc;

    private bool firstClick;

    /// <summary>
    /// Caches components on the linked objects; ShowDialog and the touch handlers use these without
    /// null checks, so each linked object must carry them.
    /// </summary>
    void Awake()
	{

		txtSoluongItem = objSoLuongItem.GetComponent<TextMesh> ();
		renderItem = objSoLuongItem.GetComponent<Renderer>();
        soluongItemThayDoi = 1;

        textNameRoom = nameRoom.GetComponent<TextMesh>();
		textNameItem = nameItem.GetComponent<TextMesh> ();
		spriteItem = item.GetComponent<tk2dSprite> ();
		classDialogFinish = objDialogFinish.GetComponent<ControlDialogFinish>();
		// Collider of the accept button, switched off while the total exceeds 20 so a touch can no
		// longer pick the button.
		collider = btnAccept.GetComponent<BoxCollider2D>();

        textInformation = objTextInformation.GetComponent<TextMesh>();
        renTextInformation = objTextInformation.GetComponent<Renderer>();
        spriteButtonNuoi = btnAccept.GetComponent<tk2dSprite>();

        // Collider and sprite of the plus button, disabled once the quantity reaches the owned
        // count.
        colliderButton = btnThem.GetComponent<BoxCollider2D>();
        spriteButtonThem = btnThem.GetComponent<tk2dSprite>();
    }

	// Use this for initialization
	void Start()
	{

    }

    // Update is called once per frame
    void Update()
    {
        // Escape does the same close as the exit button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ControlSound.instance.PlaySoundButtonCancel();
            Common.showDialog = false;
            for (int i = 0; i < Common.listFace.Count; i++)
            {
                Common.listFace[i].SetActive(false);
            }
            // The loop is bounded by listRoom but indexes listControlRoom, so both shared lists
            // must be the same length; the same holds for listColliderRoom and listColliderCoin
            // below.
            for (int i = 0; i < Common.listRoom.Count; i++)
            {
                Common.listControlRoom[i].UpdateRoom();
            }
            for (int i = 0; i < Common.listColliderRoom.Count; i++)
            {
                Common.listColliderRoom[i].enabled = true;
                Common.listColliderCoin[i].enabled = true;
            }
            // Puts back the info text saved by ShowDialog, and its normal colour, before hiding.
            textInformation.text = saveText;
            gameObject.SetActive(false);
            Common.clickBarItem = false;
            renTextInformation.material.color = new Color32(225, 225, 225, 255);
            Common.txtKLRoom.text = "エリアを選択して下さい";
        }
    }

    /// <summary>
    /// ControlRoom activates this panel and then calls ShowDialog, so this reset to a quantity of 1
    /// happens before ShowDialog reads it; the touch handler is subscribed only while the panel is
    /// visible.
    /// </summary>
    void OnEnable()
	{
        EasyTouch.On_TouchStart += On_TouchStart;
        soluongItemThayDoi = 1;
    }

	void OnDisable()
	{
		UnsubscribeEvent ();
	}

	void OnDestroy()
	{
		UnsubscribeEvent ();
	}

	/// <summary>
	/// Called from both OnDisable and OnDestroy; removing a handler that is no longer attached
	/// leaves the event unchanged.
	/// </summary>
	void UnsubscribeEvent()
	{
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

	#region Event EasyTouchEvent

	/// <summary>
	/// Receives every touch start in the scene while enabled, and acts only when the picked object
	/// is one of the four buttons.
	/// </summary>
	void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickedObject == btnExit) //thoát dialog
		{
            ControlSound.instance.PlaySoundButtonCancel();
            // Clearing showDialog lets ControlRoom open a dialog again on the next room tap, and
            // clearing clickBarItem below sends that tap to the normal room dialog rather than
            // this panel.
            Common.showDialog = false;
            for (int i = 0; i < Common.listFace.Count; i++)
            {
                Common.listFace[i].SetActive(false);
            }
            for (int i = 0; i < Common.listRoom.Count; i++)
            {
                // UpdateRoom reloads each room from the database and reruns its harvest check,
                // which ControlRoom cancelled in every room when this panel opened.
                Common.listControlRoom[i].UpdateRoom();
            }
            for (int i = 0; i < Common.listColliderRoom.Count; i++)
            {
                Common.listColliderRoom[i].enabled = true;
                Common.listColliderCoin[i].enabled = true;
            }

            textInformation.text = saveText;
            gameObject.SetActive(false);
			Common.clickBarItem = false;

            renTextInformation.material.color = new Color32(225, 225, 225, 255);
            Common.txtKLRoom.text = "エリアを選択して下さい";

        }
        else if (gesture.pickedObject == btnAccept) //mua item
		{
            // Accept leaves Common.showDialog set; the finish dialog takes over from here.
            ControlSound.instance.PlaySoundButtonClickOK();
            objDialogFinish.SetActive(true);
            // ShowContentDialog is called once for each Item row returned for idItem.
            ieItem = Common.ds.GetItem(idItem);
            foreach (Item Item in ieItem)
            {
                classDialogFinish.ShowContentDialog(Item.Name, Item.TimeMinute, idItem);
            }
            // The chosen quantity reaches the finish dialog only through this shared field.
            Common.soLuongItemTrong = soluongItemThayDoi;
            gameObject.SetActive(false);
        }
        else if (gesture.pickedObject == btnThem)//thêm
        {
            // Example: existing items total 12 and this item's KhoiLuong is 3, so the panel opens
            // at 15. Two taps give 18 and then 21, and at 21 the accept button is disabled with
            // the red text and the warning sound.
            if (soluongItemThayDoi < soluongItemSoHuu)
            {
                soluongItemThayDoi++;
                spriteButtonThem.spriteId = 21;
                colliderButton.enabled = true;
                txtSoluongItem.text = soluongItemThayDoi.ToString();
                tongKhoiLuong += khoiLuongItem;
                textInformation.text = Common.nameRoom + ":" + tongKhoiLuong + "/20";
                if (tongKhoiLuong > 20)
                {
                    renTextInformation.material.color = new Color32(223, 5, 10, 255);
                    collider.enabled = false;
                    ControlSound.instance.PlaySoundQuaKhoiLuong();
                    spriteButtonNuoi.spriteId = 17;

                }
                else
                {
                    ControlSound.instance.PlaySoundButtonClickOther();
                    spriteButtonNuoi.spriteId = 6;
                    collider.enabled = true;
                }

            }

            // Checked after any increment, so the tap that reaches the owned count also tints the
            // quantity red and disables the plus button.
            if (soluongItemThayDoi == soluongItemSoHuu)
            {
                renderItem.material.color = new Color32(223, 5, 10, 255);
                spriteButtonThem.spriteId = 58;
                colliderButton.enabled = false;
            }
        }
        else if (gesture.pickedObject == btnBot)//bớt
        {
            // With a nonzero khoiLuongItem the total equals khoiLuongGoc only at a quantity of 1,
            // so this check and the one below both keep the quantity from going under 1.
            if (tongKhoiLuong != khoiLuongGoc)
            {
                if (soluongItemThayDoi > 1)
                {
                    // Going below the owned count makes the plus button usable again and clears
                    // the red quantity tint.
                    spriteButtonThem.spriteId = 21;
                    colliderButton.enabled = true;

                    soluongItemThayDoi--;
                    renderItem.material.color = new Color32(225, 225, 225, 255);
                    txtSoluongItem.text = soluongItemThayDoi.ToString();
                    tongKhoiLuong -= khoiLuongItem;
                    textInformation.text = Common.nameRoom + ":" + tongKhoiLuong + "/20";
                    // Taking one away can still leave the total above 20, in which case accept
                    // stays disabled.
                    if (tongKhoiLuong > 20)
                    {
                        renTextInformation.material.color = new Color32(223, 5, 10, 255);
                        collider.enabled = false;
                        ControlSound.instance.PlaySoundQuaKhoiLuong();
                        spriteButtonNuoi.spriteId = 17;

                    }
                    else
                    {
                        ControlSound.instance.PlaySoundButtonClickOther();
                        renTextInformation.material.color = new Color32(225, 225, 225, 255);
                        spriteButtonNuoi.spriteId = 6;
                        collider.enabled = true;
                    }
                }
            }
        }
   
	}

	#endregion

	/// <summary>
	/// Fills the panel for item _idItem in room Common.idRoomTemp, which the caller must set first.
	/// ElementAt(0) throws if GetItem returns no row for _idItem.
	/// </summary>
	public void ShowDialog(int _idItem, string _nameItem, int _spriteID)
	{
        textNameRoom.text = Common.nameRoom;
		textNameItem.text = _nameItem;
		spriteItem.spriteId = _spriteID;
		idItem = _idItem;

        // Items already placed in the room. A separate local ieItem is used here, leaving the
        // field for the accept handler.
        IEnumerable<NuoiMoc> ieNuoiMoc = Common.ds.GetNuoiMoc(Common.idRoomTemp);
        IEnumerable<Item> ieItem = Common.ds.GetItem(_idItem);

        // The total starts at one unit of the chosen item.
        tongKhoiLuong = ieItem.ElementAt(0).KhoiLuong;
        khoiLuongItem = ieItem.ElementAt(0).KhoiLuong;
        soluongItemSoHuu = ieItem.ElementAt(0).HasItem;

        // Example: the room holds items with KhoiLuong 5 and 8 and the chosen item has 4, so the
        // total is 17, shown as name:17/20, and accept stays enabled.
        foreach (NuoiMoc i in ieNuoiMoc)
        {
            ieItem = Common.ds.GetItem(i.IdItem);
            foreach (Item j in ieItem)
            {
                tongKhoiLuong += j.KhoiLuong;
            }
        }
        // Saved before the text is replaced so that exit or Escape can restore it.
        saveText = textInformation.text.ToString();


        textInformation.text = Common.nameRoom + ":" + tongKhoiLuong + "/20";
        khoiLuongGoc = tongKhoiLuong;
        if (tongKhoiLuong > 20)
        {
            renTextInformation.material.color = new Color32(223, 5, 10, 255);
            collider.enabled = false;
            ControlSound.instance.PlaySoundQuaKhoiLuong();
            spriteButtonNuoi.spriteId = 17;
        }
        else
        {
            spriteButtonNuoi.spriteId = 6;
            collider.enabled = true;
        }

        // The quantity is 1 here after OnEnable, so an item owned only once starts with the plus
        // button disabled.
        if (soluongItemThayDoi == soluongItemSoHuu)
        {
            renderItem.material.color = new Color32(223, 5, 10, 255);
            spriteButtonThem.spriteId = 58;
            colliderButton.enabled = false;
        }
        else
        {
            renderItem.material.color = new Color32(255, 255, 255, 255);
            spriteButtonThem.spriteId = 21;
            colliderButton.enabled = true;
        }

        txtSoluongItem.text = soluongItemThayDoi.ToString();
    }
}
