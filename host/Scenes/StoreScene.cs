using UnityEngine;

public static partial class Scenes
{
	static void StoreScene()
	{
		Camera();
		Build.FillAll();
	}
}
