/*
 * Keeps game-wide state in static fields that every scene and script shares: sharing links and
 * texts, dialog and menu flags, the current room and item picks, player money and level, weight
 * tables, and one DataService over "i.db". There are no methods, so values change only when other
 * code assigns them, and as statics they persist across Unity scene loads. The store dialogs, for
 * example, read storeMenu and write showStoreDialog, money, tapStore and nameScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class Common {

	//Facebook, twitter etc ...
	public static string LINK_WEB = "http://studio.example";

	public static string LINK_FB_PICTURE_SHARE = "http://games.example/gwdr/gwdr_icon_share.png";
	public static string LINK_FB_SHARE = "http://games.example/gwdr/gwdr.html";
	public static string LINK_FB_NAME_SHARE = "Share test game co gai can phong ban";
	public static string LINK_FB_DESCRIPTION_SHARE = "Game Oheya";
	public static string TEXT_SHARE = "text share social test";
	public static string TEXT_TWITTER_NOT_INSTALLED = "Twitter \n アプリはまだ設定されていません";
	public static string TEXT_LINE_NOT_INSTALLED = "Line \n アプリはまだ設定されていません";

	public static string LINK_MORE_GAME_ANDROID = "http://studio.example/appinfo/";
	public static string LINK_MORE_GAME_IOS = "http://studio.example/appinfo/";
	public static string LINK_MORE = "http://studio.example/appinfo/";
	//end Facebook, twitter etc ...
		


	public static List<int> listIdNewMushroomGet = new List<int>();
	public static List<MushRoom> listMushroomGet = new List<MushRoom>();
	public static List<MushRoom> listMaxKL = new List<MushRoom>();

	public static int soItemThatBai = 0;
	public static int tongNamThu = 0;
	public static string nameRoom = string.Empty;
	public static int idRoom = 0;
	public static int idRoomTemp;
	public static int idItemBuy = 0;
	public static string nameItemBuy = string.Empty;
	public static int spriteItemBuy = 0;

	/// <summary>
	/// Opened once when Common is first touched; the purchase dialog writes item counts through
	/// this shared instance.
	/// </summary>
	public static DataService ds = new DataService ("i.db");
	public static List<int> listGetTypeNamMoc = new List<int>();
	public static string str_level = string.Empty;
	public static bool showDebugPlay;
	public static bool showDialog;
	public static bool showDialogItemHoTro;
	public static bool showStoreDialog;
	public static bool showMenu;
	/// <summary>
	/// While true, both store dialogs ignore their button touches.
	/// </summary>
	public static bool storeMenu;
	public static bool clickBarItem;
	/// <summary>
	/// Starts as "TitleScene"; the purchase-finished dialog sets it to "PlayScene" before loading
	/// the "Loading" scene.
	/// </summary>
	public static string nameScene = "TitleScene";
	public static int idItemHoTro = 0;
	public static int idItemUseUp = 0;
	/// <summary>
	/// These lists have no initializer and stay null until assigned.
	/// </summary>
	public static List<GameObject> listRoom;
	public static List<GameObject> listFace;
	public static List<GameObject> listHoaThuThap;
	public static List<GameObject> listMuiTen;
	public static List<GameObject> listCoin;
	public static List<PolygonCollider2D> listColliderRoom;
	public static List<BoxCollider2D> listColliderCoin;
	public static List<ControlRoom> listControlRoom;

	public static int level;
	public static bool win;
	/// <summary>
	/// Purchases deduct from this and save it at once under the PlayerPrefs key "CGCPBMoney".
	/// </summary>
	public static int money;
	public static int[] listLevel = {60,150,270,390,540,690,840,
		1060,1280,1500,1950,2400,3000,3600,4200,4800};

	/// <summary>
	/// Ten steps each: Normal rises by 3 from 30, Rare by 5 from 50, Srare by 15 from 150, SSrare
	/// by 20 from 300.
	/// </summary>
	public static int[] listGetKhoiLuongNormal = { 30, 33,36,39,42,45,48,51,54,57}; //10
	public static int[] listGetKhoiLuongRare = { 50, 55, 60, 65, 70, 75, 80, 85, 90, 95 }; //10
	public static int[] listGetKhoiLuongSrare = { 150, 165, 180, 195, 210, 225, 240, 255, 270, 285 }; //10
	public static int[] listGetKhoiLuongSSrare = { 300, 320, 340, 360, 380, 400, 420, 440, 460, 480 }; //10

	public static int tongKhoiLuong;

	public static int tapStore;
	public static bool typeClickItem;
	public static bool quitGame = true;
	public static bool seeAround = false;
	public static TextMesh txtKLRoom;
	public static int soLuongItemTrong;

}
