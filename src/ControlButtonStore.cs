/*
 * Runs a two-tab store screen: tab 0 shows contentItem, and tab 1 shows contentItemHoTro together
 * with contentSP. Start restores the tab saved in Common.tapStore. Pressing a tab button swaps the
 * tab sprites at once, and releasing it switches the content, saves the tab index and resets the
 * ControlStoreScroll paging. Both touch handlers ignore input while Common.showStoreDialog or
 * Common.storeMenu is set.
 */
using UnityEngine;
using DG.Tweening;

public class ControlButtonStore : MonoBehaviour 
{	public GameObject btnItem, btnItemHoTro, contentItem, contentItemHoTro, contentSP, objSp, btnNext, btnBack, objScroll;
	TextMesh txtContent;
	tk2dSprite tkBtnItem, tkBtnItemHoTro;
	Transform transContentItem, transContentItemHoTro;
	ControlStoreScroll controlStoreScroll;

	private void Awake()
	{	tkBtnItem = btnItem.GetComponent<tk2dSprite>();
		tkBtnItemHoTro = btnItemHoTro.GetComponent<tk2dSprite>();
		transContentItem = contentItem.transform;
		transContentItemHoTro = contentItemHoTro.transform;
		txtContent = objSp.GetComponent<TextMesh>();
		controlStoreScroll = objScroll.GetComponent<ControlStoreScroll>();
	}

	void Start () 
	{	if(Common.tapStore == 0)
		{	tkBtnItem.spriteId = 39;
			tkBtnItemHoTro.spriteId = 40;
			contentItem.SetActive(true);
			contentItemHoTro.SetActive(false);
			transContentItem.localPosition = new Vector3(-0.8f, 0f, 0f);
			contentSP.SetActive(false);
		}else if(Common.tapStore == 1)
		{	tkBtnItem.spriteId = 42;
			tkBtnItemHoTro.spriteId = 41;
			contentItem.SetActive(false);
			contentItemHoTro.SetActive(true);
			transContentItemHoTro.localPosition = new Vector3(-0.65f, 0f, 0f);
			contentSP.SetActive(true);
		}

		btnNext.SetActive(true);
		btnBack.SetActive(false);
	}

	void OnEnable()
	{	EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
		
	void OnDisable()
	{	UnsubscribeEvent();
	}

	void OnDestroy()
	{	UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{	EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	void On_TouchStart(Gesture gesture)
	{   
		if(gesture.pickedObject == btnItem && !Common.showStoreDialog && !Common.storeMenu )
		{	ControlSound.instance.PlaySoundButtonClickOther();
			tkBtnItem.spriteId = 39;
			tkBtnItemHoTro.spriteId = 40;

		}else if(gesture.pickedObject == btnItemHoTro && !Common.showStoreDialog && !Common.storeMenu)
		{	ControlSound.instance.PlaySoundButtonClickOther();
			tkBtnItem.spriteId = 42;
			tkBtnItemHoTro.spriteId = 41;
		}
	}

	void On_TouchUp(Gesture gesture)
	{    
		if(gesture.pickedObject == btnItem && !Common.showStoreDialog && !Common.storeMenu)
		{	contentItem.SetActive(true);
			contentItemHoTro.SetActive(false);
			transContentItem.localPosition = new Vector3(-0.8f, 0f, 0f);
			Common.tapStore = 0;
			contentSP.SetActive(false);

			btnNext.SetActive(true);
			btnBack.SetActive(false);

			// The page restarts at item 1, with next shown and back hidden to match a first page.
			controlStoreScroll.sttItem = 1;
			controlStoreScroll.ResetTapItemHotro();

		}else if(gesture.pickedObject == btnItemHoTro && !Common.showStoreDialog && !Common.storeMenu)
		{	txtContent.text = string.Empty;
			contentItem.SetActive(false);
			contentItemHoTro.SetActive(true);
			transContentItemHoTro.localPosition = new Vector3(-0.65f, 0f, 0f);
			contentSP.SetActive(true);

			Common.tapStore = 1;

			btnNext.SetActive(true);
			btnBack.SetActive(false);

			controlStoreScroll.ResetTapItemHotro();
			controlStoreScroll.sttItem = 1;
		}
	}

	void Update () 
	{
	}
}
