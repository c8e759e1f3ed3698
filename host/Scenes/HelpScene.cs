using UnityEngine;

public static partial class Scenes
{
	static void HelpScene()
	{
		Camera();
		Build.FillAll();
	}
}
