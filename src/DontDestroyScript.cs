using UnityEngine;

public class DontDestroyScript : MonoBehaviour {

	void Start () {
		// Runs in Start, so the object is only marked persistent after its first frame; a
		// duplicate appears if its scene loads again.
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update () {

	}

}
