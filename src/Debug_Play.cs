/*
 * Shows a debug panel when this object is tapped, but only when Common reports no debug panel,
 * dialog or look-around mode already active. The first three panel buttons each run one action and
 * then block further button taps until a short punch tween ends. The fourth button closes the
 * panel, hides every button, and clears and refreshes each room controller. The canTouch flag,
 * shared by the touch handler and ResetTouch, keeps a second action from starting while a tween is
 * still playing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class Debug_Play : MonoBehaviour {

	List<NuoiMoc> listNuoiMoc = null;
	public List<GameObject> listObjDebug;
	/// <summary>
	/// Cleared when an action button runs; set again by ResetTouch when that button's tween
	/// completes, or when the fourth button is tapped.
	/// </summary>
	bool canTouch;

	void Start () {
		canTouch = true;
	
	}
	
	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
	
	void On_TouchStart(Gesture gesture)
	{
		if(gesture.pickedObject == this.gameObject && !Common.showDebugPlay && !Common.showDialog && !Common.seeAround)
		{
			ControlSound.instance.PlaySoundButtonClickOther();
			Common.showDebugPlay = true;
			for(int i = 0; i < listObjDebug.Count; i ++)
			{
				listObjDebug[i].SetActive(true);
			}
		}
		else if(gesture.pickedObject == listObjDebug[0] && canTouch)
		{
			canTouch = false;
			ControlSound.instance.PlaySoundButtonClickOther();
			ChucNangMot();
			// Shakes the button 0.02 units along x for 1 second, with 10 vibrations and elasticity
			// 1, then calls ResetTouch on completion.
			listObjDebug[0].transform.DOPunchPosition(new Vector3(0.02f,0,0),1,10,1).OnComplete(ResetTouch);
		}
		else if(gesture.pickedObject == listObjDebug[1] && canTouch)
		{
			canTouch = false;
			ControlSound.instance.PlaySoundButtonClickOther();
			ChucNangHai();
			listObjDebug[1].transform.DOPunchPosition(new Vector3(0.02f,0,0),1,10,1).OnComplete(ResetTouch);
		}
		else if(gesture.pickedObject == listObjDebug[2] && canTouch)
		{
			canTouch = false;
			ControlSound.instance.PlaySoundButtonClickOther();
			ChucNangBa();
			listObjDebug[2].transform.DOPunchPosition(new Vector3(0.02f,0,0),1,10,1).OnComplete(ResetTouch);
		}
		else if(gesture.pickedObject == listObjDebug[3])
		{
			ControlSound.instance.PlaySoundButtonClickOther();
			canTouch = true;
			Close();
		}
	}
	
	void ResetTouch()
	{
		canTouch = true;
	}
	
	protected void Close()
	{
		Common.showDebugPlay = false;
		ControlSound.instance.PlaySoundButtonCancel();
		// The loop runs to Common.listRoom's count but indexes Common.listControlRoom, so that
		// list must hold at least as many entries.
		for(int i = 0; i < Common.listRoom.Count; i ++)
		{
			Common.listControlRoom[i].ClearText();
			Common.listControlRoom[i].UpdateRoom();
		}
		for(int i = 0; i < listObjDebug.Count; i ++)
		{
			listObjDebug[i].SetActive(false);
		}
	}

	protected void ChucNangHai ()
	{
		// Passes first arguments 1 through 30, each with 0 as the second argument.
		for(int i = 0; i < 30; i ++)
		{
			Common.ds.CreateHasMushRoom(i+1,0);
		}
	}

	protected void ChucNangBa()
	{
		Common.ds.ClearData();
	}

	protected void ChucNangMot()
	{
		// ToList evaluates the sequence once, so the loop indexes a fixed list instead of
		// enumerating again.
		listNuoiMoc = Common.ds.GetAllNuoiMoc().ToList();
		for(int i = 0; i < listNuoiMoc.Count; i ++)
		{
			NuoiMoc nuoiCheck = listNuoiMoc[i];
			Common.ds.UpdateDateEndDebug(nuoiCheck.Id, nuoiCheck.DateStart);
		}

		// Rooms are refreshed after the updates so they show the changed data.
		for(int i = 0; i < Common.listRoom.Count; i ++)
		{
			Common.listControlRoom[i].UpdateRoom();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
