/*
 * Handles EasyTouch taps on a dialog: tapping the cancel object hides this dialog and shows the
 * store object, while tapping the OK button sets Common.nameScene and loads the Loading scene.
 */
using UnityEngine;

public class ControlDialogKhongItem : MonoBehaviour {

	public GameObject objCancel;
	public GameObject btnOk;
	public GameObject objStore;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
	}
	
	public void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	public void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	public void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
	
	public void On_TouchStart(Gesture gesture)
	{
		if(gesture.pickedObject == objCancel)
		{
			gameObject.SetActive(false);
			objStore.SetActive(true);
		}
		else if(gesture.pickedObject == btnOk)
		{
			// The target scene name is stored before the load starts, so it is already set when
			// the Loading scene begins.
			Common.nameScene = "StoreScene";
			Application.LoadLevel("Loading");
		}
	}
}
