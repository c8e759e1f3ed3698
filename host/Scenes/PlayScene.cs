/*
 * Builds the play scene by hand. It creates each scripted object, wires inspector fields between
 * them as shared references and lays out fixed ten-row lists. It then hides the dialogs and lets
 * Build.FillAll put placeholders into whatever is still empty. Many fields point at one object, so
 * the rooms, the collider controller and the dialogs all see the same dialogs, label, faces and
 * buttons. Order matters: a dialog's objContent must exist before rows are parented under it, and
 * FillAll comes last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The flat: five rooms (ids 1-5) on a background, five coin spots with their flying coins, the
	/// menu bar with its item bar, the room, harvest, planting and support-item dialogs, the
	/// login-bonus dialog, the tutorial's speech bubble, the debug panel and the nend interstitial.
	/// Dialogs start hidden; each dialog field that the code asks for a script is that script's object.
	/// </summary>
	static void PlayScene()
	{
		Camera().AddComponent<ControlCamera>();
		var colliderRoom = Build.Script<ControlColliderRoom>("ControlColliderRoom");
		var background = Build.Blank("objBackground");
		colliderRoom.objBackground = background;
		var label = Build.Blank("objTextKhoiLuong");
		// The label starts with this text, and the same object is later shared by every room and
		// by the confirm dialog.
		label.GetComponent<TextMesh>().text = "エリアを選択して下さい";
		colliderRoom.objTextKhoiLuong = label;

		// Dialogs, hidden until opened.
		var dialog = Build.Script<ControlDialog>("dialogRoom");
		// Rows takes a ControlDialog, so passing this dialog to it below means
		// ControlDialogUseItemHoTro derives from ControlDialog.
		var useHoTro = Build.Script<ControlDialogUseItemHoTro>("dialogUseItemHoTro");
		var hoTro = Build.Script<ControlDialogHotro>("dialogHoTro");
		// Build.Script makes an object carrying only the script, so a renderer or animator is
		// added by hand, as here and for the effect below.
		hoTro.gameObject.AddComponent<MeshRenderer>();
		var effect = Build.Script<CON_EffectItemHoTro>("effectItemHoTro");
		effect.gameObject.AddComponent<tk2dSpriteAnimator>();
		var noRow = Build.Script<ControlFinishDialogHoTro>("dialogNoRow");
		var xacNhan = Build.Script<ControlDialogXacNhan>("dialogXacNhan");
		var finish = Build.Script<ControlDialogFinish>("dialogFinish");
		var thuThap = Build.Script<ControlDialogThuThap>("dialogThuThap");
		var khongItem = Build.Script<ControlDialogKhongItem>("dialogKhongItem");
		var store = Build.Script<ControlContentStore>("itemBar");
		var menu = Build.Blank("menuBar").AddComponent<ControlSrollMenu>();

		var faces = Build.Blanks("face", 5, background.transform);
		foreach (var f in faces) f.SetActive(false);
		// One list instance goes into all three fields, so the collider controller, menu and
		// finish dialog share the same five faces, all hidden at first.
		colliderRoom.listFace = menu.listObjFace = finish.listFace = faces;
		colliderRoom.listMuiTen = Build.Blanks("muiTen", 5, background.transform);
		foreach (var m in colliderRoom.listMuiTen) m.SetActive(false);

		// Rooms: each knows the other four and carries its ready marker, tagged with its room.
		string[] tags = { "effect_giuong", "effect_ban", "effect_tham", "effect_tu", "effect_bep" };
		var rooms = new List<ControlRoom>();
		for (int i = 0; i < 5; i++)
		{
			// Rooms are children of the background, named room1 to room5; ids run 1 to 5 while i
			// runs 0 to 4.
			var room = Build.Script<ControlRoom>("room" + (i + 1), background.transform);
			room.gameObject.AddComponent<PolygonCollider2D>();
			room.idRoom = i + 1;
			room.objThongBaoNuoiMoc = Build.Blank("objThongBaoNuoiMoc", room.transform);
			room.objThongBaoNuoiMoc.tag = tags[i];
			room.objThongBaoNuoiMoc.SetActive(false);
			// Every room points at the same dialog objects, not copies.
			room.objDialog = dialog.gameObject;
			room.objDialogHoTro = useHoTro.gameObject;
			room.objDialogKhongItem = noRow.gameObject;
			room.objDialogThuHoach = thuThap.gameObject;
			room.objDialogXacNhanMuaItem = xacNhan.gameObject;
			room.objTextInforRoom = label;
			room.objColliderRoom = colliderRoom.gameObject;
			rooms.Add(room);
		}
		// Each room lists the other four in id order; for room3 that is room1, room2, room4,
		// room5. It needs the full list, so it runs after the loop.
		foreach (var room in rooms) room.listRoom = rooms.Where(r => r != room).Select(r => r.gameObject).ToList();
		colliderRoom.listRoom = rooms.Select(r => r.gameObject).ToList();
		// Markers follow room order: index 0 is room1's, index 4 is room5's.
		colliderRoom.listEffectThuThap = rooms.Select(r => r.objThongBaoNuoiMoc).ToList();

		// Room dialog: ten rows (a room of 20 holds at most ten of the lightest item).
		dialog.objStore = useHoTro.objStore = thuThap.objStore = khongItem.objStore = store.gameObject;
		dialog.objBtnThuThap = Build.Blank("objBtnThuThap", dialog.transform);
		dialog.objBtnThuThap.GetComponent<tk2dSprite>().spriteId = 50;
		// Gives the room dialog its content object and four hidden ten-row lists, roomItem0 to
		// roomItem9, roomItemTime0 and so on.
		Rows(dialog, "roomItem");
		Rows(useHoTro, "hoTroItem");
		// Needs the objContent that Rows just created; before it, objContent is null and reading
		// its transform throws.
		useHoTro.listBorder = Hidden(Build.Blanks("border", 10, useHoTro.objContent.transform));
		useHoTro.listVectorBorder = Layout(useHoTro.listBorder, 0f);
		useHoTro.objDialogItemHotro = hoTro.gameObject;
		hoTro.objEffectItemHoTro = effect.gameObject;
		hoTro.listObjectEnable = new List<GameObject> { Build.Blank("btnOK", hoTro.transform), Build.Blank("btnCancel", hoTro.transform) };
		hoTro.btnOK = hoTro.listObjectEnable[0];
		hoTro.btnCancel = hoTro.listObjectEnable[1];

		thuThap.btnThuThap = Build.Blank("btnThuThap", thuThap.transform);
		// The harvest dialog gets the same four-list, ten-row layout that Rows gives, built here
		// under its own field names.
		thuThap.objContent = Build.Blank("objContent", thuThap.transform);
		thuThap.listTextItem = Hidden(Build.Blanks("thuThapItem", 10, thuThap.objContent.transform));
		thuThap.listTextTime = Hidden(Build.Blanks("thuThapTime", 10, thuThap.objContent.transform));
		thuThap.listCheckMark = Hidden(Build.Blanks("thuThapCheck", 10, thuThap.objContent.transform));
		thuThap.listItemUp = Hidden(Build.Blanks("thuThapUp", 10, thuThap.objContent.transform));
		thuThap.listVectorName = Layout(thuThap.listTextItem, -1f);
		thuThap.listVectorTime = Layout(thuThap.listTextTime, 1f);
		thuThap.listVectorCheckMark = Layout(thuThap.listCheckMark, -2f);
		thuThap.listVectorItemUp = Layout(thuThap.listItemUp, -2.3f);
		foreach (var room in rooms)
		{
			// All rooms share the room dialog's harvest button and the harvest dialog's one.
			room.objBtnThuThap = dialog.objBtnThuThap;
			room.objBtnThuThap_2 = thuThap.btnThuThap;
		}

		xacNhan.objTextInformation = label;
		xacNhan.objDialogFinish = finish.gameObject;

		// The item bar: sixteen items with their fit faces and counts, five support items.
		store.objContent = Build.Blank("objContent", store.transform);
		store.objContentHoTro = Build.Blank("objContentHoTro", store.transform);
		// Sixteen goods and five support items, each list built in index order, item0 to item15
		// and so on.
		store.listItem = Build.Blanks("item", 16, store.objContent.transform);
		store.listDoTuongThich = Build.Blanks("doTuongThich", 16, store.objContent.transform);
		store.listContentCountItem = Build.Blanks("contentCountItem", 16, store.objContent.transform);
		store.listCountItem = Build.Blanks("countItem", 16, store.objContent.transform);
		store.listItemHoTro = Build.Blanks("itemHoTro", 5, store.objContentHoTro.transform);
		store.listContentCountItemHoTro = Build.Blanks("contentCountItemHoTro", 5, store.objContentHoTro.transform);
		store.listCountItemHoTro = Build.Blanks("countItemHoTro", 5, store.objContentHoTro.transform);
		store.objDialogConfirm = xacNhan.gameObject;
		store.objDialogItemHotro = hoTro.gameObject;
		store.objShowItemHoTro = useHoTro.gameObject;
		store.objNonItemNuoi = noRow.gameObject;
		store.dialogKhongItem = khongItem.gameObject;
		// Both store fields name the same menu bar, and the menu points back at the store through
		// objDialogHasItem.
		store.objSrollMenu = store.scrollMenu = menu.gameObject;
		store.objDialogItemHoTro = hoTro.gameObject;
		menu.objDialogHasItem = store.gameObject;
		colliderRoom.objMenu = menu.gameObject;
		colliderRoom.listDialogStore = new List<GameObject> { store.gameObject };

		// Money and level texts.
		var money = Build.Blank("textMoney");
		// The money text is kept because every flying coin writes to its TextMesh; the level text
		// needs no reference.
		money.AddComponent<ControlText>().txtTextMoney = true;
		Build.Blank("textLevel").AddComponent<ControlText>().txtTextLevel = true;

		// Coin spots (CoinBonus rows 1-5), each with its own flying coin, which sits outside the spot.
		var coins = new List<GameObject>();
		for (int i = 1; i <= 5; i++)
		{
			// Flying coins are root objects, not children of their spot, so hiding a spot leaves
			// its coin as it is.
			var tienBay = Build.Script<ControlTienBayScript>("tienBay" + i);
			tienBay.textMesh = Build.Blank("textMesh", tienBay.transform).GetComponent<TextMesh>();
			tienBay.tienBay = Build.Blank("animTienBay", tienBay.transform);
			tienBay.animator = tienBay.tienBay.GetComponent<tk2dSpriteAnimator>();
			tienBay.textMoney = money.GetComponent<TextMesh>();
			var coin = Build.Blank("coin" + i, background.transform).AddComponent<ControlPickMoneyDaily>();
			// Spot i gets i as both its position id and its button id, 1 to 5.
			coin.idViTri = coin.idButton = i;
			coin.tienBay = tienBay.gameObject;
			coin.tienBayScript = tienBay;
			coins.Add(coin.gameObject);
		}
		colliderRoom.listCoinBonus = coins;
		colliderRoom.hieuUngTien3 = coins[2];

		// Login bonus dialog and the tutorial's speech bubble.
		colliderRoom.dialogBonusMoney = Build.Blank("dialogBonusMoney");
		colliderRoom.buttonOKBonus = Build.Blank("buttonOKBonus", colliderRoom.dialogBonusMoney.transform);
		colliderRoom.textBonus500 = Build.Blank("textBonus500", colliderRoom.dialogBonusMoney.transform).GetComponent<TextMesh>();
		// The bonus dialog is hidden once its children exist; the tutorial and its bubble stay
		// active.
		colliderRoom.dialogBonusMoney.SetActive(false);
		colliderRoom.tutorial = Build.Blank("tutorial");
		colliderRoom.hoiThoai = Build.Blank("hoiThoai", colliderRoom.tutorial.transform);
		colliderRoom.textContent = Build.Blank("textContent", colliderRoom.hoiThoai.transform).GetComponent<TextMesh>();
		colliderRoom.posMuiTen = Build.Blank("posMuiTen", colliderRoom.hoiThoai.transform).transform;
		colliderRoom.arasa = Build.Blank("arasa", colliderRoom.tutorial.transform);
		colliderRoom.banTay = Build.Blank("banTay", colliderRoom.tutorial.transform).transform;

		// Buttons that close a dialog give the rooms their taps back.
		dialog.btnCancel = Build.Blank("btnCancel", dialog.transform);
		thuThap.btnCancel = Build.Blank("btnCancel", thuThap.transform);
		useHoTro.btnCancel = Build.Blank("btnCancel", useHoTro.transform);
		xacNhan.btnExit = Build.Blank("btnExit", xacNhan.transform);
		noRow.objBtnOk = Build.Blank("objBtnOk", noRow.transform);
		finish.objBtnOk = Build.Blank("objBtnOk", finish.transform);
		finish.objBtnCancel = Build.Blank("objBtnCancel", finish.transform);
		store.objCancel = Build.Blank("objCancel", store.transform);
		// Nine close buttons, including the support dialog's btnCancel from listObjectEnable, are
		// listed together for the collider controller.
		colliderRoom.listButtonDialog = new List<GameObject> { dialog.btnCancel, thuThap.btnCancel, useHoTro.btnCancel, xacNhan.btnExit,
			noRow.objBtnOk, finish.objBtnOk, finish.objBtnCancel, hoTro.btnCancel, store.objCancel };

		// The debug panel's four buttons: finish timers, fill the collection, clear data, close.
		var debug = Build.Blank("debugPlay").AddComponent<Debug_Play>();
		debug.listObjDebug = Hidden(Build.Blanks("btnDebugPlay", 4, debug.transform));

		Build.Script<NendInterstitialManagerScript>("NendInterstitial");
		// Dialogs are switched off only after all wiring, and their children go with them: their
		// texts fail activeInHierarchy, so Player.Texts leaves them out.
		foreach (var d in new Component[] { dialog, useHoTro, hoTro, effect, noRow, xacNhan, finish, thuThap, khongItem, store })
			d.gameObject.SetActive(false);
		// Runs last because it fills only empty fields: what is wired above is kept, and an empty
		// game-script field would take the first matching script in the scene.
		Build.FillAll();
	}

	/// <summary>
	/// Hides each object and returns the same list, so it can wrap Build.Blanks in one assignment.
	/// </summary>
	static List<GameObject> Hidden(List<GameObject> list)
	{
		foreach (var g in list) g.SetActive(false);
		return list;
	}

	/// <summary>Rows one under another in the dialog's content; the stored positions that OnEnable puts them back to.</summary>
	static List<Vector3> Layout(List<GameObject> rows, float x)
	{
		// Row i sits at y 0.9 - 0.6 i: row 0 at 0.9, row 1 at 0.3, row 9 at -4.5; x picks the
		// column.
		var at = rows.Select((r, i) => new Vector3(x, 0.9f - 0.6f * i, 0f)).ToList();
		for (int i = 0; i < rows.Count; i++) rows[i].transform.localPosition = at[i];
		return at;
	}

	/// <summary>A dialog's ten rows of name, time, check mark and "up" marker, hidden until filled.</summary>
	static void Rows(ControlDialog d, string prefix)
	{
		// The content object comes first, since every row list is parented under it.
		d.objContent = Build.Blank("objContent", d.transform);
		d.listItemDialog = Hidden(Build.Blanks(prefix, 10, d.objContent.transform));
		d.listThoGianItemDialog = Hidden(Build.Blanks(prefix + "Time", 10, d.objContent.transform));
		d.listCheckMark = Hidden(Build.Blanks(prefix + "Check", 10, d.objContent.transform));
		d.listThongBaoUp = Hidden(Build.Blanks(prefix + "Up", 10, d.objContent.transform));
		// Columns: names at x -1, times at 1, check marks at -2, up markers at -2.3.
		d.listVectorName = Layout(d.listItemDialog, -1f);
		d.listVectorTime = Layout(d.listThoGianItemDialog, 1f);
		d.listTransFromUp = Layout(d.listThongBaoUp, -2.3f);
		d.listVectorCheckMark = Layout(d.listCheckMark, -2f);
	}
}
