/*
 * Runs a popup that lists one room's collected items, each with an elapsed-time text and a check
 * mark, and scrolls the list when a knob is dragged along a bar. Awake caches the TextMesh,
 * Renderer and Transform components of the inspector row lists once. SetContentDialog then fills
 * the rows from name strings, a date list and the NuoiMoc rows read from the DataService, and
 * UpdateShowTime, repeated by StartUpdateTime, rewrites the time texts every second. During a
 * drag, On_Drag moves the content by a scaled knob offset and Update re-runs SetTextDialog so that
 * only rows inside the visible band render. OnEnable resets positions and subscribes to EasyTouch
 * events, and OnDisable unsubscribes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlDialogThuThap : BasePlay
{
    public GameObject btnCancel;
    public GameObject btnThuThap;
    public GameObject objNameRoom;
    public GameObject objBuyItem;
    public GameObject objStore;
    /// <summary>
    /// Label that receives Common.nameRoom in SetContentDialog; it is cached from objNameRoom in
    /// Awake.
    /// </summary>
    private TextMesh txtDialogNameRoom;
    /// <summary>
    /// Row i of listTextItem, listTextTime and listCheckMark belong together, and the caches built
    /// from them are read with the same index, so these lists need at least as many entries as
    /// listTextItem.
    /// </summary>
    public List<GameObject> listTextItem;
    public List<GameObject> listTextTime;
    public List<GameObject> listCheckMark;
    public List<GameObject> listItemUp;
    public GameObject objContent;
    /// <summary>
    /// Component caches built once in Awake, so the per-frame visibility pass does not call
    /// GetComponent.
    /// </summary>
    private List<TextMesh> listTextContentItemDialog;
    private List<TextMesh> listTextThoiGianItemDialog;
    private List<Renderer> listRenderTextContentItemDialog;
    private List<Renderer> listRenderTextThoiGianItemDialog;
    private List<Renderer> listRenderCheckMark;
    private List<Transform> listTransFormTextItem;
    private List<Transform> listTransFormItemUp;
    private List<Transform> listTransFormCheck;
    /// <summary>
    /// Rows returned by DataService.GetNuoiMoc for the current room; they are copied into
    /// listNuoiMoc so they can be read by row index.
    /// </summary>
    private IEnumerable ieNuoiMoc;
    private List<NuoiMoc> listNuoiMoc;
    /// <summary>
    /// Saved local positions. OnEnable writes entry i back onto row i, so each opening starts from
    /// the same layout after an earlier scroll.
    /// </summary>
    public List<Vector3> listVectorName;
    public List<Vector3> listVectorTime;
    public List<Vector3> listVectorItemUp;
    public List<Vector3> listVectorCheckMark;
    /// <summary>
    /// Start times of the rows. UpdateShowTime subtracts each one from the current time, so entry j
    /// drives time text j.
    /// </summary>
    public List<DateTime> listDate;
    /// <summary>
    /// Positions in the GetNuoiMoc enumeration whose StatusUp is 1; each one selects the listItemUp
    /// marker to show.
    /// </summary>
    private List<int> sttItemUP;

    private Transform transfromContent;
    /// <summary>
    /// Set on every accepted drag step and cleared by On_TouchUp. While it is set, Update refreshes
    /// row visibility and ignores Escape.
    /// </summary>
    private bool touchMove;
    public GameObject thanhKeo, diemKeo;
    private Transform transformDiemKeo;
    /// <summary>
    /// Finger that started the knob drag; On_Drag ignores steps from any other finger.
    /// </summary>
    private int fingerIndex;
    /// <summary>
    /// deltaPosition is the gap between the touch point and the knob at drag start. It is
    /// subtracted on each step so the knob keeps its grab offset instead of jumping to the finger,
    /// and v holds the resulting target.
    /// </summary>
    private Vector3 deltaPosition, v;
    /// <summary>
    /// Scroll ratio set in SetContentDialog: a knob move of d moves the content by d * dura / 2.35
    /// in the opposite direction.
    /// </summary>
    private float dura;
    
    #region kéo màn hình fingeftounch
    /// <summary>
    /// Knob world position at the last content move; the next step measures its offset d from here.
    /// </summary>
    private Vector3 vGoc;
    
    /// <summary>
    /// up and down say which directions the knob may still push the content, based on whether it
    /// sits at the top, at the bottom or between them.
    /// </summary>
    private bool up;
    private bool down = true;
    /// <summary>
    /// Knob position after the previous drag step, compared with the current one to tell the
    /// direction of movement.
    /// </summary>
    private Vector3 gockeo = Vector3.zero;
    private ControlContentStore controlContentStore;
    #endregion
    
    private void Awake()
    {
        txtDialogNameRoom = objNameRoom.GetComponent<TextMesh>();
        listTextContentItemDialog = new List<TextMesh>();
        listTextThoiGianItemDialog = new List<TextMesh>();
        listRenderTextContentItemDialog = new List<Renderer>();
        listRenderTextThoiGianItemDialog = new List<Renderer>();
        listRenderCheckMark = new List<Renderer>();
        listNuoiMoc = new List<NuoiMoc>();
        listTransFormTextItem = new List<Transform>();
        listTransFormItemUp = new List<Transform>();
        listTransFormCheck = new List<Transform>();
        transfromContent = objContent.transform;
        
        // The text rows' TextMesh, Renderer and Transform are stored at the same index, and that
        // index is reused for every per-row list.
        for (int i = 0; i < listTextItem.Count; i++)
        {
            listTextContentItemDialog.Add(listTextItem[i].GetComponent<TextMesh>());
            listRenderTextContentItemDialog.Add(listTextItem[i].GetComponent<Renderer>());
            listTransFormTextItem.Add(listTextItem[i].transform);
        }

        for (int i = 0; i < listTextTime.Count; i++)
        {
            listTextThoiGianItemDialog.Add(listTextTime[i].GetComponent<TextMesh>());
            listRenderTextThoiGianItemDialog.Add(listTextTime[i].GetComponent<Renderer>());
          
        }

        for (int i = 0; i < listRenderTextContentItemDialog.Count; i++)
        {
            // Text renderers go to the "Dialog" sorting layer at order 1, so they sort with the
            // dialog rather than the default layer.
            listRenderTextContentItemDialog[i].sortingLayerName = "Dialog";
            listRenderTextContentItemDialog[i].sortingOrder = 1;
        }
        for (int i = 0; i < listRenderTextThoiGianItemDialog.Count; i++)
        {
            listRenderTextThoiGianItemDialog[i].sortingLayerName = "Dialog";
            listRenderTextThoiGianItemDialog[i].sortingOrder = 1;
        }

        for (int i = 0; i < listCheckMark.Count; i++)
        {
            listRenderCheckMark.Add(listCheckMark[i].GetComponent<Renderer>());
            listTransFormCheck.Add(listCheckMark[i].transform);
        }

        for (int i = 0; i < listItemUp.Count; i++)
        {
            listTransFormItemUp.Add(listItemUp[i].transform);
        }
        
        transformDiemKeo = diemKeo.transform;
        controlContentStore = objStore.GetComponent<ControlContentStore>();
        // First visibility pass, so rows already outside the band start hidden.
        SetTextDialog();
    }

    /// <summary>
    /// A row's name, time and check-mark renderers show only while its text's world y lies between
    /// -1.51 and 1.2; for example, a row pushed to y 1.3 by scrolling is hidden. Only the renderers
    /// change, so hidden rows keep their GameObjects and their texts still update.
    /// </summary>
    private void SetTextDialog()
    {
        for (int i = 0; i < listTransFormTextItem.Count; i++)
        {
                if (listTransFormTextItem[i].position.y >1.2f || listTransFormTextItem[i].position.y <-1.51f)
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
    
      void Start()
    {
        // Knob starting world position, used as the reference for the first drag step.
        vGoc = diemKeo.transform.position;
        touchMove = false;
    }
    
     
      private void Update()
    {
        // During a drag only visibility is refreshed; Escape is handled only when no drag is in
        // progress.
        if (touchMove)
        {
          SetTextDialog();
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape closes the dialog the same way the cancel button does. The loops index
                // listControlRoom by listRoom's count and listColliderCoin by listColliderRoom's
                // count, so each pair must have matching lengths.
                ControlSound.instance.PlaySoundButtonCancel();
                Common.showDialog = false;
                for (int i = 0; i < Common.listRoom.Count; i++)
                {
                    Common.listControlRoom[i].UpdateRoom();
                }
                for (int i = 0; i < Common.listColliderRoom.Count; i++)
                {
                    Common.listColliderRoom[i].enabled = true;
                    Common.listColliderCoin[i].enabled = true;
                }
                Common.clickBarItem = false;
                // Deactivating runs OnDisable, which unsubscribes the touch handlers.
                gameObject.SetActive(false);
            }
            
        }
    }
      
      
     private void OnEnable()
    {
        // Handlers are added on each enable and removed in OnDisable, so each one is registered
        // once while the dialog is active.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;

        // Resets the content scroll and puts the knob at the top of the bar. vGoc is read again
        // after the move so the first drag is measured from the reset knob.
        transfromContent.localPosition = Vector3.zero;
        transformDiemKeo.localPosition = new Vector3(2.3f, 0.38f, 0f);
        vGoc = diemKeo.transform.position;
        SetTextDialog();
        
        // Puts every row, time text, up marker and check mark back at its saved local position.
        for (int i = 0; i < listVectorName.Count; i++)
        {
            listTransFormTextItem[i].localPosition =listVectorName[i];
        }

        for (int i = 0; i < listVectorTime.Count; i++)
        {
            listTextTime[i].transform.localPosition = listVectorTime[i];
        }

        for (int i = 0; i < listVectorTime.Count; i++)
        {
            listTransFormItemUp[i].localPosition = listVectorItemUp[i];
        }

        for (int i = 0; i < listVectorCheckMark.Count; i++)
        {
            listTransFormCheck[i].localPosition = listVectorCheckMark[i];
        }
    }
     private void On_TouchUp(Gesture gesture)
     {
        // Ending any touch clears the drag state, so Update stops refreshing visibility and Escape
        // works again.
        touchMove = false; 
     }
     
     private void On_DragStart(Gesture gesture)
     {
         // Only drags that start on the knob are tracked; the finger and grab offset are stored
         // for On_Drag.
         if (gesture.pickedObject == diemKeo)
         {
             fingerIndex = gesture.fingerIndex;
             var v = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
             deltaPosition = v - diemKeo.transform.position;
         }
     }
     private void On_Drag(Gesture gesture)
       {
           if (gesture.pickedObject == diemKeo && fingerIndex == gesture.fingerIndex)
           {
               // Steps apply only while the knob's local y stays within -2.1 to 0.39.
               if (transformDiemKeo.localPosition.y <= 0.39f)
               {
                   if (transformDiemKeo.localPosition.y >= -2.1f)
                   {
                       var v = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
                       this.v = v - deltaPosition;
                       // The target world y is clamped to -1.39..1, and x is fixed at 2.35 so the
                       // knob slides only vertically.
                       if (this.v.y > 1f)
                       {
                           this.v.y = 1f;
                       }
                       else if (this.v.y < -1.39f)
                       {
                           this.v.y = -1.39f;
                       }
                       transformDiemKeo.position = new Vector3(2.35f,this.v.y,0);
                       // d is the knob movement since vGoc, negative when the knob is dragged
                       // down.
                       float d = transformDiemKeo.position.y - vGoc.y;
               
                       if (transformDiemKeo.position.y != vGoc.y)
                       {
                           // When the knob y equals 0.99 only down is set, when it equals -1.41
                           // only up is set, and strictly between them both are set.
                           if (transformDiemKeo.position.y == 0.99f)
                           {
                               up = false;
                               down = true;
                           }
                           else if (transformDiemKeo.position.y == -1.41f)
                           {
                               up = true;
                               down = false;
                           }
                           else if (transformDiemKeo.position.y < 0.99f && transformDiemKeo.position.y > -1.41f)
                           {
                               up = true;
                               down = true;
                           }
               
                           // Content moves by -d * dura / 2.35. With dura 1.7, dragging down by
                           // 0.47 (d = -0.47) raises the content by 0.34. vGoc then follows the
                           // knob so the next step adds only new movement.
                           if (up && transformDiemKeo.transform.position.y < gockeo.y)
                           {
                               transfromContent.position = new Vector3(transfromContent.position.x,
                                   transfromContent.position.y - d / (2.35f / dura), 0);
                              
                               vGoc = transformDiemKeo.position;
                           }
                           else if (down && transformDiemKeo.transform.position.y > gockeo.y)
                           {
                               transfromContent.position = new Vector3(transfromContent.position.x,
                                   transfromContent.position.y - d / (2.35f / dura), 0);
                               
                               vGoc = diemKeo.transform.position;
                           }
                           else if(up && down)
                           {
                               transfromContent.position = new Vector3(transfromContent.position.x,
                                   transfromContent.position.y - d / (2.35f / dura), 0);
                               vGoc = transformDiemKeo.position;
                           }
                       }
                      // This step's position becomes gockeo for the next direction check, and
                      // touchMove makes Update refresh visibility.
                      gockeo = transformDiemKeo.transform.position;
                       touchMove = true;
                   }
                 
               }
           }
       }
      
      private void OnDisable()
    {
        UnsubscribeEvent();
        DisableGameObjectDialog(listTextItem);
        DisableGameObjectDialog(listTextTime);
        DisableGameObjectDialog(listCheckMark);
        DisableGameObjectDialog(listItemUp);
    }
    private void OnDestroy()
    {
        // Removing a handler that is not subscribed leaves the event unchanged, so running this
        // after OnDisable has no effect.
        UnsubscribeEvent();
    }
    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
    }

    private void On_TouchStart(Gesture gesture)
    {
        // Cancel runs the same closing steps as Escape and also sets Common.txtKLRoom back to its
        // prompt text.
        if (gesture.pickedObject == btnCancel)
        {
            ControlSound.instance.PlaySoundButtonCancel();
            Common.showDialog = false;
                for (int i = 0; i < Common.listRoom.Count; i++)
                      {
                          Common.listControlRoom[i].UpdateRoom();
                      }
                       for (int i = 0; i < Common.listColliderRoom.Count; i++)
                       {
                           Common.listColliderRoom[i].enabled = true;
                           Common.listColliderCoin[i].enabled = true;
                       }
                  
                Common.clickBarItem = false;
                gameObject.SetActive(false);
                 Common.txtKLRoom.text = "エリアを選択して下さい";
        }

        else if (gesture.pickedObject== objBuyItem)
        {
            
            // Opens the store in room mode. clickRoom and typeClickItem are set before LoadData so
            // the load sees those flags, and then this dialog is hidden.
            ControlSound.instance.PlaySoundButtonClickOther();
            objStore.SetActive(true);
            controlContentStore.clickRoom = true;
            Common.typeClickItem = true;
            controlContentStore.LoadData();
            controlContentStore.LoadData();
            gameObject.SetActive(false);
        }
    }
      /// <summary>
      /// Formats, for each entry in listDate, the time elapsed since then with XuLyChuoiNgayThang
      /// and writes it into time row j. The current time and each date are round-tripped through
      /// their default string form, which drops fractional seconds. Time rows and check marks must
      /// be at least as many as the dates.
      /// </summary>
      protected  void UpdateShowTime()
    {
        var _timeNow = DateTime.Parse(DateTime.Now.ToString());

        if (listDate.Count > 0)
        {
            {
                for (int j = 0; j < listDate.Count; j++)
                {
                    var _ts = _timeNow.Subtract(DateTime.Parse(listDate[j].ToString()));
                    string _strTime = XuLyChuoiNgayThang(_ts);

                    listTextThoiGianItemDialog[j].text = _strTime;
                    
                  
                    // When a visible row first reads "00:00:00", its check mark appears and both
                    // texts take the same pale color that SetContentDialog gives finished rows.
                    if (listTextThoiGianItemDialog[j].gameObject.activeInHierarchy && listTextThoiGianItemDialog[j].text.Equals("00:00:00") &&
                        !listCheckMark[j].gameObject.activeInHierarchy)
                    {
                        listCheckMark[j].SetActive(true);
                        listRenderTextContentItemDialog[j].material.color = new Color32(209, 195, 211, 255);
                        listRenderTextThoiGianItemDialog[j].material.color = new Color32(209, 195, 211, 255);
                    }
                }
            }
        }
    }
      public  void  StartUpdateTime()
      {
          // Runs UpdateShowTime at once and then every second; each call adds another repeating
          // schedule.
          InvokeRepeating("UpdateShowTime",0f,1f);
      }
      
      /// <summary>
      /// Fills the dialog for room _idRoom. It sets the scroll bar and ratio, reads the NuoiMoc
      /// rows, shows up markers, fills the names, sets initial visibility, colors rows by Status
      /// and then runs UpdateShowTime once so the times appear before the first repeating tick.
      /// </summary>
      public void SetContentDialog(List<string> _listStringNameItem, List<string> _listStringThoiGian,
            int _idRoom , DataService _ds, List<DateTime> _listDate)
        {
            txtDialogNameRoom.text = Common.nameRoom;
            listDate = _listDate;
            // Clearing keeps rows from a previous room from shifting the indexes of this one.
            if (listNuoiMoc.Count>0)
            {
                listNuoiMoc.Clear();
            }
        
            if (_listStringNameItem.Count > 3)
            {
                thanhKeo.SetActive(true);
                diemKeo.SetActive(true);
                // dura is the distance the last row must travel to reach y 1.2, minus 2.5. For
                // example, a last row at y -3.0 gives 4.2 and dura 1.7. The bar appears only for
                // more than three names.
                float vitriCuoi = 1.2f;
                
                var lastVitri =
                    listTextContentItemDialog[_listStringNameItem.Count - 1].transform.position;

                var khoangCachDich = vitriCuoi - lastVitri.y;
                dura = khoangCachDich - 2.5f;
            }
            else
            {
                thanhKeo.SetActive(false);
                diemKeo.SetActive(false);
            }
      

           
            sttItemUP = new List<int>();
            
            int index = 0;
            if (_listStringNameItem.Count > 0)
            {
               
                // The enumeration must yield at least as many rows as there are names, because
                // listNuoiMoc[i] is read for each name; index counts rows in enumeration order.
                ieNuoiMoc = _ds.GetNuoiMoc(_idRoom);
                
                foreach (NuoiMoc VARIABLE in ieNuoiMoc)
                {
                    listNuoiMoc.Add(VARIABLE);
                    if (VARIABLE.StatusUp == 1)
                    {
                        sttItemUP.Add(index);
                    }

                    index++;
                }

                if (sttItemUP.Count > 0)
                {
                    for (int i = 0; i < sttItemUP.Count; i++)
                    {
                        listItemUp[sttItemUP[i]].SetActive(true);
                    }
                   
                }

                for (int i = 0; i < _listStringNameItem.Count; i++)
                {
                  
                    listTextItem[i].SetActive(true);
                    listTextTime[i].SetActive(true);
                    listTextContentItemDialog[i].text = _listStringNameItem[i];
                    // The initial pass uses a band of -2 to 1.07, not the -1.51 to 1.2 band of
                    // SetTextDialog.
                    if (listTransFormTextItem[i].position.y >1.07f || listTransFormTextItem[i].position.y <-2f)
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
                    // Renderer.material gives each renderer its own material instance, so a color
                    // affects only its row. Rows with Status 1 get a check mark and a pale color;
                    // all others are drawn darker and semi-transparent.
                    if (listNuoiMoc[i].Status == 1)
                    {
                        listCheckMark[i].SetActive(true);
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

            UpdateShowTime();
            
        }
}
