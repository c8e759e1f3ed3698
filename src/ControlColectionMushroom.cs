/*
 * Builds a scrollable grid of thirty mushroom cards and lets the player page through it or open a
 * card's detail dialog. Each card shows its picture, name, tray style, "new" icon and medal
 * according to whether the player owns it. Touches arrive through EasyTouch events, and shared
 * flags (isShowDialog, canTouch, canSwipe, isMenuShow) decide which gestures act; tween callbacks
 * set these flags back once an animation ends. Navigation buttons play a shrink-and-restore
 * animation, and when it ends the Loading scene is loaded with the target name in
 * Common.nameScene. When the tutorial value in PlayerPrefs is 0, a three-step guided sequence
 * limits input instead.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class ControlColectionMushroom : MonoBehaviour
{
    public GameObject mushroomPrefab;
    public GameObject dialogMushroomDetail;
    public GameObject buttonCloseDialogMushroomDetail;
    public GameObject buttonNext;
    public GameObject buttonPrevious;
    public GameObject buttonBack;
    public GameObject scrollMenu;
    public GameObject buttonGoTitle;
    public GameObject buttonGoRoom;
    public GameObject buttonGoStore;
    public GameObject buttonGoCollect;
    private List<GameObject> listMushroomGameObj;
    private List<MushRoom> listAllMushroom;
    private List<HasMushRoom> listHasMushroom;
    private Vector2[] listPos;
    /// <summary>
    /// Card count, and also the offset from an owned sprite id to the matching sprite used for
    /// cards the player does not own.
    /// </summary>
    private int numOfMushroom = 30;
    /// <summary>
    /// Static so other scripts can read whether the detail dialog is open; while it is true, swipes
    /// and card taps are ignored.
    /// </summary>
    public static bool isShowDialog;
    /// <summary>
    /// Width of one page: cards sit 3.2 apart and a page has two columns, so one page spans 6.4.
    /// </summary>
    private float sizeSwipe;
    private bool canSwipe;
    private Vector2 touchBegin;
    private Vector2 touchEnd;
    private Vector2 posGame;
    private float moveTo;
    private BasePlay basePlay = new BasePlay();
    /// <summary>
    /// Shared by ZoomInButton, ZoomOutButton and ZoomDone to remember which button is animating: 1
    /// back, 4 title, 5 room, 6 store, 7 collection.
    /// </summary>
    private int idButton;
    private bool canTouch;
    /// <summary>
    /// Toggle counter for the scroll menu: an even value means the next tap opens it and an odd
    /// value means it closes.
    /// </summary>
    private int menuShow;
    private bool isMenuShow;
    private tk2dSprite tkButtonNext;
    private tk2dSprite tkButtonPrevious;
    public GameObject tutorial;
    public GameObject hoiThoai;
    public TextMesh textContent;
    public GameObject banTay;
    /// <summary>
    /// Index 0 is disabled while the detail dialog is open; during the tutorial only index 3 stays
    /// enabled.
    /// </summary>
    public BoxCollider2D[] listBoxMenu;
    public GameObject tk2dcamera;

    private void Awake()
    {
        ControlSound.instance.PlaySoundBGCollection();
        canSwipe = true;
        sizeSwipe = 6.4f; // swipe detect
        isShowDialog = false;

        menuShow = 0;
        isMenuShow = false;

        listPos = new Vector2[numOfMushroom];
        listMushroomGameObj = new List<GameObject>();

        tkButtonNext = buttonNext.GetComponent<tk2dSprite>();
        tkButtonPrevious = buttonPrevious.GetComponent<tk2dSprite>();

        // listHasMushroom holds the owned ids; listAllMushroom is indexed by card position.
        var allHasMushroom = Common.ds.GetAllHasMushRoom();
        listHasMushroom = allHasMushroom.ToList();

        var allMushroom = Common.ds.GetAllMushRoom();
        listAllMushroom = allMushroom.ToList();

        // create collection
        var count = 0;
        var nameMushRoom = "?????";

        // The outer loop takes cards in pairs (i = 0, 2, ..., 28) and count numbers the pairs
        // 1..15. Odd pairs extend the top row, and each even pair sits 3.3 below the pair before
        // it, so every two pairs form a 2×2 page. Example: j 0 and 1 sit at x 0 and 3.2, j 2 and 3
        // sit directly beneath them, and j 4 and 5 start the next page at x 6.4 and 9.6.
        for (int i = 0; i < numOfMushroom; i += 2)
        {
            count++;
            for (int j = i; j < i + 2; j++)
            {
                GameObject mushroomColection = Instantiate(mushroomPrefab) as GameObject;

                ((Renderer)mushroomColection.transform.Find("TextName").GetComponent<Renderer>()).sortingLayerName = "Component";
                ((Renderer)mushroomColection.transform.Find("TextName").GetComponent<Renderer>()).sortingOrder = 3;

                // Ownership is checked against id j + 1 while the data comes from
                // listAllMushroom[j], so the list must be in id order starting at 1. Owned cards
                // use sprite Id - 1 and the real name; other cards use the same index shifted by
                // numOfMushroom and a placeholder name.
                if (listHasMushroom.Exists(ms => ms.IdMushRoom == (j + 1))) {
                    mushroomColection.transform.Find("Image").GetComponent<tk2dSprite>().spriteId = listAllMushroom[j].Id - 1;
                    nameMushRoom = listAllMushroom[j].Name;
                } else {
                    mushroomColection.transform.Find("Image").GetComponent<tk2dSprite>().spriteId = listAllMushroom[j].Id - 1 + numOfMushroom;
                    nameMushRoom = "?????";    
                }
                mushroomColection.transform.Find("TextName").GetComponent<TextMesh>().text = nameMushRoom;

                // Tray animation is chosen by card index: 0–11 KhayN, 12–20 KhayR, 21–25 KhaySR,
                // 26–29 KhaySSR.
                if (j <= 11)
                    mushroomColection.transform.Find("Khay").GetComponent<tk2dSpriteAnimator>().Play("KhayN");
                else if (j > 11 && j <= 20 )
                    mushroomColection.transform.Find("Khay").GetComponent<tk2dSpriteAnimator>().Play("KhayR");
                else if (j > 20 && j <= 25)
                    mushroomColection.transform.Find("Khay").GetComponent<tk2dSpriteAnimator>().Play("KhaySR");
                else if (j > 25 && j < 30)
                    mushroomColection.transform.Find("Khay").GetComponent<tk2dSpriteAnimator>().Play("KhaySSR");

                // show icon new mushroom
                if (CheckNew(listAllMushroom[j].Id))
                    mushroomColection.transform.Find("IconNew").gameObject.SetActive(true);
                else
                    mushroomColection.transform.Find("IconNew").gameObject.SetActive(false);

                SetHuyChuong(listAllMushroom[j].KhoiLuong, mushroomColection.transform.Find("HuyChuong").gameObject.GetComponent<tk2dSprite>(), listAllMushroom[j].Id);

                // Parenting every card to this object lets a single DOMoveX on it scroll all the
                // cards together.
                mushroomColection.transform.parent = this.gameObject.transform;
                listMushroomGameObj.Add(mushroomColection);

                if (count % 2 != 0)
                {
                    if (j == 0)
                    {
                        listPos[j] = this.gameObject.transform.position;
                        mushroomColection.transform.position = listPos[j];
                    }
                    else
                    {
                        // j - 1 here is the lower card of the previous pair, which shares its x
                        // with the top card, so the row keeps growing in steps of 3.2.
                        listPos[j] = new Vector2(listPos[j - 1].x + 3.2f, listPos[0].y);
                        mushroomColection.transform.position = listPos[j];
                    }
                }
                else
                {
                    listPos[j] = new Vector2(listPos[j - 2].x, listPos[j - 2].y - 3.3f);
                    mushroomColection.transform.position = listPos[j];
                }
            }
        }
        // A stored tutorial value of 0 starts the guided sequence with canTouch left false;
        // otherwise the overlay is hidden and input is enabled.
        if (PlayerPrefs.GetInt("CGCPBTutorial") == 0) {
            Step1();
        } else {
            tutorial.SetActive(false);
            canTouch = true;
        }
    }

    /// <summary>
    /// Looks up the record by id and reports whether NewMushRoom is 1; ElementAt(0) throws if no
    /// record matches.
    /// </summary>
    private bool CheckNew(int _id) {
        MushRoom mushroomNew = Common.ds.GetAllMushRoomID(_id).ElementAt(0);
        if (mushroomNew.NewMushRoom == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Picks a medal from weight kl, scaled inside the band for the group from basePlay.NhomNam:
    /// 30–57 for 1, 50–95 for 2, 150–285 for 3, 300–480 for 4. Up to 40 percent gives sprite 33, up
    /// to 80 gives 32, and above that gives 34. A weight outside its band leaves the percentage at
    /// 0, so it gets sprite 33. Example: group 2 with kl 77 gives 27 × 100 / 45 = 60, so sprite 32.
    /// A weight of 0 or less hides the medal.
    /// </summary>
    private void SetHuyChuong(int kl, tk2dSprite huyChuong, int id)
    {
        if (kl > 0)
        {
            int bac = basePlay.NhomNam(id);
            int percentHuyChuong = 0;
            if (kl >= 30 && kl <= 57 && bac == 1 )
                percentHuyChuong = (int)((kl - 30) * 100 / 27.0f);
            else if(kl >= 50 && kl <= 95 && bac == 2)
                percentHuyChuong = (int)((kl - 50) * 100 / 45.0f);
            else if (kl >= 150 && kl <= 285 && bac == 3)
                percentHuyChuong = (int)((kl - 150) * 100 / 135.0f);
            else if (kl >= 300 && kl <= 480 && bac == 4)
                percentHuyChuong = (int)((kl - 300) * 100 / 180.0f);

            if (percentHuyChuong <= 40)
                huyChuong.SetSprite(33);
            else if (percentHuyChuong > 40 && percentHuyChuong <= 80)
                huyChuong.SetSprite(32);
            else
                huyChuong.SetSprite(34);
        }
        else
            huyChuong.gameObject.SetActive(false);
    }

    void Update()
    {
            // On Android the back key first closes an open detail dialog. With no dialog open, it
            // destroys the tk2d camera and loads the Loading scene with the title scene as the
            // target.
            if (Application.platform == RuntimePlatform.Android) {
                if (Input.GetKeyUp(KeyCode.Escape)) {
                    if (dialogMushroomDetail.activeInHierarchy) {
                        ControlSound.instance.PlaySoundButtonCancel();
                        dialogMushroomDetail.SetActive(false);
                        isShowDialog = false;
                        listBoxMenu[0].enabled = true;
                    } else {
                        ControlSound.instance.PlaySoundButtonCancel();
                        Common.nameScene = "TitleScene";
                        DestroyImmediate(tk2dcamera.gameObject);
                        Application.LoadLevel("Loading");
                    }
                }
            }
    }

    /// <summary>
    /// EasyTouch events are static, so handlers are added on enable and removed on disable and on
    /// destroy; this keeps callbacks from reaching an inactive or destroyed object.
    /// </summary>
    private void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    private void OnDisable()
    {
        UnsubscribeEvent();
    }

    private void OnDestroy()
    {
        UnsubscribeEvent();
        listAllMushroom.Clear();
        listHasMushroom.Clear();
        listMushroomGameObj.Clear();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    /// <summary>
    /// Records where the touch began and where the grid stood at that moment, which On_TouchUp uses
    /// to judge a swipe and compute its target.
    /// </summary>
    public void On_TouchStart(Gesture gesture)
    {
        if (!isShowDialog && canSwipe && canTouch && !isMenuShow)
        {
            touchBegin = gesture.GetTouchToWorldPoint(10);
            posGame = this.gameObject.transform.position;
            // The pressed sprite is shown on touch start; On_TouchUp swaps in sprite 15 on
            // release.
            if (gesture.pickedObject == buttonNext && canSwipe)
            {
                ControlSound.instance.PlaySoundButtonClickOther();
                tkButtonNext.SetSprite(1);
            }
            else if (gesture.pickedObject == buttonPrevious && canSwipe)
            {
                ControlSound.instance.PlaySoundButtonClickOther();
                tkButtonPrevious.SetSprite(1);
            }
            else if (gesture.pickedObject == buttonBack)
            {
                ControlSound.instance.PlaySoundButtonClickOther();
                canTouch = false;
                ZoomInButton(buttonBack, 1);
            }
        }

        // Closing the dialog restores touch, swipe and the first menu collider.
        if (gesture.pickedObject == buttonCloseDialogMushroomDetail && canTouch)
        {
            ControlSound.instance.PlaySoundButtonCancel();
            touchBegin = gesture.GetTouchToWorldPoint(10);
            canTouch = true;
            canSwipe = true;
            dialogMushroomDetail.SetActive(false);
            isShowDialog = false;
            listBoxMenu[0].enabled = true;
        }
        else if (gesture.pickedObject == buttonGoTitle && canTouch && !isShowDialog)
        {
            ControlSound.instance.PlaySoundButtonClickOther();
            canTouch = false;
            ZoomInButton(buttonGoTitle, 4);
        }
        else if ((gesture.pickedObject == buttonGoRoom && canTouch && !isShowDialog) || 
            (gesture.pickedObject == buttonGoRoom && PlayerPrefs.GetInt("CGCPBTutorial") == 0))
        {
            // The room button also responds while the tutorial value is 0, even with canTouch
            // false.
            ControlSound.instance.PlaySoundButtonClickOther();
            canTouch = false;
            ZoomInButton(buttonGoRoom, 5);
        }
        else if (gesture.pickedObject == buttonGoStore && canTouch && !isShowDialog)
        {
            ControlSound.instance.PlaySoundButtonClickOther();
            canTouch = false;
            ZoomInButton(buttonGoStore, 6);
        }
        else if (gesture.pickedObject == buttonGoCollect && canTouch && !isShowDialog)
        {
            ControlSound.instance.PlaySoundButtonClickOther();
            canTouch = false;
            ZoomInButton(buttonGoCollect, 7);
        }

        if (gesture.pickedObject == hoiThoai) {
            ControlSound.instance.PlaySoundButtonClickOK();
        }
    }

    public void On_TouchDown(Gesture gesture)
    {
        if (gesture.pickedObject == buttonNext && canSwipe)
        {
           
            tkButtonNext.SetSprite(1);
        }
        else if (gesture.pickedObject == buttonPrevious && canSwipe)
        {
           
            tkButtonPrevious.SetSprite(1);
        }
    }

    /// <summary>
    /// Release decides between a swipe and a tap. A horizontal move of more than 0.25 world units
    /// is a swipe: a leftward move shifts the grid one page left, a rightward move one page right,
    /// measured from the position recorded at touch start. Targets are rounded to one decimal so
    /// repeated 6.4 steps don't drift. No move starts if the target would reach -50 or beyond on
    /// the left, or 4 or beyond on the right.
    /// </summary>
    public void On_TouchUp(Gesture gesture)
    {
        if (!isShowDialog && canTouch && !isMenuShow)
        {
            touchEnd = gesture.GetTouchToWorldPoint(10);
            if (Mathf.Abs(touchEnd.x - touchBegin.x) > 0.25f && canSwipe)
            {
                if (touchEnd.x < touchBegin.x)
                {
                    moveTo = (float)System.Math.Round(posGame.x - sizeSwipe, 1);
                    if (moveTo > -50)
                    {
                        // canSwipe stays false until MoveDone, so no second move can start while
                        // the tween is still running.
                        canSwipe = false;
                        this.gameObject.transform.DOMoveX(moveTo, 0.25f)
                            .OnStart(MoveBegin)
                            .OnComplete(MoveDone);
                    }
                }
                else
                {
                    moveTo = (float)System.Math.Round(posGame.x + sizeSwipe, 1);
                    if (moveTo < 4)
                    {
                        canSwipe = false;
                        this.gameObject.transform.DOMoveX(moveTo, 0.25f)
                            .OnStart(MoveBegin)
                            .OnComplete(MoveDone);
                    }
                }
            }
            else
            {
                // A tapped card's Image child has the same index as its record in listAllMushroom.
                // That record is passed to MushroomDetailScript through static fields before the
                // dialog is shown.
                for (int i = 0; i < listMushroomGameObj.Count; i++)
                {
                    if (gesture.pickedObject == listMushroomGameObj[i].transform.Find("Image").gameObject && !isMenuShow)
                    {
                        if (CheckNew(listAllMushroom[i].Id))
                            MushroomDetailScript.isNew = true;
                        else
                            MushroomDetailScript.isNew = false;

                        ControlSound.instance.PlaySoundButtonClickItem();
                        MushroomDetailScript.mushroom = listAllMushroom[i];
                        dialogMushroomDetail.SetActive(true);
                        listBoxMenu[0].enabled = false;
                        isShowDialog = true;
                    }
                }

                // Arrow taps page the same way as swipes but animate over 0.5 s.
                if (gesture.pickedObject == buttonNext && canSwipe)
                {
                    tkButtonNext.SetSprite(15);
                    moveTo = (float)System.Math.Round(posGame.x - sizeSwipe, 1);
                    if (moveTo > -50)
                    {
                        canSwipe = false;
                        this.gameObject.transform.DOMoveX(moveTo, 0.5f)
                            .OnStart(MoveBegin)
                            .OnComplete(MoveDone);
                    }
                }
                else if (gesture.pickedObject == buttonPrevious && canSwipe)
                {
                    tkButtonPrevious.SetSprite(15);
                    moveTo = (float)System.Math.Round(posGame.x + sizeSwipe, 1);
                    if (moveTo < 4)
                    {
                        canSwipe = false;
                        this.gameObject.transform.DOMoveX(moveTo, 0.5f)
                            .OnStart(MoveBegin)
                            .OnComplete(MoveDone);
                    }
                }
            }
        }

        // scroll menu
        if (gesture.pickedObject == scrollMenu && !isShowDialog && (canTouch || PlayerPrefs.GetInt("CGCPBTutorial") == 0)) {
            // The scroll menu can be toggled during the tutorial even with canTouch false, and
            // input stays off until MoveMenuDone. An even menuShow drops the menu to local y 3
            // with a bounce and hides the hand; an odd one raises it back to 9.2.
            ControlSound.instance.PlaySoundButtonClickOther();
            canTouch = false;
            canSwipe = false;
            if (menuShow % 2 == 0) {

                banTay.gameObject.SetActive(false);
                isMenuShow = true;
                scrollMenu.transform.DOLocalMoveY(3f, 1f)
                    .SetEase(Ease.OutBounce)
                    .OnComplete(MoveMenuDone);
            } else {
                isMenuShow = false;
                scrollMenu.transform.DOLocalMoveY(9.2f, 0.5f)
                    .SetEase(Ease.Linear)
                    .OnComplete(MoveMenuDone);
            }
        }

        if (gesture.pickedObject == hoiThoai) {
            // Tapping the tutorial speech bubble advances to Step2.
            Step2();
        }
    }

    private void MoveDone()
    {
        canSwipe = true;
    }

    /// <summary>
    /// Runs when a page move starts and hides any arrow that would point past the end. A target
    /// whose integer part is -1 hides Previous, -46 hides Next, and any other target shows the
    /// arrows again.
    /// </summary>
    private void MoveBegin()
    {
        if ((int)moveTo == -1)
        {
            buttonPrevious.SetActive(false);
        }
        else
        {
            if (!buttonPrevious.activeInHierarchy)
                buttonPrevious.SetActive(true);
        }

        if ((int)moveTo == -46)
        {
            buttonNext.SetActive(false);
        }
        else
        {
            if (!buttonNext.activeInHierarchy)
                buttonNext.SetActive(true);
        }
    }

    /// <summary>
    /// Shrinks the button to 0.95 over 0.2 s; ZoomOutButton then restores it, using idButton to
    /// find the button again.
    /// </summary>
    private void ZoomInButton(GameObject button, int _idButton)
    {
        idButton = _idButton;
        button.transform.DOScale(0.95f, 0.2f)
            .OnComplete(ZoomOutButton);
        ;
    }

    /// <summary>
    /// Maps idButton back to its button and scales it to full size; ZoomDone then runs that
    /// button's action.
    /// </summary>
    private void ZoomOutButton()
    {
        GameObject button = null;
        if (idButton == 1)
        {
            button = buttonBack;
        }
        else if (idButton == 2)
        {
            button = buttonCloseDialogMushroomDetail;
        }
        else if (idButton == 4)
        {
            button = buttonGoTitle;
        }
        else if (idButton == 5)
        {
            button = buttonGoRoom;
        }
        else if (idButton == 6)
        {
            button = buttonGoStore;
        }
        else if (idButton == 7)
        {
            button = buttonGoCollect;
        }
        button.transform.DOScale(1f, 0.2f).
            OnComplete(ZoomOutButton)
            .OnComplete(ZoomDone);
    }

    /// <summary>
    /// Back (1) only turns touch back on. Buttons 4–7 store the destination name in
    /// Common.nameScene, destroy the tk2d camera and load the Loading scene.
    /// </summary>
    private void ZoomDone()
    {
        if (idButton == 1)
        {
            canTouch = true;
        }
        else if (idButton == 2)
        {
        }
        else if (idButton == 4)
        {
            Common.nameScene = "TitleScene";
            DestroyImmediate(tk2dcamera.gameObject);
            Application.LoadLevel("Loading");
        }
        else if (idButton == 5)
        {
            Common.nameScene = "PlayScene";
            DestroyImmediate(tk2dcamera.gameObject);
            Application.LoadLevel("Loading");
        }
        else if (idButton == 6)
        {
            Common.nameScene = "StoreScene";
            DestroyImmediate(tk2dcamera.gameObject);
            Application.LoadLevel("Loading");
        }
        else if (idButton == 7)
        {
            Common.nameScene = "CollectionScene";
            DestroyImmediate(tk2dcamera.gameObject);
            Application.LoadLevel("Loading");
        }
    }

    /// <summary>
    /// During the tutorial a finished menu move advances to Step3 without counting the toggle or
    /// enabling input. Otherwise it counts the toggle and restores touch and swipe.
    /// </summary>
    private void MoveMenuDone()
    {
        if (PlayerPrefs.GetInt("CGCPBTutorial") == 0) {
            Step3();
        } else {
            menuShow++;
            canTouch = true;
            canSwipe = true;
        }
    }


    // Step Tutorial
    DG.Tweening.Tween tween1;
    /// <summary>
    /// First tutorial step: shows the bubble text on the Dialog layer and blocks input (canTouch
    /// false, isShowDialog true) until the bubble is tapped.
    /// </summary>
    private void Step1() {
        textContent.GetComponent<Renderer>().sortingLayerName = "Dialog";
        textContent.GetComponent<Renderer>().sortingOrder = 2;
        textContent.text = "癒されるお...\nこの調子でどんどんコレクションするお";
        canTouch = false;
        isShowDialog = true;
        banTay.SetActive(false);
    }

    /// <summary>
    /// Second step hides the bubble and starts an endless back-and-forth hand animation, kept in
    /// tween1 so Step3 can stop it. Clearing isShowDialog lets the scroll menu tap go through.
    /// </summary>
    private void Step2() {
        hoiThoai.SetActive(false);
        banTay.SetActive(true);
        tween1 = banTay.transform.DOLocalMoveX(banTay.transform.position.x + 0.3f, 0.3f).SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.InSine);
        isShowDialog = false;
    }

    /// <summary>
    /// Third step, after the menu opens: stops the first hand loop and keeps swipes and card taps
    /// off through isMenuShow. It leaves only menu collider 3 enabled and moves the hand to a new
    /// looping spot; this tween is not stored.
    /// </summary>
    private void Step3() {
        DG.Tweening.TweenExtensions.Kill(tween1);
        isMenuShow = true;
        for (int i = 0; i < listBoxMenu.Length; i++) {
            if (i == 3) {
                listBoxMenu[i].enabled = true;
            } else {
                listBoxMenu[i].enabled = false;
            }
        }
        banTay.SetActive(true);
        banTay.transform.localPosition = new Vector2(0.8f, 3.9f);
        banTay.transform.DOLocalMoveX(banTay.transform.position.x + 0.4f, 0.3f).SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.InSine);
    }
}
