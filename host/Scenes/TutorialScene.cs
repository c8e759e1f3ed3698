using UnityEngine;

public static partial class Scenes
{
	static void TutorialScene()
	{
		Camera();
		Build.FillAll();
	}
}
