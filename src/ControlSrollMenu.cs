/*
 * Runs a slide-out menu panel and routes touches on it, on its buy-item button and on four scene
 * buttons. On touch start it only plays click sounds; the actions happen on touch up. Tapping the
 * panel toggles it between local Y 9.25 (closed) and Y 2 (open) with a DOTween move. The buy-item
 * button closes the panel and opens the store dialog, and each scene button loads the "Loading"
 * scene with Common.nameScene set. statusTouch blocks further taps while a move runs, and
 * SetStatus clears the block when the tween completes.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
public class ControlSrollMenu : MonoBehaviour
{
    public GameObject objBuyItem;
    public GameObject objDialogHasItem;
	public List<GameObject> listObjFace;
	private ControlContentStore controlContentStore;
	
	private Vector3 moveUp;
	private Vector3 moveDown;
	/// <summary>
	/// True while the panel is open at Y 2 and false while it is closed at Y 9.25.
	/// </summary>
	private bool up;
	public bool statusTouch; 

	private Transform thisTransfrom;
    public GameObject buttonCollect;
    public GameObject buttonHome;
    public GameObject buttonStore;
    public GameObject buttonCanPhong;

	private void Awake()
	{
        // Requires ControlSound.instance to exist before this Awake runs.
        ControlSound.instance.PlaySoundBGPlay();

		thisTransfrom = transform;
		controlContentStore = objDialogHasItem.GetComponent<ControlContentStore>();
		Common.clickBarItem = false;
	}

	// Use this for initialization
	private void Start () 
    {
	    up = false;
	  	statusTouch = true;
		Common.showMenu = false;
		Common.clickBarItem = false;
	}

	private void OnEnable()
	{
		EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_TouchStart += On_TouchStart;
	}

	private void OnDisable()
	{
		// Removing a handler that is not subscribed does nothing for a C# event, so calling this
		// from both OnDisable and OnDestroy is harmless.
		UnsubscribeEvent();	
	}

	private void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_TouchStart -= On_TouchStart;
	}

    public void On_TouchStart(Gesture gesture)
    {
        // The panel and buy-item sounds need statusTouch set and no dialog open, but the four
        // scene buttons play their sound in any state.
        if (gesture.pickedObject == this.gameObject && statusTouch && !Common.showDialog)
        {
            ControlSound.instance.PlaySoundButtonClickOther();
        }
        else if (gesture.pickedObject == objBuyItem && !Common.showDialog && statusTouch)
        {
            ControlSound.instance.PlaySoundButtonClickOther();            
        }
        else if (gesture.pickedObject == buttonHome)
        {
            ControlSound.instance.PlaySoundButtonClickOther(); ;
        }
        else if(gesture.pickedObject == buttonCollect)
        {
            ControlSound.instance.PlaySoundButtonClickOther(); ;
        }
        else if(gesture.pickedObject == buttonStore)
        {
            ControlSound.instance.PlaySoundButtonClickOther(); ;
        }
        else if(gesture.pickedObject == buttonCanPhong)
        {
            ControlSound.instance.PlaySoundButtonClickOther(); ;
        }
    }

    public void On_TouchUp(Gesture gesture)
	{
		// A panel toggle is refused while a move is running, while a dialog, see-around mode or
		// debug panel is active, and after the buy-item path has set clickBarItem.
		if( gesture.pickedObject == this.gameObject && statusTouch && !Common.showDialog && !Common.seeAround && !Common.clickBarItem && !Common.showDebugPlay)
		{
			
			if(up)
			{
                // Closing turns room and coin colliders back on so the scene behind can be tapped
                // again.
                thisTransfrom.DOLocalMoveY(9.25f,0.5f).SetEase(Ease.Linear).OnComplete(SetStatus);
				for (int i = 0; i < Common.listColliderRoom.Count; i++)
				{
					Common.listColliderRoom[i].enabled = true;
					// Coin colliders are indexed by the room list's count, so listColliderCoin
					// needs at least as many entries. If the room list is empty the loop never
					// runs and Common.showMenu keeps its old value.
					Common.listColliderCoin[i].enabled = true;
					Common.showMenu = false;
				}
			}
			else
			{
                // Opening uses a 1 s bounce to Y 2 and disables room and coin colliders so taps do
                // not pass through to them.
                thisTransfrom.DOLocalMoveY(2f,1f).SetEase(Ease.OutBounce).OnComplete(SetStatus);
				for (int i = 0; i < Common.listColliderRoom.Count; i++)
				{
					Common.listColliderRoom[i].enabled = false;
					Common.listColliderCoin[i].enabled = false;
					Common.showMenu = true;
				}
			}
			up = !up;
			statusTouch = false;
		}

        else if (gesture.pickedObject == objBuyItem && !Common.showDialog && statusTouch && !Common.showDebugPlay)
        {
            // Buying closes the panel the same way as a toggle-close and sets clickBarItem, which
            // keeps the panel toggle blocked.
            Common.showDialog = true;
            statusTouch = false;
			thisTransfrom.DOLocalMoveY(9.25f,0.5f).SetEase(Ease.Linear).OnComplete(SetStatus);
			Common.showMenu = false;
			up = false;
			Common.clickBarItem = true;
			
			// Faces, harvest flowers and harvest checks are all cleared before the store dialog
			// appears.
			for (int i = 0; i < listObjFace.Count; i++)
			{
				if (listObjFace[i].activeInHierarchy)
				{
					listObjFace[i].SetActive(false);
				}
			}

			for (int i = 0; i < Common.listHoaThuThap.Count; i++)
			{
				Common.listHoaThuThap[i].SetActive(false);
			}
			
			for (int i = 0; i < Common.listControlRoom.Count; i++) 
			{
				Common.listControlRoom[i].CancelCheckThuHoach();	
			}
			
			objDialogHasItem.SetActive(true);
			// These flags are set before LoadData is called.
			controlContentStore.clickRoom = false;
			Common.typeClickItem = false;
			controlContentStore.LoadData();
        }else if(gesture.pickedObject == buttonHome && !Common.showDebugPlay)
        {
            Common.nameScene = "TitleScene";
            // Killing every tween also drops a pending SetStatus callback before the scene is
            // replaced.
            DOTween.KillAll();
            Application.LoadLevel("Loading");
        }else if(gesture.pickedObject == buttonCollect && !Common.showDebugPlay)
        {
            Common.nameScene = "CollectionScene";
            DOTween.KillAll();
            Application.LoadLevel("Loading");
        }else if(gesture.pickedObject == buttonStore && !Common.showDebugPlay)
        {
            Common.nameScene = "StoreScene";
            DOTween.KillAll();
            Application.LoadLevel("Loading");
        }else if(gesture.pickedObject == buttonCanPhong && !Common.showDebugPlay)
        {
            Common.nameScene = "PlayScene";
            DOTween.KillAll();
            Application.LoadLevel("Loading");
        }		

	}

	private void SetStatus()
	{
		statusTouch = true;
	}

	// Update is called once per frame
	void Update ()
	{

    }
}
