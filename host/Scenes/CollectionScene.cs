using UnityEngine;

public static partial class Scenes
{
	static void CollectionScene()
	{
		Camera();
		Build.FillAll();
	}
}
