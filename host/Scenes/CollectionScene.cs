using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The collection: 30 cards in pages of four (the row moves), the detail dialog, the menu and the tutorial.</summary>
	static void CollectionScene()
	{
		var cam = Camera();
		var ui = Build.Obj("CollectionUI");
		var collection = Build.Script<ControlColectionMushroom>("Collection");
		// The first page stops at -1.6 (MoveBegin's page checks count from there).
		collection.transform.position = new Vector3(-1.6f, 2f, 0f);
		collection.tk2dcamera = cam;

		// A card: its name, the tapped picture, the tray, the new mark and the medal.
		var card = Engine.Prefab(Build.Obj("mushroom"));
		foreach (var part in new[] { "TextName", "Khay", "IconNew", "HuyChuong" }) Part(part, card.transform);
		Build.Blank("Image", card.transform);
		collection.mushroomPrefab = card;

		collection.buttonNext = Build.Blank("buttonNext", ui.transform);
		collection.buttonPrevious = Build.Blank("buttonPrevious", ui.transform);
		collection.buttonPrevious.SetActive(false);
		collection.buttonBack = Build.Blank("buttonBack", ui.transform);

		// The menu drops down when its tab is tapped; its buttons lead to the other scenes.
		collection.scrollMenu = Build.Blank("scrollMenu", ui.transform);
		collection.scrollMenu.transform.localPosition = new Vector3(0f, 9.2f, 0f);
		var menu = collection.scrollMenu.transform;
		collection.buttonGoTitle = Build.Blank("buttonGoTitle", menu);
		collection.buttonGoCollect = Build.Blank("buttonGoCollect", menu);
		collection.buttonGoRoom = Build.Blank("buttonGoRoom", menu);
		collection.buttonGoStore = Build.Blank("buttonGoStore", menu);
		// The detail dialog turns off the first (the tab); the tutorial leaves only the fourth (the room).
		collection.listBoxMenu = new[] { collection.scrollMenu, collection.buttonGoTitle, collection.buttonGoCollect, collection.buttonGoRoom, collection.buttonGoStore }
			.Select(b => b.GetComponent<BoxCollider2D>()).ToArray();

		var detail = Detail(ui.transform);
		collection.dialogMushroomDetail = detail.gameObject;
		collection.buttonCloseDialogMushroomDetail = Build.Blank("buttonCloseDialogMushroomDetail", detail.transform);

		// The tutorial: a bubble, then a hand pointing at the menu and then at the room button.
		collection.tutorial = Part("tutorial", ui.transform);
		collection.hoiThoai = Build.Blank("hoiThoai", collection.tutorial.transform);
		collection.textContent = Part("textContent", collection.hoiThoai.transform).GetComponent<TextMesh>();
		collection.banTay = Part("banTay", collection.tutorial.transform);
		Build.FillAll();
	}
}
