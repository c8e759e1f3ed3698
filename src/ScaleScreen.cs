using UnityEngine;

public class ScaleScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Ratio to a 640x1136 reference; a 1280x2272 screen gives a scale of 2,2,1.
		Vector3 temp= new Vector3(Screen.width / 640.0f, Screen.height / 1136.0f,1);
		transform.localPosition =Vector3.zero;
		transform.localScale = temp;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
