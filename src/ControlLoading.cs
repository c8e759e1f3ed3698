/*
 * Loads the scene named in Common.nameScene in the background, replacing that name with TitleScene
 * when firstLoading is set.
 */
using UnityEngine;
using System.Collections;

public class ControlLoading : MonoBehaviour
{
	public bool firstLoading;

	void Awake() 
	{
	}

	// Use this for initialization
	void Start () 
	{
		if (firstLoading) 
		{
			Common.nameScene = "TitleScene";
			firstLoading = false;
		}
		StartCoroutine(NextScene(Common.nameScene));
	}

	IEnumerator NextScene(string name)
	{
        AsyncOperation load = Application.LoadLevelAsync(name);
        load.allowSceneActivation = false;
        // Yielding the bool waits one frame only; activation is then allowed, and the scene
        // switches once loading completes.
        yield return load.isDone;
		load.allowSceneActivation = true;
	}
	// Update is called once per frame
	void Update () 
	{
    }
}
