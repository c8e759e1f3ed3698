using UnityEngine;

/// <summary>
/// The scene table: for each scene name that the game loads, the objects that carry its scripts
/// and the inspector fields that the code reads. Each scene is in its own file under Scenes/.
/// </summary>
public static partial class Scenes
{
	public const string First = "FirstScene";

	public static void Register()
	{
		Engine.Scenes[First] = FirstScene;
		Engine.Scenes["Loading"] = Loading;
		Engine.Scenes["TitleScene"] = TitleScene;
		Engine.Scenes["HelpScene"] = HelpScene;
		Engine.Scenes["TutorialScene"] = TutorialScene;
		Engine.Scenes["PlayScene"] = PlayScene;
		Engine.Scenes["ResultScene"] = ResultScene;
		Engine.Scenes["CollectionScene"] = CollectionScene;
		Engine.Scenes["StoreScene"] = StoreScene;
	}

	/// <summary>A camera tagged MainCamera, as each scene has (2D Toolkit's, with MainCamera.cs).</summary>
	static GameObject Camera()
	{
		var cam = Build.Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<UnityEngine.Camera>();
		cam.AddComponent<tk2dCamera>();
		cam.AddComponent<MainCamera>();
		return cam;
	}

	/// <summary>A part that is drawn but not tapped: a blank without a collider, shown or hidden at first.</summary>
	static GameObject Part(string name, Transform parent, bool active = true)
	{
		var go = Build.Blank(name, parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>The build's first scene: the PlayerPrefs defaults, the sound kept across scenes, then Loading.</summary>
	static void FirstScene()
	{
		Camera();
		Build.Script<ControlPrefabs>("ControlPrefabs");
		var sound = Build.Obj("ControlSound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<ControlSound>();
		Build.Script<ControlLoading>("ControlLoading").firstLoading = true;
		Build.Script<FixFps>("FixFps");
		Build.Script<DontDestroyScript>("DontDestroy");
		Build.FillAll();
	}

	static void Loading()
	{
		Camera();
		Build.Script<ControlLoading>("ControlLoading");
		Build.FillAll();
	}
}
