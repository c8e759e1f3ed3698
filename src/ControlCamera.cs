/*
 * Pans the main camera sideways by dragging. Touch start records the pointer's world position, and
 * each swipe moves the camera by the pointer's travel, except while Common.seeAround or
 * Common.showDialog is set.
 */
using UnityEngine;

public class ControlCamera : MonoBehaviour 
{	Vector3 positionTouch;
	Vector3 trungGian;
	Transform thisTransfrom;

    void OnEnable()
	{	EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_TouchStart += On_TouchStart;
	}
		
	void OnDisable()
	{	UnsubscribeEvent();
	}

	void OnDestroy()
	{	UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{	EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
		
	void On_TouchStart(Gesture gesture)
	{	positionTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}		

	void On_Swipe(Gesture gesture)
	{	if(!Common.seeAround && !Common.showDialog)
		{	Vector3 vectorDiff;
			Vector3 temp1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			vectorDiff= temp1 - positionTouch;
			// After a move, trungGian equals the offset, so the next check resets the anchor to
			// the pointer and each swipe step moves by its own travel only.
			if(vectorDiff.x != trungGian.x){trungGian = vectorDiff;
				float camX = thisTransfrom.position.x + vectorDiff.x;
				thisTransfrom.position = new Vector3(camX, 0, 0);
			}
			if(vectorDiff.x == trungGian.x){positionTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);}

			// Clamps x and forces y and z to 0; for example, x 3.5 plus 0.5 gives 4.0, which is
			// stored as 3.75.
			if(transform.position.x > 3.75f)
				transform.position = new Vector3(3.75f, 0, 0);
			else if(transform.position.x < -3.75f)	
				transform.position = new Vector3(-3.75f, 0, 0);
		}
	}

	private void Awake()
	{	positionTouch = Vector3.zero;
		thisTransfrom = transform;
    }

    // Use this for initialization
    void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
