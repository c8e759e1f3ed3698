/*
 * Builds the store scene: the frame with its tabs and pages, two buy dialogs from one generic
 * helper, the not-enough-money, buy-money and rules dialogs, and the menu, then lets Build.FillAll
 * fill what is left. Several objects are shared: the frame, info panel, ATM and button are
 * referenced by more than one dialog, and one not-money dialog serves the page scroller and both
 * buy dialogs. The later dialogs are hidden at the end, while the buy and finish dialogs are left
 * active.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The store: two tabs (16 goods, 5 support items) in a frame, the buy dialogs, the finish
	/// dialog, not-enough-money with its video button, buy-money with the rules, and the menu.
	/// </summary>
	static void StoreScene()
	{
		Camera();
		// Built first and active: its Awake caches the text and hides it before the store's Awake runs.
		var finish = Build.Script<controlDialogStoreFinish>("controlDialogStoreFinish");

		var menu = Build.Script<ControlScrollMenu>("ControlScrollMenu");
		menu.btnScroll = Build.Blank("btnScroll", menu.transform);
		var share = Build.Script<ShareSocial>("ShareSocial");

		// The frame that every dialog hides and brings back, with the tabs and pages.
		var frame = Build.Obj("objParent");
		// These three are root objects, later shared by the buy-money dialog and the video reward
		// script.
		var infoPanel = Build.Blank("objDialogKhungThongTin");
		var atm = Build.Blank("ATM");
		var button = Build.Blank("button");
		var tabs = Build.Script<ControlButtonStore>("ControlButtonStore");
		var scroll = Build.Script<ControlStoreScroll>("ControlStoreScroll");
		scroll.objParent = frame;
		tabs.objScroll = scroll.gameObject;
		tabs.btnItem = Build.Blank("btnItem", frame.transform);
		tabs.btnItemHoTro = Build.Blank("btnItemHoTro", frame.transform);
		// The tabs and the scroller share the same next and back buttons and the same two content
		// objects.
		tabs.btnNext = scroll.btnNext = Build.Blank("btnNext", frame.transform);
		tabs.btnBack = scroll.btnBack = Build.Blank("btnBack", frame.transform);
		// Content holders are plain objects, with no collider or renderer.
		tabs.contentItem = scroll.objContent = Build.Obj("contentItem", frame.transform);
		tabs.contentItemHoTro = scroll.objContentSP = Build.Obj("contentItemHoTro", frame.transform);
		// Sixteen goods and five support items as blanks under the two content objects.
		scroll.listItem = Build.Blanks("listItem", 16, scroll.objContent.transform);
		scroll.listItemSP = Build.Blanks("listItemSP", 5, scroll.objContentSP.transform);
		tabs.contentSP = Build.Obj("contentSP", frame.transform);
		tabs.objSp = scroll.objtxtSP = Build.Blank("objtxtSP", tabs.contentSP.transform);

		var texts = Build.Obj("ControlText");
		Build.Blank("textMoney", texts.transform).AddComponent<ControlText>().txtTextMoney = true;
		Build.Blank("textLevel", texts.transform).AddComponent<ControlText>().txtTextLevel = true;

		// Buy dialogs: goods and support items share their layout.
		var buy = BuyDialog<controlStoreDialogXacNhan>("controlStoreDialogXacNhan", frame, finish);
		var buySP = BuyDialog<ControlStoreXacNhanSP>("ControlStoreXacNhanSP", frame, finish);
		scroll.objDialogXacNhan = buy.gameObject;
		scroll.objDialogXacNhanSP = buySP.gameObject;
		scroll.objDialogFinish = finish.gameObject;
		finish.objKhungStore = frame;

		// Not enough money: back to the store, to buy money, or a video for coins.
		var notMoney = Build.Script<ControlStoreDialogNotMoney>("ControlStoreDialogNotMoney");
		// One not-money dialog serves the scroller and both buy dialogs.
		scroll.dialogNotMoney = buy.objDialogNotMoney = buySP.objDialogNotMoney = notMoney.gameObject;
		notMoney.objDialogXacNhan = frame;
		notMoney.btnCancel = Build.Blank("btnCancel", notMoney.transform);
		notMoney.btnBuyMoney = Build.Blank("btnBuyMoney", notMoney.transform);
		var ads = Build.Script<StoreUnityAds>("StoreUnityAds");
		ads.noAds = Build.Blank("noAds", ads.transform);
		// The video button is a child of the not-money dialog rather than the ads object, so it is
		// hidden whenever that dialog is.
		ads.buttonAds = Build.Blank("buttonAds", notMoney.transform);
		ads.textGetCoin = Build.Blank("textGetCoin", ads.transform).GetComponent<TextMesh>();
		ads.textGetCoin.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
		ads.dialogNotMoney = notMoney;

		var buyMoney = Build.Script<ControlStoreDialogBuyMoney>("ControlStoreDialogBuyMoney");
		notMoney.dialogBuyMoney = buyMoney.gameObject;
		// The buy-money dialog and the video script share the frame, info panel, ATM and button.
		buyMoney.objDialogKhung = ads.objDialogKhung = frame;
		buyMoney.objDialogKhungThongTin = ads.objDialogKhungThongTin = infoPanel;
		buyMoney.ATM = ads.ATM = atm;
		buyMoney.button = ads.button = button;
		// Kept as the collider of the menu's scroll button, not the object.
		buyMoney.scrollMenu = menu.btnScroll.GetComponent<BoxCollider2D>();
		buyMoney.shareSocial = share;
		buyMoney.processingPayment = Build.Obj("processingPayment", buyMoney.transform);
		buyMoney.textPayment = Build.Blank("textPayment", buyMoney.processingPayment.transform);

		var rules = Build.Script<RulesScript>("RulesScript");
		buyMoney.dialogRules = rules.gameObject;
		// The rules and buy-money dialogs point at each other.
		rules.dialogBuyMoney = buyMoney.gameObject;

		// Shown only at the top level, or while no video is ready.
		scroll.EffectChan = Build.Blank("EffectChan", frame.transform);
		scroll.EffectChan.SetActive(false);
		scroll.EffectLock = Build.Blank("EffectLock", frame.transform);
		ads.noAds.SetActive(false);
		// Only these dialogs start hidden; the buy dialogs and the finish dialog stay active.
		notMoney.gameObject.SetActive(false);
		buyMoney.gameObject.SetActive(false);
		rules.gameObject.SetActive(false);
		Build.FillAll();
	}

	/// <summary>
	/// Builds a buy dialog of either subclass; each piece is a Blank, so the text, renderer,
	/// collider and sprite looked up below are always there.
	/// </summary>
	static T BuyDialog<T>(string name, GameObject frame, controlDialogStoreFinish finish) where T : controlStoreDialogXacNhan, new()
	{
		var d = Build.Script<T>(name);
		d.btnCancel = Build.Blank("btnCancel", d.transform);
		d.btnThem = Build.Blank("btnThem", d.transform);
		// btnBot gets no cached components, unlike btnThem.
		d.btnBot = Build.Blank("btnBot", d.transform);
		d.objAccept = Build.Blank("objAccept", d.transform);
		d.objNameItem = Build.Blank("objNameItem", d.transform);
		d.objSoluong = Build.Blank("objSoluong", d.transform);
		d.objTongGiaTien = Build.Blank("objTongGiaTien", d.transform);
		d.txtNameItem = d.objNameItem.GetComponent<TextMesh>();
		d.txtSoluong = d.objSoluong.GetComponent<TextMesh>();
		d.txtTongGiaTien = d.objTongGiaTien.GetComponent<TextMesh>();
		d.renderTxtNameItem = d.objNameItem.GetComponent<Renderer>();
		d.renderSoLuongItem = d.objSoluong.GetComponent<Renderer>();
		d.renderTongGiaTien = d.objTongGiaTien.GetComponent<Renderer>();
		d.boxBtnThem = d.btnThem.GetComponent<BoxCollider2D>();
		d.boxBtnMua = d.objAccept.GetComponent<BoxCollider2D>();
		d.tkSpriteBtnThem = d.btnThem.GetComponent<tk2dSprite>();
		d.tkSpriteBtnMua = d.objAccept.GetComponent<tk2dSprite>();
		// Every buy dialog gets the same finish dialog and frame.
		d.objDialogFinish = finish.gameObject;
		d.objDialogKhung = frame;
		return d;
	}
}
