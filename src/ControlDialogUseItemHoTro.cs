/*
 * Shows the current room's rows as targets for a support item, scrolls them with a drag knob, and
 * passes the tapped row to the ControlDialogHotro dialog. SetContentDialogChild fills the rows and
 * locks some of them, depending on Common.idItemHoTro, by turning them pale, disabling their
 * BoxCollider2D and recording their index in listItemNotTap. UpdateShowTimeChild, repeated each
 * second by StartUpdateTimeChild, rewrites the time texts and locks finished rows for item ids 3
 * to 5. After each drag step, Update calls SetTextDialog, which hides rows outside the visible
 * band and toggles their colliders without unlocking locked rows. OnDisable restores colors and
 * colliders for the next opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ControlDialogUseItemHoTro : ControlDialog
{
    public GameObject objFinishDialogHotro;
    private IEnumerable<NuoiMoc> ieNuoiMoc;
    public GameObject objDialogItemHotro;
    private ControlDialogHotro controlHoTro;
    /// <summary>
    /// One BoxCollider2D per listItemDialog entry at the same index; disabling it locks that row
    /// against taps.
    /// </summary>
    public List<BoxCollider2D> listCollier;
    
    #region kéo màn hình scrollbar
    /// <summary>
    /// Knob drag state: the knob transform, the tracked finger, the grab offset and target, and the
    /// position of the last content move.
    /// </summary>
    private Transform transformDiemKeo_sp;
    private int fingerIndex_sp;
    private Vector3 deltaPosition_sp, v_sp;
    private Vector3 vGoc_sp;
    /// <summary>
    /// Scroll ratio from SetContentDialogChild: content moves by -d * dura_sp / 2.4 for a knob move
    /// of d.
    /// </summary>
    private float dura_sp;
    public List<GameObject> listBorder;
    /// <summary>
    /// Saved local border positions that OnEnable restores.
    /// </summary>
    public List<Vector3> listVectorBorder;
    private List<Transform> listTransfromBorder, listTransfromUp;
    private bool down = true;
    private Vector3 gockeo = Vector3.zero;
    private bool up;
    /// <summary>
    /// Indexes of locked rows, whose colliders SetTextDialog leaves disabled. The list is created
    /// only in OnEnable, so the dialog must be enabled before SetContentDialogChild or
    /// UpdateShowTimeChild add to it.
    /// </summary>
    private List<int> listItemNotTap;
    #endregion
    
    private void Awake()
    {
        // Base setup runs first. The caches below follow the index order of listItemDialog,
        // listBorder and listThongBaoUp.
        base.Awake();
        controlHoTro = objDialogItemHotro.GetComponent<ControlDialogHotro>();
        listCollier = new List<BoxCollider2D>();
        listTransfromBorder = new List<Transform>();
        listTransfromUp = new List<Transform>();
        
        for (int i = 0; i < listItemDialog.Count; i++)
        {
            listCollier.Add(listItemDialog[i].GetComponent<BoxCollider2D>());
        }
        
        for (int i = 0; i < listBorder.Count; i++)
        {
            listTransfromBorder.Add(listBorder[i].transform);
        }
        
        for (int i = 0; i < listThongBaoUp.Count; i++)
        {
            listTransfromUp.Add(listThongBaoUp[i].transform);
        }
        
        transformDiemKeo_sp = diemKeo.transform;
    }

    void Start()
    {
        base.Start();
        touchMove = false;
        vGoc_sp = diemKeo.transform.position;
       
    }
    
    /// <summary>
    /// hien thi thoi gian protect
    /// </summary>
    private void UpdateShowTimeChild()
    {
        
        // Now and each date are round-tripped through their default string form, which drops
        // fractional seconds; time row j gets the formatted span for date j.
        var _timeNow = DateTime.Parse(DateTime.Now.ToString());

        if (listDate.Count > 0)
        {
            {
                for (int j = 0; j < listDate.Count; j++)
                {
                    var _ts = _timeNow.Subtract(DateTime.Parse(listDate[j].ToString()));
                    string _strTime = XuLyChuoiNgayThang(_ts);

                    listTextThoiGian[j].text = _strTime;
                }
            }
        }

        // A separate pass: any visible time row that reads "00:00:00" is locked when
        // Common.idItemHoTro is 3, 4 or 5. For ids 1 and 2, SetContentDialogChild locks rows by
        // StatusUp instead.
        for (int j = 0; j < listTextThoiGian.Count; j++)
        {
            if (listTextThoiGian[j].gameObject.activeInHierarchy && listTextThoiGian[j].text.Equals("00:00:00"))
            {
                if (Common.idItemHoTro == 3 || Common.idItemHoTro == 4 || Common.idItemHoTro == 5)
                {
                    listTextContentItemDialog[j].color = new Color32(173,150,194,255);
                    listTextThoiGian[j].color = new Color32(173,150,194,255);
                    listCollier[j].enabled = false;
                    listItemNotTap.Add(j);
                }
            }
            
        }
    }
    private void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;

        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
        // Content starts at local y 0.2 and the knob at the top of its bar.
        transfromContent.localPosition = new Vector3(0f,0.2f,0f);
        transformDiemKeo_sp.localPosition = new Vector3(2.37f,0.36f,0);
        vGoc_sp = diemKeo.transform.position;
        for (int i = 0; i < listVectorName.Count; i++)
        {
            listTransFormTextItem[i].localPosition = listVectorName[i];
        }

        for (int i = 0; i < listVectorTime.Count; i++)
        {
            listTransFormTextTime[i].localPosition = listVectorTime[i];
        }

        for (int i = 0; i < listVectorBorder.Count; i++)
        {
            listTransfromBorder[i].localPosition = listVectorBorder[i];
        }

        for (int i = 0; i < listTransfromUp.Count; i++)
        {
            // Up markers are restored from listTransFromUp, a different list from listTransfromUp,
            // which differs only in letter case.
            listTransfromUp[i].localPosition = listTransFromUp[i];
        }

        // A fresh lock list on each opening keeps earlier locks from carrying over.
        listItemNotTap = new List<int>();
        SetTextDialog();
    }

    private void OnDisable()
    {
        DisableGameObjectDialog(listItemDialog);
        DisableGameObjectDialog(listThoGianItemDialog);
        DisableGameObjectDialog(listBorder);
        DisableGameObjectDialog(listThongBaoUp);
        #region set color again when dialog is off
        // Restores the default text color for the first listTransfromUp.Count rows and re-enables
        // every collider, which undoes all locks.
        for (int i = 0; i < listTransfromUp.Count; i++)
        {
            listTextContentItemDialog[i].color = new Color32(34, 17, 53, 255);
            listTextThoiGian[i].color = new Color32(34, 17, 53, 255);
        }

        for (int i = 0; i < listCollier.Count; i++)
        {
            listCollier[i].enabled = true;
        }
        #endregion
        UnsubscribeEvent();
        
    }
      private void OnDestroy()
    {
        UnsubscribeEvent();
    }
    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
    }

    private void On_Swipe(Gesture gesture)
    {
               
    }
    
    private void On_DragStart(Gesture gesture)
    {
        // Only drags that start on the knob are tracked, with their finger and grab offset.
        if (gesture.pickedObject == diemKeo)
        {
               fingerIndex_sp = gesture.fingerIndex;
                   var v = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
                    deltaPosition_sp = v - diemKeo.transform.position;
        }
    }
    private void On_Drag(Gesture gesture)
    {
        if (gesture.pickedObject == diemKeo && fingerIndex_sp == gesture.fingerIndex)
        {
            // Steps apply only while the knob's local y is within -2.16 to 1. The target world y
            // is clamped to -1.43..0.98, and x is fixed at 2.41.
            if (transformDiemKeo_sp.localPosition.y <= 1f)
            {
                if (transformDiemKeo_sp.localPosition.y >= -2.16f)
                {
                    var v = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
                    this.v_sp = v - deltaPosition_sp;
                    if (this.v_sp.y > 0.98f)
                    {
                        this.v_sp.y = 0.98f;
                    }
                    else if (this.v_sp.y < -1.43f)
                    {
                        this.v_sp.y = -1.43f;
                    }
                    transformDiemKeo_sp.position = new Vector3(2.41f,this.v_sp.y,0);
                    
                    float d = transformDiemKeo_sp.position.y - vGoc_sp.y;
                
                    if (transformDiemKeo_sp.position.y != vGoc_sp.y)
                    {
                        // When knob y equals 0.98 only down is set, when it equals -1.43 only up
                        // is set, and strictly between them both are set.
                        if (transformDiemKeo_sp.position.y == 0.98f)
                        {
                            up = false;
                            down = true;
                        }
                        else if (transformDiemKeo_sp.position.y == -1.43f)
                        {
                            up = true;
                            down = false;
                        }
                        else if (transformDiemKeo_sp.position.y < 0.98f && transformDiemKeo_sp.position.y > -1.43f)
                        {
                            up = true;
                            down = true;
                        }
                
                        // For example, with dura_sp 1.6, dragging down by 0.3 (d = -0.3) raises
                        // the content by 0.2. vGoc_sp then follows the knob so steps do not add up
                        // twice.
                        if (up && transformDiemKeo_sp.transform.position.y < gockeo.y)
                        {
                            transfromContent.position = new Vector3(transfromContent.position.x,
                                transfromContent.position.y - d / (2.4f / dura_sp), 0);
                           
                            vGoc_sp = transformDiemKeo_sp.position;
                        }
                        else if (down && transformDiemKeo_sp.transform.position.y > gockeo.y)
                        {
                            transfromContent.position = new Vector3(transfromContent.position.x,
                                transfromContent.position.y - d / (2.4f / dura_sp), 0);
                            
                            vGoc_sp = transformDiemKeo_sp.position;
                        }
                        else if(up && down)
                        {
                            transfromContent.position = new Vector3(transfromContent.position.x,
                                transfromContent.position.y - d / (2.4f / dura_sp), 0);
                            vGoc_sp = transformDiemKeo_sp.position;
                        }
                    }
                    // This step's position becomes gockeo for the next direction check, and
                    // touchMove makes Update refresh rows.
                    gockeo = transformDiemKeo_sp.transform.position;
                   
                    touchMove = true;
                }
              
            }
        }
    }
    private void On_TouchStart(Gesture gesture)
    {
        // Cancel refreshes every room, re-enables the room and coin colliders, clears the dialog
        // flags and puts the room label back to its prompt text.
        if (gesture.pickedObject == btnCancel)
        {
            ControlSound.instance.PlaySoundButtonCancel();
            for (int i = 0; i < Common.listRoom.Count; i++)
            {
                Common.listControlRoom[i].UpdateRoom();
            }
            Common.showDialog = false;
            for (int i = 0; i < Common.listColliderRoom.Count; i++)
            {
                Common.listColliderRoom[i].enabled = true;
                Common.listColliderCoin[i].enabled = true;
            }
            Common.clickBarItem = false;
            Common.txtKLRoom.text = "エリアを選択して下さい";
            Common.showDialog = false;
            Common.showDialogItemHoTro = false;
            gameObject.SetActive(false);
        }
        else
        {
            // Row objects are checked in order, and the first match passes its text and index to
            // ControlDialogHotro and Common.idItemUseUp, opens that dialog with the NuoiMoc rows,
            // and closes this one.
            for (int i = 0; i < listCollier.Count; i++)
            {
                if (gesture.pickedObject == listItemDialog[i])
                {
                    ControlSound.instance.PlaySoundButtonClickOK();
                    controlHoTro.strItemThuong = listTextContentItemDialog[i].text;
                    Common.idItemUseUp = i;
                    objDialogItemHotro.SetActive(true);

                    controlHoTro.SetData(ieNuoiMoc, i);
                    gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reloads the rows for Common.idRoomTemp into ieNuoiMoc, which is used for locking and is
    /// passed on a tap. _ieNuoiMoc only decides which up markers show. Both are read with
    /// ElementAt(i), so each needs at least as many elements as names.
    /// </summary>
    public void SetContentDialogChild(List<string> _listStringNameItem, List<string> _listStringThoiGian,
        List<DateTime> _listDate, IEnumerable<NuoiMoc> _ieNuoiMoc)
    {
        ieNuoiMoc = Common.ds.GetNuoiMoc(Common.idRoomTemp);
        listDate = _listDate;
        txtDialogNameRoom.text = Common.nameRoom;
        if (_listStringNameItem.Count > 2)
        {
            thanhKeo.SetActive(true);
            diemKeo.SetActive(true);
            // Shown for more than two names. For example, a last row at y -2.5 gives 3.8, so
            // dura_sp is 1.6.
            var vitriDich = 1.3f - listTransFormTextItem[_listStringNameItem.Count - 1].transform.position.y;
            dura_sp = vitriDich - 2.2f;
        }
        else
        {
            thanhKeo.SetActive(false);
            diemKeo.SetActive(false);
        }

        if (_listStringNameItem.Count > 0)
        {
            for (int i = 0; i < _listStringNameItem.Count; i++)
            {
                listItemDialog[i].SetActive(true);
                listThoGianItemDialog[i].SetActive(true);
                listTextContentItemDialog[i].text = _listStringNameItem[i];
                listTextThoiGian[i].text = _listStringThoiGian[i];
                listBorder[i].SetActive(true);
                if (_ieNuoiMoc.ElementAt(i).StatusUp == 1)
                {
                    listThongBaoUp[i].SetActive(true);
                }

                if(ieNuoiMoc.ElementAt(i).StatusUp==1)
                {
                    // For support item ids 1 and 2, rows whose StatusUp is 1 are locked.
                    if (Common.idItemHoTro == 1 || Common.idItemHoTro == 2)
                    {
                        
                        listTextContentItemDialog[i].color = new Color32(173, 150, 194, 255);
                        listTextThoiGian[i].color = new Color32(173, 150, 194, 255);
                        listCollier[i].enabled = false;
                        listItemNotTap.Add(i);
                    }
                }
            }
        }
        Common.showDialog = true;

        // Runs once now so the times and the id 3 to 5 locks apply before the first repeating
        // tick.
        UpdateShowTimeChild();
    }

      /// <summary>
      /// Rows whose text world y is outside -1.53 to 1.5 are hidden. Colliders of active rows
      /// follow that visibility so off-screen rows cannot be tapped, but indexes in listItemNotTap
      /// stay disabled when scrolled back into view.
      /// </summary>
      private void SetTextDialog()
        {
            for (int i = 0; i < listTransFormTextItem.Count; i++)
            {
                if (listTransFormTextItem[i].position.y >1.5f || listTransFormTextItem[i].position.y <-1.53f)
                {
                    listRenderTextContentItemDialog[i].enabled = false;
                    listRenderTextThoiGianItemDialog[i].enabled = false;
                    if (listItemDialog[i].activeInHierarchy)
                    {
                        bool thu = listItemNotTap.Any(item => item == i);
                        if (!thu)
                        {
                            listCollier[i].enabled = false;
                        }
                        
                    }
                }
                else
                {
                    listRenderTextContentItemDialog[i].enabled = true;
                    listRenderTextThoiGianItemDialog[i].enabled = true;
                    if (listItemDialog[i].activeInHierarchy)
                    {
                        bool thu = listItemNotTap.Any(item => item == i);
                        if (!thu)
                        {
                            listCollier[i].enabled = true;
                        }
                      
                    }
                }
            }
        }
    
    public void StartUpdateTimeChild()
    {
        // Runs UpdateShowTimeChild at once and then every second; each call adds another repeating
        // schedule.
        InvokeRepeating("UpdateShowTimeChild", 0f, 1f);
    }

    private void Update()
    {
        // Visibility and colliders are refreshed every frame while touchMove is set by a drag.
        if (touchMove)
        {
            SetTextDialog();
        }
       
    }
}
