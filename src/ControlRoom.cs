/*
 * Manages one room: it loads that room's NuoiMoc rows from Common.ds, opens the right dialog on a
 * double tap, and runs the harvest that turns finished rows into MushRoom results.
 * LoadContentDialog rebuilds item names, TimeMinute strings, end dates and the KhoiLuong total.
 * CheckThuHoach marks rows whose DateEnd has passed and shows the notice object. A first tap
 * pulses the room image; a second opens the HoTro, confirm or normal dialog depending on shared
 * Common flags and cancels every room's harvest check until a dialog calls UpdateRoom. Tapping the
 * notice opens the harvest dialog, whose button rolls each finished row, writes the results and
 * loads the result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using DG.Tweening;

public class ControlRoom : BasePlay
{
    public GameObject objDialog;
    public GameObject objDialogHoTro;
    public GameObject objDialogKhongItem;
    public GameObject objThongBaoNuoiMoc;  
    public GameObject objDialogThuHoach;
    public GameObject objDialogXacNhanMuaItem;
    public GameObject objBtnThuThap;
    public GameObject objBtnThuThap_2;
    public GameObject objEffectThuHoach;
    public GameObject objTextInforRoom;
    public GameObject objHinhAnhCanPhong;

    public List<GameObject> listItemDialog;
    /// <summary>
    /// Rooms whose click counter is reset to 0 when this room takes a first tap.
    /// </summary>
    public List<GameObject> listRoom;
    public List<GameObject> listThoGianItemDialog;
    public int idRoom;
    public int spriteID;
    public int spriteIDClick;
    public bool itemClick;

    private IEnumerable<Room> ieRoom;
    private IEnumerable<NuoiMoc> ieNuoiMoc;
    private IEnumerable<Item> ieItem;
    private TextMesh txtInforRoom;


    private List<ControlRoom> listThisControlRoom;
    private List<TextMesh> listTextContentItemDialog;
    private List<TextMesh> listTextThoiGian;
    /// <summary>
    /// Filled in step: one name and one TimeMinute per Item, and one DateTime per NuoiMoc row, so
    /// the lists line up by index only when each row has exactly one Item.
    /// </summary>
    private List<string> listStringNameItem;
    private List<string> listStringThoiGian;
    public GameObject objColliderRoom;
    private ControlColliderRoom controlColliderRoom;

	private List<DateTime> listDateTime;

    private DateTime dataTimeNow;

	private ControlDialog controlDialog;

    private ControlDialogUseItemHoTro controlDialogHoTro;

    private ControlDialogThuThap controlDialogThuThap; 

    private ControlDialogXacNhan controlDialogXacNhan;

    private DataService ds;
    /// <summary>
    /// Set from checkIeNuoiMoc in LoadContentDialog; when true, the row loop and the harvest check
    /// are skipped.
    /// </summary>
    private bool isNull;

    /// <summary>
    /// Sum of KhoiLuong over the room's items, shown against 20.
    /// </summary>
    private int tongKhoiLuong;

    /// <summary>
    /// Tap state: 0 means not selected, and 1 means selected and pulsing so the next tap opens a
    /// dialog. It is public so other rooms can reset it.
    /// </summary>
    public int click;

    /// <summary>
    /// Transform of the room image, which is the target of the pulse tweens.
    /// </summary>
    private Transform thisTransfrom;

    void Awake()
    {
		// Every room's Awake sets the shared temporary room id to 0.
		Common.idRoomTemp = 0;
        
        objDialog.SetActive(false);        
        objDialogThuHoach.SetActive(false);
         
		controlDialog = objDialog.GetComponent<ControlDialog>();
        controlDialogHoTro = objDialogHoTro.GetComponent<ControlDialogUseItemHoTro>();
        controlDialogThuThap = objDialogThuHoach.GetComponent<ControlDialogThuThap>();
        controlDialogXacNhan = objDialogXacNhanMuaItem.GetComponent<ControlDialogXacNhan>();

		listTextContentItemDialog = new List<TextMesh> ();
        listThisControlRoom = new List<ControlRoom>();
        listTextThoiGian = new List<TextMesh>();

        
		for(int i = 0; i < listItemDialog.Count; i++)
        {
			listTextContentItemDialog.Add(listItemDialog[i].GetComponent<TextMesh>());
        }

        for (int i = 0; i < listThoGianItemDialog.Count; i++)
        {
            listTextThoiGian.Add(listThoGianItemDialog[i].GetComponent<TextMesh>());
        }

        for (int i = 0; i < listRoom.Count; i++)
        {
            listThisControlRoom.Add(listRoom[i].GetComponent<ControlRoom>());
        }

		listStringNameItem = new List<string> ();
        listStringThoiGian = new List<string>();
        controlColliderRoom = objColliderRoom.GetComponent<ControlColliderRoom>();

        listDateTime = new List<DateTime>();

        txtInforRoom = objTextInforRoom.GetComponent<TextMesh>();

        thisTransfrom = objHinhAnhCanPhong.transform;
    }

    /// <summary>
    /// Rebuilds the lists and the total from the database for _idRoom; callers read isNull
    /// afterwards to decide whether to check harvests.
    /// </summary>
    public void LoadContentDialog(int _idRoom)
    {
        tongKhoiLuong = 0;
        ieNuoiMoc = Common.ds.GetNuoiMoc(_idRoom);
        

        // Names and times are always added together, so clearing them only when both are non-empty
        // clears both or neither.
        if (listStringNameItem.Count > 0 && listStringThoiGian.Count > 0)
        {
            listStringNameItem.Clear();
            listStringThoiGian.Clear();
        }

        if (listDateTime.Count > 0)
        {
            listDateTime.Clear();
        }

        isNull = checkIeNuoiMoc(ieNuoiMoc);

		if (!isNull)
        {			
			foreach (NuoiMoc nuoiMoc in ieNuoiMoc) 
			{
                // DateEnd is stored month first (MM/dd/yyyy) and read back that way, whatever the
                // device's culture.
                listDateTime.Add(DateTime.Parse(nuoiMoc.DateEnd, System.Globalization.CultureInfo.InvariantCulture));
                ieItem = Common.ds.GetItem(nuoiMoc.IdItem);
				foreach (Item item in ieItem) 
				{					
					listStringNameItem.Add(item.Name);
					listStringThoiGian.Add(item.TimeMinute);
                    tongKhoiLuong += item.KhoiLuong;
                }
			}
		} 
	}

	// Use this for initialization
	void Start()
	{
		// Each room's Start clears showDialog.
		Common.showDialog = false;
		LoadContentDialog (idRoom);
		if (!isNull) 
		{
			CheckThuHoach (ieNuoiMoc);
		}
        click = 0;
	}
	/// <summary>
	/// Called by the dialogs when they close: reload, cancel any pending invoke, and recheck.
	/// </summary>
	public void UpdateRoom(){
        LoadContentDialog(idRoom);
        CancelCheckThuHoach();
        if (!isNull)
        {
            CheckThuHoach(ieNuoiMoc);
        }
    }
	public void ClearText(){
		listStringNameItem.Clear ();
		listStringThoiGian.Clear ();
		objThongBaoNuoiMoc.SetActive (false);
	}

	/// <summary>
	/// Cancels only those CheckThuHoach calls scheduled with Invoke on this component.
	/// </summary>
	public void CancelCheckThuHoach(){
		CancelInvoke ("CheckThuHoach");
	}

	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
    }

	void OnDisable()
	{
		UnsubscribeEvent ();
	}

	void OnDestroy()
	{
		UnsubscribeEvent ();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
    }


    /// <summary>
    /// With _loop set, scaling back to 1 chains ZoomInButton, which scales to 1.03 and calls this
    /// again. The result is an endless 0.3 second pulse until DOPause stops it.
    /// </summary>
    void ZoomOutButton(bool _loop){
		if (_loop) {
			thisTransfrom.DOScale (1f, 0.3f).OnComplete (ZoomInButton);	
		} else {
			thisTransfrom.DOScale (1f, 0.3f);
		}
	}

	void ZoomInButton(){
		thisTransfrom.DOScale (1.03f, 0.3f).OnComplete (()=>
			{
				ZoomOutButton(true);
			});
	}

	#region Event EasyTouchEvent
	void On_TouchUp(Gesture gesture)
    {      
        // Taps on this room are ignored while seeAround, showMenu or showDebugPlay is set.
        if (gesture.pickedObject == gameObject && !Common.seeAround && !Common.showMenu && !Common.showDebugPlay)
        {
            // First tap: start the pulse and reset click on every room in listRoom.
            if (click == 0)
            {
                click = 1;

				thisTransfrom.DOScale (1.03f, 0.3f).OnComplete(()=>
					{
						ZoomOutButton(true);
					});
				for(int i=0;i<listThisControlRoom.Count; i++){
					listThisControlRoom [i].click = 0;
				}
            }
            else if (click == 1)
            {
                // Second tap: stop the pulse, disable the room colliders and open a dialog.
                click = 0;
				thisTransfrom.DOPause ();
				thisTransfrom.DOScale (1f, 0.3f);

                controlColliderRoom.DisableAllCollider();

				// HoTro mode opens the HoTro dialog only when typeClickItem is false; otherwise
				// the second tap just stops the pulse.
				if (Common.showDialogItemHoTro)
				{
					if (!Common.typeClickItem)
					{
						Common.idRoomTemp = idRoom;
						Common.showDialogItemHoTro = false;
						Common.showDialog = true;
						for (int i = 0; i < Common.listMuiTen.Count; i++)
						{
							Common.listMuiTen[i].SetActive(false);
						}
						// A room with no items gets the empty dialog instead.
						if (listStringNameItem.Count == 0)
						{
							objDialogKhongItem.SetActive(true);
						}
						else
						{	
							Common.nameRoom = GetRoomDialogExitsItem(Common.ds , idRoom);

							objDialogHoTro.SetActive(true);
							// Reloaded right before the lists are handed over, so they reflect the
							// database at this moment.
							LoadContentDialog(idRoom);
							controlDialogHoTro.SetContentDialogChild(listStringNameItem, listStringThoiGian, listDateTime, ieNuoiMoc);

							if (!isNull)
							{
								controlDialogHoTro.StartUpdateTimeChild();
							}
							// Harvest checks stay cancelled in every room while the dialog is
							// open; UpdateRoom restarts them when it closes.
							for (int i = 0; i < Common.listControlRoom.Count; i++)
							{
								Common.listControlRoom[i].CancelCheckThuHoach();
							}
						}
					}
				}
				else
				{
					if (!Common.showDialog)
					{			
						Common.idRoomTemp = idRoom;
						// Loops over listRoom.Count but indexes listMuiTen, so the two shared
						// lists must match in length.
						for (int i = 0; i < Common.listRoom.Count; i++)
						{
							Common.listMuiTen[i].SetActive(false);
						}
						for(int i = 0; i < Common.listHoaThuThap.Count; i++)
						{
							Common.listHoaThuThap[i].SetActive(false);
						}

                        Common.nameRoom = GetRoomDialogExitsItem(Common.ds, idRoom);

                        // A pending item from the bar opens the confirm panel. The panel is
                        // activated before ShowDialog so that its Awake and OnEnable run first.
                        if (Common.clickBarItem)
                        {
                            for(int i=0;i<Common.listFace.Count;i++)
                            {
                                    Common.listFace[i].SetActive(false);
                            }
                            Common.idRoom = idRoom;
							Common.showDialog = true;
							Common.clickBarItem = false;
                            objDialogXacNhanMuaItem.SetActive(true);
                            controlDialogXacNhan.ShowDialog(Common.idItemBuy,Common.nameItemBuy, Common.spriteItemBuy);
                        }
                        else
                        {
                            Common.showDialog = true;
                            objDialog.SetActive(true);
                            Common.idRoom = idRoom;
                            // The normal room dialog receives the same lists built by
                            // LoadContentDialog.
                            controlDialog.SetContentDialog(listStringNameItem, listStringThoiGian, listDateTime, ieNuoiMoc);
							txtInforRoom.text = Common.nameRoom + ":" + tongKhoiLuong + "/20"; 
                            if (!isNull)
                            {
                                controlDialog.StartUpdateTime();
                            }
                        }
						for (int i = 0; i < Common.listControlRoom.Count; i++)
						{
							Common.listControlRoom[i].CancelCheckThuHoach();
						}
					}
				}
			}
		}
		else if(gesture.pickedObject != gameObject)
		{
            // A touch on another object stops the pulse and deselects. A tap on this room while a
            // blocking flag is set falls through both branches and changes nothing.
            thisTransfrom.DOPause();
            thisTransfrom.DOScale(1f, 0.3f);
            click = 0;
        }
	}

	/// <summary>
	/// The notice object and the harvest buttons are checked on touch start, unlike the room
	/// itself, which reacts on touch up.
	/// </summary>
	void On_TouchStart (Gesture gesture)
    {
        if (gesture.pickedObject == objThongBaoNuoiMoc && !Common.showDialog && !Common.showMenu && !Common.showDebugPlay)
        {			
			ControlSound.instance.PlaySoundButtonClickEffect ();
            // The notice's tag picks Common.idRoomTemp from 1 to 5, and an unmatched tag leaves it
            // unchanged. The harvest button below acts only in the room whose idRoom equals this
            // value, so tags and room ids must agree.
            if(objThongBaoNuoiMoc.tag == "effect_giuong")
            {
                Common.idRoomTemp = 1;
            }else if(objThongBaoNuoiMoc.tag == "effect_ban")
            {
                Common.idRoomTemp = 2;
            }
            else
			if (objThongBaoNuoiMoc.tag == "effect_tham")
			{
				Common.idRoomTemp = 3;
			}
			else
			if (objThongBaoNuoiMoc.tag == "effect_tu")
			{
				Common.idRoomTemp = 4;
			}
			else
			if (objThongBaoNuoiMoc.tag == "effect_bep")
			{
				Common.idRoomTemp = 5;
			}	
			Common.idRoom = idRoom;
			Common.showDialog = true;
			if (!isNull) 
			{
				controlDialogThuThap.StartUpdateTime();
			}

			Common.nameRoom = GetRoomDialogExitsItem (Common.ds, idRoom);
			objDialogThuHoach.SetActive (true);
            controlDialogThuThap.SetContentDialog(listStringNameItem, listStringThoiGian, idRoom, Common.ds, listDateTime);
            objThongBaoNuoiMoc.SetActive(false);
            // Hides every notice object still showing.
            for (int i = 0; i < Common.listHoaThuThap.Count; i++)
            {
                if (Common.listHoaThuThap[i].activeInHierarchy)
                {
                    Common.listHoaThuThap[i].SetActive(false);
                }
            }

			for (int i = 0; i < Common.listControlRoom.Count; i++)
			{
				Common.listControlRoom[i].CancelCheckThuHoach();
			}
            txtInforRoom.text = Common.nameRoom + ":" + tongKhoiLuong + "/20"; 
		}
        else if (gesture.pickedObject == objBtnThuThap || gesture.pickedObject == objBtnThuThap_2)
        {

			// Every room receives this touch, so only the room matching Common.idRoomTemp, with a
			// dialog open, runs the harvest.
			if (idRoom == Common.idRoomTemp && Common.showDialog)
			{
                ControlSound.instance.PlaySoundButtonClickOK();
                
                Common.soItemThatBai = 0;
				Common.tongNamThu = 0;
				Common.listGetTypeNamMoc.Clear();
                // Fresh query into a local variable, separate from the field filled by
                // LoadContentDialog.
                IEnumerable<NuoiMoc> ieNuoiMoc = Common.ds.GetNuoiMoc(idRoom);
                foreach (NuoiMoc nuoiMoc in ieNuoiMoc)
                {
                    // Only rows with Status 1 are harvested; CheckThuHoach calls
                    // UpdateStatusNuoiMoc for Status 0 rows once their DateEnd has passed.
                    if (nuoiMoc.Status == 1)
                    {                      
                        Common.tongNamThu++;
                        // Looked up for Common.idRoom, which the notice tap set to this room.
                        IEnumerable<DoTuongThich> doTuongThich = Common.ds.DoTuongThich(Common.idRoom, nuoiMoc.IdItem);
                        foreach (DoTuongThich o in doTuongThich)
                        {
                            // Example: PhanTramTuongThich 80 plus BonusRate 30 gives 110, which is
                            // capped to 100.
                            int doTuongThich2 = o.PhanTramTuongThich + nuoiMoc.BonusRate;
                            if (doTuongThich2 >= 100)
                            {
                                doTuongThich2 = 100;
                            }
                            // A nonzero result is kept as a MushRoom id; 0 counts as a failed
                            // item.
                            int random = RandomMushRoom(nuoiMoc.IdItem, doTuongThich2);
                            if (random != 0)
                            {
                                Common.listGetTypeNamMoc.Add(random);
                            }
                            else
                            {
                                Common.soItemThatBai++;
                            }
                        }
                        // The row is removed whether its roll succeeded or failed.
                        RemoveNuoiMoc(Common.ds, nuoiMoc.Id, Common.idRoom);
                    }

                }

                // The database writes for results, and Common.win, happen only when at least one
                // roll succeeded.
                if (Common.listGetTypeNamMoc.Count > 0)
                {
                    Common.listIdNewMushroomGet.Clear();
                    Common.listMushroomGet.Clear();
					Common.listMaxKL.Clear ();
                    for (int i = 0; i < Common.listGetTypeNamMoc.Count; i++)
                    {
                        IEnumerable<MushRoom> ieMushrRoom = Common.ds.GetAllMushRoomID(Common.listGetTypeNamMoc[i]);
                        // ElementAt(0) requires a MushRoom row for every id the roll returns.
                        MushRoom MushroomGet = ieMushrRoom.ElementAt(0);
                        //khối lượng món nấm 
                        int nhomNam = NhomNam(Common.listGetTypeNamMoc[i]);
						int max = CalculateKhoiLuong(nhomNam);
						int updateSoLuong = MushroomGet.SoLuong + 1;
						Common.ds.CreateHasMushRoom(Common.listGetTypeNamMoc[i], max);

						// SoLuong 0 means this MushRoom has not been obtained yet, so it is
						// recorded as new.
						if (MushroomGet.SoLuong == 0)//tao nam moi
                        {
                            Common.listIdNewMushroomGet.Add(MushroomGet.Id);
							Common.ds.UpdateKhoiLuongNam(MushroomGet.Id, max,updateSoLuong);						
						}
                        else
                        {
							// Example: a stored KhoiLuong of 40 and a new max of 55 store 55 and
							// add the MushRoom to listMaxKL; a new max of 30 only raises SoLuong
							// by 1.
							if (max > MushroomGet.KhoiLuong) {
								Common.ds.UpdateKhoiLuongNam(MushroomGet.Id, max, updateSoLuong);
								Common.listMaxKL.Add (MushroomGet);
							}
							else 
							{
								Common.ds.UpdateSoLuongNam (MushroomGet.Id, updateSoLuong);
							}
                        }
						// The returned object carries this harvest's value for the result screen,
						// not necessarily the stored one.
						MushroomGet.KhoiLuong = max;
						Common.listMushroomGet.Add(MushroomGet);
					}   
                    //update New
                    for (int i = 0; i < 30; i++)
                    {
                        // Example: with listIdNewMushroomGet holding 3, id 3 is flagged 1 and ids
                        // 1, 2 and 4 to 30 are flagged 2, so flags from earlier harvests are
                        // cleared.
                        if (Common.listIdNewMushroomGet.Exists(id => id == i + 1))
                        {
                            Common.ds.UpdateHasNewNam(i + 1, 1);
                        }
                        else
                        {
                            Common.ds.UpdateHasNewNam(i + 1, 2);
                        }
                    }
					Common.win = true;
				}

                // ShowEffect waits 2 seconds, then stores ResultScene in Common.nameScene for
                // ControlLoading to pick up, and loads the Loading scene.
                StartCoroutine("ShowEffect");
				ControlSound.instance.PlaySoundThuThap ();
				Common.showDialog = false;
				objEffectThuHoach.SetActive (true);
				objDialogThuHoach.SetActive (false);
			}
		}
	}

    IEnumerator ShowEffect(){
        yield return new WaitForSeconds(2f);
        Common.nameScene = "ResultScene";
        Application.LoadLevel("Loading");
    }

	/// <summary>
	/// Harvests nothing itself: it marks Status 0 rows whose DateEnd has passed, and shows the
	/// notice when a row is no longer Status 0.
	/// </summary>
	void CheckThuHoach()
    {        
        // Round-trips the current time through a current-culture string, which drops fractions of
        // a second.
        DateTime curTime = DateTime.Parse(DateTime.Now.ToString());

        foreach (NuoiMoc nuoiMoc in ieNuoiMoc)
        {
            if(nuoiMoc.Status == 0)
            {
                TimeSpan subTime = curTime.Subtract(DateTime.Parse(nuoiMoc.DateEnd, System.Globalization.CultureInfo.InvariantCulture));
                string contains = "-";
                // TimeSpan.ToString starts with a minus sign only for a negative span. Example:
                // DateEnd 10:00 and now 10:05 give 00:05:00, so the row is updated; DateEnd 10:10
                // gives -00:05:00, and the row is left alone.
                bool isContains = subTime.ToString().Contains(contains);

                if (!isContains)
                {
                    UpdateStatusNuoiMoc(Common.ds, nuoiMoc.Id);
                }
            }
            else
            {
                if(!objThongBaoNuoiMoc.activeInHierarchy)
                {
                    objThongBaoNuoiMoc.SetActive(true);
                }
            }
        }
	}

    #endregion
}
