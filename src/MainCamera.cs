/*
 * Sets up the tk2d camera at startup: iPad models show the mark object and fit the view to screen
 * height on a black background, while other devices hide the mark.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
	public GameObject mark;

	void Awake() {
		if (SystemInfo.deviceModel.Contains("iPad")) {
			if (mark != null) {
				mark.SetActive(true);
			}
			GetComponent<tk2dCamera>().CurrentResolutionOverride.autoScaleMode = 
					tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
			GetComponent<tk2dCamera>().ScreenCamera.clearFlags = CameraClearFlags.Color;     
			GetComponent<tk2dCamera>().ScreenCamera.backgroundColor = Color.black;
		} else {
			if (mark != null) {
				mark.SetActive(false);
			}
		}
		
		
	}
	
	void Start () {
		// Orthographic size is half the visible height, so a 768-pixel-high screen gives 7.68,
		// spanning 15.36 world units.
		Camera.main.orthographicSize = Screen.height /100f /1;
	}
	
	
}
