using UnityEngine;

public static partial class Scenes
{
	static void TitleScene()
	{
		Camera();
		Build.FillAll();
	}
}
