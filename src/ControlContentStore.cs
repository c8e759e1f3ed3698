/*
 * Runs a two-tab store panel. The first tab is a paged row of items and the second is a list of
 * support items. LoadData fills their counts and sprites from Common.ds, and a touch on an item
 * opens the confirm, support or empty-stock dialog, or stages the item for a room. OnEnable
 * subscribes to EasyTouch touch events, and OnDisable and OnDestroy remove them. LoadData must run
 * before any item touch, because On_TouchUp searches the index lists it builds. On_TouchStart
 * switches tabs, steps the page number, closes the panel or loads the Loading scene. On_TouchUp
 * acts on item picks and then, on the first tab, tweens the content to the current page, with
 * flags and room colliders shared through the static Common class.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using DG.Tweening;

/// <summary>
/// Unity component whose public fields are scene references. For the first tab, index i in
/// listItem, listCountItem, listContentCountItem and listTextCountItem refers to the same item
/// slot, and the support lists pair up the same way.
/// </summary>
public class ControlContentStore : BasePlay {
    public GameObject objContent;
    public GameObject objContentHoTro;
    public GameObject objDialogConfirm;
    public GameObject objDialogItemHotro;
    public GameObject objCancel;
    public GameObject objTab_1;
    public GameObject objTap_2;
    public GameObject objShowItemHoTro;
    public GameObject objNonItemNuoi;
    public GameObject btnNext;
    public GameObject btnBack;
    public GameObject btnShowShop;
    public List<GameObject> listItem;
    public List<GameObject> listItemHoTro;
    public List<GameObject> listDoTuongThich;
    public List<GameObject> listContentCountItem;
    public List<GameObject> listContentCountItemHoTro;
    public List<GameObject> listCountItem;
    public List<GameObject> listCountItemHoTro;
    public GameObject dialogKhongItem;
    public GameObject objSrollMenu;
    public GameObject objDialogItemHoTro;
    public GameObject scrollMenu;

    private BoxCollider2D boxMenu;
    private ControlSrollMenu controlScrollMenu;
    /// <summary>
    /// listSprite holds the sprite of each listDoTuongThich icon, in the same order. ShowStore sets
    /// these sprites by row position.
    /// </summary>
    private List<tk2dSprite> listSprite;
    private List<tk2dSprite> listSpriteHoTro;
    private List<tk2dSprite> listTk2dTextureItem;
    private List<tk2dSprite> listTk2dTextureItemHoTro;
    private List<tk2dSpriteAnimator> listAnimFace;
    private List<TextMesh> listTextCountItem;
    private List<TextMesh> listTextCountItemHoTro;
    private List<Transform> listTransFromCountItem;
    /// <summary>
    /// Filled by ShowStore. On_TouchUp declares a local with the same name, which hides this field
    /// inside that block.
    /// </summary>
    private IEnumerable<DoTuongThich> ieDoTuongThich;
    private IEnumerable<NuoiMoc> ieNuoiMoc;
    private ControlDialogXacNhan classDialogConfirm;
    private ControlDialogHotro ctrDialogHoTro;
    private ControlDialogUseItemHoTro controlDialogShowHoTro;
    private Transform transfromContent;
    private Transform transfromContentSP;
    /// <summary>
    /// Rebuilt by each LoadData call from slot positions, split into count &gt; 0 (hasItem) and
    /// count == 0 (hasNoItem). A row with a negative count lands in neither list, so a touch on
    /// that slot matches nothing.
    /// </summary>
    private List<int> hasItem;
    private List<int> hasItemSupport;
    private List<int> hasNoItem;
    private List<int> hasNoItemSP;
    /// <summary>
    /// LoadData reads position i of each array for item slot i. Both arrays have 16 entries, so at
    /// most 16 item rows can be handled.
    /// </summary>
    int[] spriteIDHasItem = new int[] {11,13,21,14,30,15,18,28,19,17,20,32,16,29,33,31};
    int[] spriteIDNoItem = new int[] {50,43,40,49,46,48,42,41,47,44,45,37,38,6,7,39};
    private BoxCollider2D boxTap_1;
    private BoxCollider2D boxTap_2;
    private tk2dSprite spriteTap_1;
    private tk2dSprite spriteTap_2;
    private Transform transformTap_1;
    private Transform transformTap_2;
    /// <summary>
    /// Current page of the first tab, kept between 1 and 7 by the Next and Back handlers.
    /// On_TouchUp turns it into a content position.
    /// </summary>
    private int sttItem;
    /// <summary>
    /// Chooses between two modes. When true, the panel shows compatibility icons and a touched item
    /// opens the confirm dialog. When false, a touched item is staged in Common for placing in a
    /// room.
    /// </summary>
    public bool clickRoom;
    /// <summary>
    /// Active tab: 1 for items, 2 for support items. Only tab 1 pages.
    /// </summary>
    private int numTap;
    /// <summary>
    /// Filled by GetInformation. The name and time lists get one entry per Item returned for a
    /// NuoiMoc row, and the date list gets one entry per NuoiMoc row.
    /// </summary>
    private List<DateTime> listDateTime;
    private List<string> listStringNameItem;
    private List<string> listStringThoiGian;

    void Awake() {
        listSprite = new List<tk2dSprite>();
        listAnimFace = new List<tk2dSpriteAnimator>();
        listTk2dTextureItem = new List<tk2dSprite>();
        listTk2dTextureItemHoTro = new List<tk2dSprite>();
        listTransFromCountItem = new List<Transform>();
        listTextCountItem = new List<TextMesh>();
        listTextCountItemHoTro = new List<TextMesh>();
        listDateTime = new List<DateTime>();
        boxMenu = scrollMenu.GetComponent<BoxCollider2D>();
        for(int i = 0; i < listDoTuongThich.Count; i++) {
            listSprite.Add(listDoTuongThich[i].GetComponent<tk2dSprite>());
        }
        // Common.listFace must already be filled when Awake runs. listAnimFace[k] is the animator
        // of listFace[k].
        for (int i = 0; i < Common.listFace.Count ; i++) {
            listAnimFace.Add(Common.listFace[i].GetComponent<tk2dSpriteAnimator>());
        }
        transfromContent = objContent.transform;
        transfromContentSP = objContentHoTro.transform;
        classDialogConfirm = objDialogConfirm.GetComponent<ControlDialogXacNhan>();
        AddListTk2dTextMesh(listTextCountItem, listCountItem);
        AddListTk2dTextMesh(listTextCountItemHoTro, listCountItemHoTro);
        // The bound is listSprite.Count, which comes from listDoTuongThich, so listItem needs at
        // least that many entries.
        for (int i = 0; i < listSprite.Count; i++) {
            listTk2dTextureItem.Add(listItem[i].GetComponent<tk2dSprite>());
        }
        for (int i = 0; i < listItemHoTro.Count; i++) {
            listTk2dTextureItemHoTro.Add(listItemHoTro[i].GetComponent<tk2dSprite>());
        }
        controlScrollMenu = objSrollMenu.GetComponent<ControlSrollMenu>();
        for (int i = 0; i < listCountItem.Count; i++) {
            listTransFromCountItem.Add(listCountItem[i].transform);
        }
        boxTap_1 = objTab_1.GetComponent<BoxCollider2D>();
        boxTap_2 = objTap_2.GetComponent<BoxCollider2D>();
        spriteTap_1 = objTab_1.GetComponent<tk2dSprite>();
        spriteTap_2 = objTap_2.GetComponent<tk2dSprite>();
        // transformTap_1 and transfromContent are the same transform, as are transformTap_2 and
        // transfromContentSP.
        transformTap_1 = objContent.transform;
        transformTap_2 = objContentHoTro.transform;
        ctrDialogHoTro = objDialogItemHotro.GetComponent<ControlDialogHotro>();
        controlDialogShowHoTro = objShowItemHoTro.GetComponent<ControlDialogUseItemHoTro>();
        listStringNameItem = new List<string>();
        listStringThoiGian = new List<string>();
    }

    /// <summary>
    /// Each opening resets the panel to page 1 of the item row. The scroll menu's collider stays
    /// off while the panel is shown, and OnDisable turns it back on.
    /// </summary>
    void OnEnable() {
        // Subscribing here and unsubscribing in OnDisable keeps handlers from stacking when the
        // panel is opened and closed repeatedly.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
        transfromContent.localPosition = new Vector3(-0.09f, 0, 0);
        transfromContentSP.localPosition = Vector3.zero;
        sttItem = 1;
        btnBack.SetActive(false);
        btnNext.SetActive(true);
        boxMenu.enabled = false;
    }

    void OnDisable() {
        UnsubscribeEvent();
        boxMenu.enabled = true;
    }

    /// <summary>
    /// Puts the panel in the tab 1 state, like a touch on tab 1, but leaves the page buttons and
    /// sttItem as they are.
    /// </summary>
    void SetnatinveIcon() {
        boxTap_1.enabled = false;
        boxTap_2.enabled = true;
        spriteTap_1.spriteId = 39;
        spriteTap_2.spriteId = 40;
        objContent.SetActive(true);
        objContentHoTro.SetActive(false);
        transformTap_1.localPosition = new Vector3(-0.09f, 0, 0);
        numTap = 1;
    }

    /// <summary>
    /// Order matters: the tab is reset and the icons refreshed before the four index lists are
    /// recreated and filled. Until the first call these lists are null.
    /// </summary>
    public void LoadData() {
        SetnatinveIcon();
        SetActiveIconFace();
        IEnumerable<Item> ieItem = Common.ds.GetAllItem();
        IEnumerable<ItemSupport> ieItemHoTro = Common.ds.GetAllItemHoTro();
        int temp = 0;
        hasItem = new List<int>();
        hasItemSupport = new List<int>();
        hasNoItem = new List<int>();
        hasNoItemSP = new List<int>();
        foreach (Item tempItem in ieItem) {
            // A row with a negative count leaves its slot's count objects and sprite untouched.
            if (tempItem.HasItem >= 0) {
                listContentCountItem[temp].SetActive(true);
                listCountItem[temp].SetActive(true);
                listTextCountItem[temp].text = tempItem.HasItem.ToString();
                listTk2dTextureItem[temp].spriteId = spriteIDHasItem[temp];
                if(tempItem.HasItem == 0) {
                    hasNoItem.Add(temp);
                } else {
                    hasItem.Add(temp);
                }
            }
            // Slots at or past Common.level are locked even when they hold stock. For example,
            // with level 3 and two units in the slot at position 4, the slot is first filled and
            // added to hasItem. It is then hidden here and gets the no-item sprite, and
            // On_TouchUp's i+1 <= level test ignores touches on it.
            if(temp >= Common.level) {
                listContentCountItem[temp].SetActive(false);
                listCountItem[temp].SetActive(false);
                listTk2dTextureItem[temp].spriteId = spriteIDNoItem[temp];
            }
            temp++;
        }

        // Support rows have no level lock and no sprite swap; only their counts and index lists
        // are set.
        int tempSP = 0;
        foreach (ItemSupport tempItem in ieItemHoTro) {
            if (tempItem.HasItem >= 0) {
                listContentCountItemHoTro[tempSP].SetActive(true);
                listCountItemHoTro[tempSP].SetActive(true);
                listTextCountItemHoTro[tempSP].text = tempItem.HasItem.ToString();
                if (tempItem.HasItem == 0) {
                    hasNoItemSP.Add(tempSP);
                } else {
                    hasItemSupport.Add(tempSP);
                }
            }
            tempSP++;
        }
    }

    void OnDestroy() {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent() {
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    void Start() {
        boxTap_1.enabled = false;
        spriteTap_1.spriteId = 39;
        spriteTap_2.spriteId = 40;
        numTap = 1;
        btnNext.SetActive(true);
        btnBack.SetActive(false);
    }
    /// <summary>
    /// Uses ieNuoiMoc, which On_TouchUp loads just before calling this. DateTime.Parse with the
    /// invariant culture throws FormatException when a DateEnd value cannot be parsed.
    /// </summary>
    void GetInformation() {
        if(listDateTime.Count > 0) {
            listDateTime.Clear();
        }
        if(listStringNameItem.Count > 0 && listStringThoiGian.Count > 0) {
            listStringNameItem.Clear();
            listStringThoiGian.Clear();
        }
        foreach (NuoiMoc tempNuoiMoc in ieNuoiMoc) {
            IEnumerable<Item> ieTextItem = Common.ds.GetItem(tempNuoiMoc.IdItem);
            foreach (Item tePr in ieTextItem) {
                listStringNameItem.Add(tePr.Name);
                listStringThoiGian.Add(tePr.TimeMinute);
            }
            listDateTime.Add(DateTime.Parse(tempNuoiMoc.DateEnd, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
    /// <summary>
    /// Only one branch acts per touch, chosen by which object was picked. Paging changes only
    /// sttItem here; the move happens in On_TouchUp.
    /// </summary>
    void On_TouchStart(Gesture gesture) {
        if(gesture.pickedObject == objTab_1) {
            ControlSound.instance.PlaySoundButtonClickOther();
            boxTap_1.enabled = false;
            boxTap_2.enabled = true;
            spriteTap_1.spriteId = 39;
            spriteTap_2.spriteId = 40;
            objContent.SetActive(true);
            objContentHoTro.SetActive(false);
            transformTap_1.localPosition = new Vector3(-0.09f, 0, 0);
            numTap = 1;
            btnNext.SetActive(true);
            btnBack.SetActive(false);
            sttItem = 1;
        } else if(gesture.pickedObject == objTap_2) {
            ControlSound.instance.PlaySoundButtonClickOther();
            boxTap_2.enabled = false;
            boxTap_1.enabled = true;
            spriteTap_1.spriteId = 42;
            spriteTap_2.spriteId = 41;
            objContentHoTro.SetActive(true);
            objContent.SetActive(false);
            transformTap_2.localPosition = Vector3.zero;
            numTap = 2;
            btnNext.SetActive(false);
            btnBack.SetActive(false);
        } else if(gesture.pickedObject == objCancel) {
            ControlSound.instance.PlaySoundButtonCancel();
            for (int i = 0; i < Common.listRoom.Count; i++) {
                Common.listControlRoom[i].UpdateRoom();
            }
            this.gameObject.SetActive(false);
            for (int i = 0; i < Common.listColliderRoom.Count; i++) {
                Common.listColliderRoom[i].enabled = true;
                Common.listColliderCoin[i].enabled = true;
            }
            Common.showDialog = false;
            Common.clickBarItem = false;
            Common.txtKLRoom.text = "エリアを選択して下さい";
        } else if(gesture.pickedObject == btnNext) {
            ControlSound.instance.PlaySoundButtonClickOther();
            if(sttItem < 7) {
                sttItem++;
            }
        } else if(gesture.pickedObject == btnBack) {
            ControlSound.instance.PlaySoundButtonClickOther();
            if (sttItem > 1) {
                sttItem--;
            }
        } else if(gesture.pickedObject == btnShowShop) {
            Common.nameScene = "StoreScene";
            Application.LoadLevel("Loading");
        }
    }

    /// <summary>
    /// On tab 2, support slot i maps to support id i + 1. On tab 1, item slot i maps to item id i +
    /// 1.
    /// </summary>
    void On_TouchUp(Gesture gesture) {
        if(numTap == 2) {
            for(int i = 0; i < listItemHoTro.Count; i++) {
                if(gesture.pickedObject == listItemHoTro[i]) {
                    bool status = true;
                    ControlSound.instance.PlaySoundButtonClickItem();
                    // The empty-stock check comes first. When it matches, status stays false and
                    // the dialog branch is skipped. For example, slot 0 with zero count sets
                    // idItemHoTro to 1 and tapStore to 1, then swaps the panel for the empty-stock
                    // dialog.
                    for (int j = 0; j < hasNoItemSP.Count; j++) {
                        if (hasNoItemSP[j] == i) {
                            dialogKhongItem.SetActive(true);
                            this.gameObject.SetActive(false);
                            Common.idItemHoTro = i + 1;
                            Common.tapStore = 1;
                            status = false;
                            break;
                        }
                    }
                    if (status) {
                        for (int z = 0; z < hasItemSupport.Count; z++) {
                            if (hasItemSupport[z] == i) {
                                Common.idItemHoTro = i + 1;
                                objDialogItemHotro.SetActive(true);
                                IEnumerable<ItemSupport> ieChildItem = Common.ds.GetItemSupport(i + 1);
                                // ElementAt(0) throws when GetItemSupport returns no rows for this
                                // id.
                                ctrDialogHoTro.SetContentDialog(ieChildItem.ElementAt(0).Name, ieChildItem.ElementAt(0).SpriteID);
                                Common.showDialogItemHoTro = true;
                                Common.showDialog = false;
                                objDialogItemHotro.SetActive(false);
                                // Deactivating the panel runs OnDisable at once and unsubscribes
                                // these handlers, but the rest of this call still executes.
                                this.gameObject.SetActive(false);
                                if (Common.typeClickItem) {
                                    // The NuoiMoc rows come from Common.idRoomTemp. When
                                    // checkIeNuoiMoc returns true, only objNonItemNuoi is shown.
                                    // Otherwise GetInformation must fill the lists before they are
                                    // handed to the dialog, and the timer starts after that.
                                    ieNuoiMoc = Common.ds.GetNuoiMoc(Common.idRoomTemp);
                                    bool check = checkIeNuoiMoc(ieNuoiMoc);
                                    if (check) {
                                        objNonItemNuoi.SetActive(true);
                                    } else {
                                        objShowItemHoTro.SetActive(true);
                                        GetInformation();
                                        controlDialogShowHoTro.SetContentDialogChild(listStringNameItem,
                                                                                      listStringThoiGian,
                                                                                      listDateTime,
                                                                                      ieNuoiMoc);
                                        controlDialogShowHoTro.StartUpdateTimeChild();
                                    }
                                } else {
                                    // When Common.typeClickItem is false, the room and coin
                                    // colliders and the arrow markers are turned back on for every
                                    // room index.
                                    for (int j = 0; j < Common.listColliderRoom.Count; j++) {
                                        Common.listColliderRoom[j].enabled = true;
                                        Common.listColliderCoin[j].enabled = true;
                                        Common.listMuiTen[j].SetActive(true);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        } else {
            if (clickRoom) {
                bool status = true;
                for (int i = 0; i < listItem.Count; i++) {
                    // A touch counts only on an unlocked slot: with level 3, slots 0 to 2.
                    if (gesture.pickedObject == listItem[i] && i+1 <= Common.level) {
                        ControlSound.instance.PlaySoundButtonClickItem();
                        for (int j = 0; j < hasNoItem.Count; j++) {
                            if (hasNoItem[j] == i) {
                                dialogKhongItem.SetActive(true);
                                this.gameObject.SetActive(false);
                                Common.tapStore = 0;
                                status = false;
                                break;
                            }
                        }
                        if (status) {
                            for (int k = 0; k < hasItem.Count; k++) {
                                if (hasItem[k] == i) {
                                    IEnumerable<Item> ieChildItem = Common.ds.GetItem(i + 1);
                                    objDialogConfirm.SetActive(true);
                                    // ShowDialog runs once per returned row, so with several rows
                                    // the last one is what the dialog ends up with.
                                    foreach (Item textItem in ieChildItem) {
                                        classDialogConfirm.ShowDialog(textItem.Id, textItem.Name, textItem.SpriteID);
                                    }
                                    this.gameObject.SetActive(false);
                                    break;
                                }
                            }
                        }
                    }
                }
            } else {
                // In this mode an empty slot still shows the empty-stock dialog, and tapStore 0
                // marks that it came from tab 1.
                bool status = true;
                for (int i = 0; i < listItem.Count; i++) {
                    if (gesture.pickedObject == listItem[i] && i+1 <= Common.level) {
                        ControlSound.instance.PlaySoundButtonClickItem();
                        for (int j = 0; j < hasNoItem.Count; j++) {
                            if (hasNoItem[j] == i) {
                                dialogKhongItem.SetActive(true);
                                this.gameObject.SetActive(false);
                                Common.tapStore = 0;
                                status = true;
                                break;
                            }
                        }
                        if (status) {
                            for (int k = 0; k < hasItem.Count; k++) {
                                if (hasItem[k] == i) {
                                    IEnumerable<Item> ieChildItem = Common.ds.GetItem(i + 1);
                                    // When GetItem returns several rows, the last row's id, name
                                    // and sprite are the ones left in Common.
                                    foreach (Item tempItem in ieChildItem) {
                                        Common.idItemBuy = tempItem.Id;
                                        Common.nameItemBuy = tempItem.Name;
                                        Common.spriteItemBuy = tempItem.SpriteID;
                                    }
                                    IEnumerable<DoTuongThich> ieDoTuongThich = Common.ds.GetDoTuongThichRoom(i + 1);
                                    int temp = 0;
                                    // The face object and arrow are picked by IdRoom - 1, but the
                                    // animator by row position temp. The two coincide only when
                                    // rows come in room order starting at 1.
                                    foreach (DoTuongThich tempState in ieDoTuongThich) {
                                        Common.listFace[tempState.IdRoom - 1].SetActive(true);
                                        Common.listMuiTen[tempState.IdRoom - 1].SetActive(false);
                                        // The bands are 0 to 30, 40 to 60 and 70 to 100. A value
                                        // such as 35 or 65 matches none, and that animator keeps
                                        // its current clip.
                                        if (tempState.PhanTramTuongThich >= 0 && tempState.PhanTramTuongThich <= 30) {
                                            listAnimFace[temp].Play("animCry");
                                        } else if (tempState.PhanTramTuongThich >= 40 && tempState.PhanTramTuongThich <= 60) {
                                            listAnimFace[temp].Play("animFunny");
                                        } else if (tempState.PhanTramTuongThich >= 70 && tempState.PhanTramTuongThich <= 100) {
                                            listAnimFace[temp].Play("animHappy");
                                        }
                                        temp++;
                                    }
                                    for (int z = 0; z < Common.listColliderRoom.Count; z++) {
                                        Common.listColliderRoom[z].enabled = true;
                                        Common.listColliderCoin[z].enabled = true;
                                    }
                                    // Sets statusTouch on the scroll menu and closes the panel
                                    // with Common.showDialog cleared.
                                    controlScrollMenu.statusTouch = true;
                                    this.gameObject.SetActive(false);
                                    Common.showDialog = false;
                                    break;
                                }
                            }
                        }
                    } 
                }
            }
        }

        // Runs after every touch-up on tab 1, not only on the page buttons, and tweens the content
        // to sttItem's page over 0.2 seconds. For example, after two Next presses sttItem is 3, so
        // the content moves to x = -6.73 with both buttons shown. Page 1 hides Back and page 7
        // hides Next.
        if(numTap == 1) {
            switch(sttItem) {
                case 1:
                    transfromContent.DOLocalMoveX(-0.09f, 0.2f).SetEase(Ease.Linear);
                    btnNext.SetActive(true);
                    btnBack.SetActive(false);
                    break;
                case 2:
                    transfromContent.DOLocalMoveX(-3.51f, 0.2f).SetEase(Ease.Linear);
                    btnBack.SetActive(true);
                    btnNext.SetActive(true);
                    break;
                case 3:
                    transfromContent.DOLocalMoveX(-6.73f, 0.2f).SetEase(Ease.Linear);
                    btnBack.SetActive(true);
                    btnNext.SetActive(true);
                    break;
                case 4:
                    transfromContent.DOLocalMoveX(-10.39f, 0.2f).SetEase(Ease.Linear);
                    btnBack.SetActive(true);
                    btnNext.SetActive(true);
                    break;
                case 5:
                    transfromContent.DOLocalMoveX(-13.54f, 0.2f).SetEase(Ease.Linear);
                    btnBack.SetActive(true);
                    btnNext.SetActive(true);
                    break;
                case 6:
                    transfromContent.DOLocalMoveX(-17.08f, 0.2f).SetEase(Ease.Linear);
                    btnBack.SetActive(true);
                    btnNext.SetActive(true);
                    break;
                case 7:
                    transfromContent.DOLocalMoveX(-20.45f, 0.2f).SetEase(Ease.Linear);
                    btnBack.SetActive(true);
                    btnNext.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Also called from LoadData. When clickRoom is true, the icons are shown and refreshed through
    /// ShowStore; otherwise they are hidden.
    /// </summary>
    public void SetActiveIconFace() {
        if (clickRoom) {
            for (int i = 0; i < listDoTuongThich.Count; i++) {
                listDoTuongThich[i].SetActive(true);
            }
            ShowStore();
        } else {
            for (int i = 0; i < listDoTuongThich.Count; i++) {
                listDoTuongThich[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Reads the rows for Common.idRoom. i indexes listSprite, so there can be no more rows than
    /// listDoTuongThich entries.
    /// </summary>
    public void ShowStore() {
        ieDoTuongThich = Common.ds.GetDoTuongThich(Common.idRoom);
        int i = 0;
        foreach (DoTuongThich tempDotuongThich in ieDoTuongThich) {
            // Same three bands as the face animation. As there, i advances for every row, so an
            // out-of-band row leaves its own slot unchanged.
            if (tempDotuongThich.PhanTramTuongThich >= 0 && tempDotuongThich.PhanTramTuongThich <= 30) {
                listSprite[i].spriteId = 25;
            } else if (tempDotuongThich.PhanTramTuongThich >= 40 && tempDotuongThich.PhanTramTuongThich <= 60) {
                listSprite[i].spriteId = 23;
            } else if (tempDotuongThich.PhanTramTuongThich >= 70 && tempDotuongThich.PhanTramTuongThich <= 100) {
                listSprite[i].spriteId = 24;
            }
            i++;
        }
    }

    /// <summary>
    /// Escape does what the Cancel touch does, except that it leaves Common.txtKLRoom unchanged.
    /// Update runs only while the panel is active.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ControlSound.instance.PlaySoundButtonCancel();
            for (int i = 0; i < Common.listRoom.Count; i++) {
                Common.listControlRoom[i].UpdateRoom();
            }
            this.gameObject.SetActive(false);
            for (int i = 0; i < Common.listColliderRoom.Count; i++) {
                Common.listColliderRoom[i].enabled = true;
                Common.listColliderCoin[i].enabled = true;
            }
            Common.showDialog = false;
            Common.clickBarItem = false;
        }
    }
}
