using UnityEngine;

public static partial class Scenes
{
	static void PlayScene()
	{
		Camera();
		Build.FillAll();
	}
}
