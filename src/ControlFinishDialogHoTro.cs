/*
 * Handles the closing dialog of the HoTro item flow. The OK button and Escape both reload every
 * room, re-enable room and coin colliders, reset the shared prompt text, clear Common.showDialog,
 * showDialogItemHoTro and clickBarItem, and hide the dialog.
 */
using UnityEngine;

public class ControlFinishDialogHoTro : MonoBehaviour
{
	public GameObject objBtnOk;

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
            ControlSound.instance.PlaySoundButtonCancel();
            // Loops over listRoom.Count but indexes listControlRoom, and over
            // listColliderRoom.Count but indexes listColliderCoin, so each pair of shared lists
            // must match in length.
            for (int i = 0; i < Common.listRoom.Count; i++)
            {
                Common.listControlRoom[i].UpdateRoom();
            }
            for (int i = 0; i < Common.listColliderRoom.Count; i++)
            {
                Common.listColliderRoom[i].enabled = true;
                Common.listColliderCoin[i].enabled = true;
            }
            Common.txtKLRoom.text = "エリアを選択して下さい";
            Common.showDialog = false;
            // With showDialogItemHoTro cleared, the next room tap in ControlRoom takes the normal
            // dialog branch instead of the HoTro one.
            Common.showDialogItemHoTro = false;
            Common.clickBarItem = false;
            gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Touches are handled only while the dialog is visible.
	/// </summary>
	void OnEnable()
	{
        EasyTouch.On_TouchStart += On_TouchStart;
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
    }

	#region Event EasyTouchEvent

	void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickedObject == objBtnOk) 
		{
            ControlSound.instance.PlaySoundButtonClickOK();
            for (int i = 0; i < Common.listRoom.Count; i++)
            {
                Common.listControlRoom[i].UpdateRoom();
            }
            for (int i = 0; i < Common.listColliderRoom.Count; i++)
            {
                Common.listColliderRoom[i].enabled = true;
                Common.listColliderCoin[i].enabled = true;
            }
            Common.txtKLRoom.text = "エリアを選択して下さい";
            Common.showDialog = false;
            Common.showDialogItemHoTro = false;
            Common.clickBarItem = false;
            gameObject.SetActive (false);
		}
	}

	#endregion
}
