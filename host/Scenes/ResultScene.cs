using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The harvest's results: the row of cards (it pages by moving), its dialogs, the video reward and the way on.</summary>
	static void ResultScene()
	{
		var cam = Camera();
		var ui = Build.Obj("ResultUI");
		var result = Build.Script<ResultScrollbarScript>("ResultScrollbar");
		result.tk2dcamera = cam;

		// A card: the tapped sprite, with its weight, backgrounds, record crown, new mark and medal.
		var card = Engine.Prefab(Build.Blank("mushroomGet"));
		foreach (var part in new[] { "TextWeight", "BG_Mushroom", "BG_Weight", "VuongMien", "New", "HuyChuong" }) Part(part, card.transform);
		result.mushroomGetPrefab = card;

		result.buttonNext = Build.Blank("buttonNext", ui.transform);
		result.buttonPrevious = Build.Blank("buttonPrevious", ui.transform);
		result.buttonGoRoom = Build.Blank("buttonGoRoom", ui.transform);
		result.buttonGoCollect = Build.Blank("buttonGoCollect", ui.transform);
		result.textWeight = Part("textWeight", ui.transform).GetComponent<TextMesh>();
		result.textWeightTotal = Part("textWeightTotal", ui.transform).GetComponent<TextMesh>();
		result.textThongKe = Part("textThongKe", ui.transform).GetComponent<TextMesh>();
		result.bannerThuThapThatBai = Part("bannerThuThapThatBai", ui.transform);
		result.thuThapThatBai = Part("thuThapThatBai", result.bannerThuThapThatBai.transform);
		result.renBg_ThongKe = Part("bg_ThongKe", ui.transform).GetComponent<Renderer>();
		result.bg_thuduoc = Part("bg_thuduoc", ui.transform).GetComponent<Renderer>();
		// Nothing in the code taps a store button here: it stays a picture.
		result.buttonGoStore = Part("buttonGoStore", ui.transform);
		result.textCoinThatBai = Part("textCoinThatBai", result.bannerThuThapThatBai.transform).GetComponent<TextMesh>();

		// The level bar: its face moves along it.
		var progress = Build.Script<ControlProgressLevelUp>("ProgressLevelUp", ui.transform);
		progress.progressValue = Part("progressValue", progress.transform);
		progress.progressFace = Part("progressFace", progress.transform);
		result.progress_value = progress.progressValue.GetComponent<Renderer>();
		result.progress_face = progress.progressFace.GetComponent<Renderer>();
		result.progress_bg = Part("progress_bg", progress.transform).GetComponent<Renderer>();
		result.progress_mirror = Part("progress_mirror", progress.transform).GetComponent<Renderer>();

		// The first-run tutorial: its bubble is the only thing a tap reaches; the hand then points at buttonGoRoom.
		result.tutorial = Part("tutorial", ui.transform);
		result.hoiThoai = Build.Blank("hoiThoai", result.tutorial.transform);
		result.textContent = Part("textContent", result.hoiThoai.transform).GetComponent<TextMesh>();
		result.posMuiTen = Part("posMuiTen", result.hoiThoai.transform).transform;
		result.banTay = Part("banTay", result.tutorial.transform);

		// The video reward button and its coin effect.
		var ads = Build.Script<UnityAdsScript>("UnityAds", ui.transform);
		ads.buttonAds = Build.Blank("buttonAds", ads.transform);
		ads.effectGetCoin = Part("effectGetCoin", ads.transform);
		ads.effectGetCoin.AddComponent<DG.Tweening.DOTweenAnimation>();
		ads.textGetCoin = Part("textGetCoin", ads.effectGetCoin.transform).GetComponent<TextMesh>();
		ads.textGetCoin.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
		ads.noAds = Part("noAds", ads.transform);
		ads.noAds.SetActive(false);
		// The tutorial turns these off and gives back only the first: the way on.
		result.listBox = new[] { result.buttonGoRoom, result.buttonGoCollect, ads.buttonAds }.Select(b => b.GetComponent<BoxCollider2D>()).ToArray();

		// The mould detail and the level-up dialog open over the screen, closed at first.
		var detail = Detail(ui.transform);
		result.dialogMushroomDetail = detail.gameObject;
		result.buttonCloseDialogMushroomDetail = Build.Blank("buttonCloseDialogMushroomDetail", detail.transform);
		var levelUp = Build.Script<DialogLevelUpScript>("dialogLevelUp", ui.transform);
		levelUp.textLevel = Part("textLevel", levelUp.transform).GetComponent<TextMesh>();
		levelUp.textUnlock = Part("textUnlock", levelUp.transform).GetComponent<TextMesh>();
		levelUp.imageItem = Part("imageItem", levelUp.transform).GetComponent<tk2dSprite>();
		levelUp.effectKhoi = Part("effectKhoi", levelUp.transform);
		result.dialogLevelUp = levelUp.gameObject;
		result.buttonCloseLevelUp = Build.Blank("buttonCloseLevelUp", levelUp.transform);
		levelUp.gameObject.SetActive(false);

		// The interstitial before the next scene, the helpers the results use, money and level texts.
		Build.Script<ImobileAdInterstitial>("ImobileAdInterstitial");
		Build.Script<BasePlay>("BasePlay");
		Build.Script<ControlUpLevel>("ControlUpLevel");
		Texts(ui.transform);
		Build.FillAll();
	}

	/// <summary>The mould detail card (MushroomDetailScript), closed: it reads its mould when opened.</summary>
	static MushroomDetailScript Detail(Transform parent)
	{
		var detail = Build.Script<MushroomDetailScript>("dialogMushroomDetail", parent);
		detail.image = Part("image", detail.transform).GetComponent<tk2dSprite>();
		detail.textName = Part("textName", detail.transform).GetComponent<TextMesh>();
		detail.transTextName = detail.textName.transform;
		detail.textDescription = Part("textDescription", detail.transform).GetComponent<TextMesh>();
		detail.textWeigh = Part("textWeigh", detail.transform).GetComponent<TextMesh>();
		detail.iconNew = Part("iconNew", detail.transform);
		detail.iconRare = Part("iconRare", detail.transform).GetComponent<tk2dSprite>();
		detail.gameObject.SetActive(false);
		return detail;
	}

	/// <summary>The money and level texts (ControlText).</summary>
	static void Texts(Transform parent)
	{
		var money = Part("txtMoney", parent).AddComponent<ControlText>();
		money.txtTextMoney = true;
		var level = Part("txtLevel", parent).AddComponent<ControlText>();
		level.txtTextLevel = true;
	}
}
