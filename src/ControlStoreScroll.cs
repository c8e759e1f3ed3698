/*
 * Runs a store screen with two scrolling shelves, a regular one and a support one, picked by
 * Common.tapStore and paused while Common.storeMenu is set. Awake locks the items above the
 * player's level. On_TouchStart moves the page index sttItem and handles item taps, and On_TouchUp
 * then tweens the shelf to that page. Common.showStoreDialog is shared state: a confirm dialog
 * sets it, and while it is set, item taps and the Escape key are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ControlStoreScroll : BasePlay
{
	/// <summary>
	/// Regular item buttons. Position i is item id i + 1 in Common.ds.GetItem and also indexes
	/// spriteIdNonITtem.
	/// </summary>
	public List<GameObject> listItem;
	/// <summary>
	/// Support item buttons. Position j is support id j + 1 and indexes chuoiSp, so more than five
	/// entries would run past chuoiSp when tapped.
	/// </summary>
	public List<GameObject> listItemSP;
	private List<tk2dSprite> listTk2dItem;
	public GameObject dialogNotMoney;
	public GameObject objDialogXacNhan;
	public GameObject objDialogXacNhanSP;
	public GameObject objDialogFinish;
	public GameObject objContent;
	public GameObject objContentSP;
	public GameObject objtxtSP;
	private Renderer renderContentSP;
	private TextMesh txtContentSP;
	private controlStoreDialogXacNhan _controlDialogXacNhan;
	private ControlStoreXacNhanSP _controlDialogXacNhanSP;
	private List<BoxCollider2D> listCollider;
	public GameObject EffectChan;
	public GameObject EffectLock;
	private Transform transformContent;
	private Transform transformContentSP;
	public GameObject objParent;
	public GameObject btnNext;
	public GameObject btnBack;
	/// <summary>
	/// Index of the support item whose description is showing, or -1 for none. Tapping that same
	/// item again opens its confirm dialog.
	/// </summary>
	public int sttContent;
	/// <summary>
	/// Current page, counted from 1. It runs from 1 to 4 on the support shelf and from 1 to 6 on
	/// the regular shelf.
	/// </summary>
	public int sttItem;
	/// <summary>
	/// Sprite shown for a locked item, one entry per position, so listItem must hold no more than
	/// 16 entries while any position is locked.
	/// </summary>
	private int[] spriteIdNonITtem = new int[] {50,43,40,49,46,48,42,41,47,44,45,37,38,6,7,39};
	private string[] chuoiSp = {"採取成功率が少しUP\n使い切りタイプ",
								"採取成功率がそこそこUP\n使い切りタイプ",
								"放置時間を30分短縮\n使い切りタイプ",
								"放置時間を半分に短縮\n使い切りタイプ",
								"すぐに採取可能になる\n使い切りタイプ"};

	private void Awake() {
		ControlSound.instance.PlaySoundBGStore();
		objDialogXacNhan.SetActive (false);
		objDialogXacNhanSP.SetActive (false);
		dialogNotMoney.SetActive (false);
		objDialogFinish.SetActive (false);
		_controlDialogXacNhan = objDialogXacNhan.GetComponent<controlStoreDialogXacNhan> ();
		_controlDialogXacNhanSP = objDialogXacNhanSP.GetComponent<ControlStoreXacNhanSP> ();
		listCollider = new List<BoxCollider2D> ();
		listTk2dItem = new List<tk2dSprite> ();
		transformContent = objContent.transform;
		txtContentSP = objtxtSP.GetComponent<TextMesh> ();
		renderContentSP = objtxtSP.GetComponent<Renderer> ();
		renderContentSP.sortingLayerName = "Component";
		renderContentSP.sortingOrder = 2;
		transformContentSP = objContentSP.transform;
		// Both lists are filled in the same order as listItem, so index j names the same item in
		// all three.
		for (int i = 0; i < listItem.Count; i++) {
			listCollider.Add(listItem[i].GetComponent<BoxCollider2D>());
			listTk2dItem.Add(listItem[i].GetComponent<tk2dSprite>());
		}

		for (int j = 0; j < listCollider.Count; j++) {
			// Positions at or past the level are locked; for example, at level 3 indexes 0 to 2
			// stay usable, and index 3 and up get the locked sprite and lose their collider, so
			// taps cannot pick them.
			if(j > (Common.level - 1)) {
				listTk2dItem[j].spriteId = spriteIdNonITtem[j];
				listCollider[j].enabled = false;
			}
		}

		// At level 16 every position is unlocked, and the two effect objects are switched.
		if (Common.level == 16) {
			EffectChan.SetActive(true);
			EffectLock.SetActive(false);
		}
	}

	private void Start() {
		Common.showStoreDialog = false;
		sttItem = 1;
		// No support item is selected, so the first tap on any of them only shows its description.
		sttContent = -1;
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// While a store dialog is open, Escape does nothing, so the scene cannot be left
			// behind it.
			if(!Common.showStoreDialog) {
				Common.nameScene = "TitleScene";
				Application.LoadLevel("Loading");
			}
		}
	}
		
	private void OnEnable() {
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	private void OnDisable() {
		UnsubscribeEvent();
	}
	
	private void OnDestroy() {
		UnsubscribeEvent();
	}
	
	/// <summary>
	/// Removing a handler that is not subscribed does nothing, so running this from both OnDisable
	/// and OnDestroy is harmless.
	/// </summary>
	private void UnsubscribeEvent() {
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	private void On_TouchUp(Gesture gesture) {
		// Runs after every touch, not only after button taps, and tweens the shelf to the fixed
		// spot for sttItem; repeat calls aim at the same target. For example, support page 2 moves
		// to -4.13, about 3.47 past page 1.
		if (Common.tapStore == 1 && !Common.storeMenu) {
			switch(sttItem) {
			case 1:
				transformContentSP.DOLocalMoveX(-0.65f, 0.2f).SetEase(Ease.Linear);
				btnNext.SetActive(true);
				btnBack.SetActive(false);
				break;
			case 2:
				btnNext.SetActive(true);
				btnBack.SetActive(true);
				transformContentSP.DOLocalMoveX(-4.13f, 0.2f).SetEase(Ease.Linear);
				break;
			case 3:
				btnNext.SetActive(true);
				btnBack.SetActive(true);
				transformContentSP.DOLocalMoveX(-7.6f, 0.2f).SetEase(Ease.Linear);
				break;
			case 4:
				btnNext.SetActive(false);
				btnBack.SetActive(true);
				transformContentSP.DOLocalMoveX(-11.13f, 0.2f).SetEase(Ease.Linear);
				break;
			}
		} else if (Common.tapStore == 0 && !Common.storeMenu) {
			switch(sttItem) {
			case 1:
				btnNext.SetActive(true);
				btnBack.SetActive(false);
				transformContent.DOLocalMoveX(-0.80f, 0.2f).SetEase(Ease.Linear);
				break;
			case 2:
				btnNext.SetActive(true);
				btnBack.SetActive(true);
				transformContent.DOLocalMoveX(-3.20f, 0.2f).SetEase(Ease.Linear);
				break;
			case 3:
				// Cases 3 and 4 change only the position and leave both buttons as they were.
				transformContent.DOLocalMoveX(-5.54f, 0.2f).SetEase(Ease.Linear);
				break;
			case 4:
				transformContent.DOLocalMoveX(-7.86f, 0.2f).SetEase(Ease.Linear);
				break;
			case 5:
				btnNext.SetActive(true);
				btnBack.SetActive(true);
				transformContent.DOLocalMoveX(-10.20f, 0.2f).SetEase(Ease.Linear);
				break;
			case 6:
				btnNext.SetActive(false);
				btnBack.SetActive(true);
				transformContent.DOLocalMoveX(-12.53f, 0.2f).SetEase(Ease.Linear);
				break;
			}
		}
	}

	/// <summary>
	/// Clears the description and the selection, so the next support tap selects again and does not
	/// open a dialog.
	/// </summary>
	public void ResetTapItemHotro() {
		txtContentSP.text = string.Empty;
		sttContent = -1;
	}

	private void On_TouchStart(Gesture gesture) {
		if (Common.tapStore == 1 && !Common.storeMenu) {
			if(gesture.pickedObject == btnNext) {
				ControlSound.instance.PlaySoundButtonClickOther();
				// The page index is clamped here; On_TouchUp, which comes after, uses the result.
				if(sttItem < 4) {
					sttItem++;
				}
			} else if(gesture.pickedObject == btnBack) {
				ControlSound.instance.PlaySoundButtonClickOther();
				if(sttItem > 1) {
					sttItem--;
				}
			}

			// The confirm check must run before the select loop below. The other way round, a
			// single tap would set sttContent and then match it at once, opening the dialog
			// without the description step.
			for (int j = 0; j < listItemSP.Count; j++) {
				if(gesture.pickedObject == listItemSP[j] && !Common.showStoreDialog && j == sttContent) {
					var itemSupport = Common.ds.GetItemSupport(j + 1);
					// The dialog opens once per record returned. If none come back, nothing opens,
					// and the loop below selects the item again.
					foreach (var r in itemSupport) {
						objDialogXacNhanSP.SetActive(true);
						txtContentSP.text = string.Empty;
						sttContent = -1;
						_controlDialogXacNhanSP.ShowContentDialog(r);
						Common.showStoreDialog = true;
						objParent.SetActive(false);
					}
					break;
				}
			}

			// A first tap shows the item's text and remembers its index. The check on
			// showStoreDialog stops this from running right after a dialog has opened above.
			for (int i = 0; i < listItemSP.Count; i++) {
				if(gesture.pickedObject == listItemSP[i] && !Common.showStoreDialog) {
					ControlSound.instance.PlaySoundButtonClickItem();
					txtContentSP.text = chuoiSp[i];
					sttContent = i;
					break;
				}
			}
		} else if (!Common.storeMenu) {
			if(gesture.pickedObject == btnNext) {
				ControlSound.instance.PlaySoundButtonClickOther();
				if(sttItem < 6) {
					sttItem++;
				}
			} else if(gesture.pickedObject == btnBack) {
				ControlSound.instance.PlaySoundButtonClickOther();
				if(sttItem > 1) {
					sttItem--;
				}
			}
		
			// Regular items have no description step, so one tap opens the confirm dialog for item
			// id i + 1.
			for (int i = 0; i < listItem.Count; i++) {
				if(gesture.pickedObject == listItem[i] && !Common.showStoreDialog) {
					ControlSound.instance.PlaySoundButtonClickItem();
					var item = Common.ds.GetItem(i + 1);
					foreach (var j in item) {
						objDialogXacNhan.SetActive(true);
						_controlDialogXacNhan.ShowContentDialog(j);
						Common.showStoreDialog = true;
						objParent.SetActive(false);
					}
					break;
				}
			}
		}
	}
}
