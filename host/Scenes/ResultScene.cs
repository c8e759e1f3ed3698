using UnityEngine;

public static partial class Scenes
{
	static void ResultScene()
	{
		Camera();
		Build.FillAll();
	}
}
