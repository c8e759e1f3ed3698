using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 16-18: the result screen after a harvest, its video reward, and the collection.</summary>
public class ResultTests : Game
{
	/// <summary>
	/// What a harvest in PlayScene leaves (ControlRoom's harvest): HasMushRoom rows, MushRoom
	/// weight/count, new and record lists, the new flags, the failed count.
	/// </summary>
	static void Harvest(int failed, params (int id, int kl)[] got)
	{
		Common.soItemThatBai = failed;
		Common.tongNamThu = failed + got.Length;
		Common.listIdNewMushroomGet.Clear();
		Common.listMushroomGet.Clear();
		Common.listMaxKL.Clear();
		foreach (var (id, kl) in got)
		{
			var m = Common.ds.GetAllMushRoomID(id).ElementAt(0);
			Common.ds.CreateHasMushRoom(id, kl);
			if (m.SoLuong == 0)
			{
				Common.listIdNewMushroomGet.Add(id);
				Common.ds.UpdateKhoiLuongNam(id, kl, m.SoLuong + 1);
			}
			else if (kl > m.KhoiLuong)
			{
				Common.ds.UpdateKhoiLuongNam(id, kl, m.SoLuong + 1);
				Common.listMaxKL.Add(m);
			}
			else Common.ds.UpdateSoLuongNam(id, m.SoLuong + 1);
			m.KhoiLuong = kl;
			Common.listMushroomGet.Add(m);
		}
		for (int i = 1; i <= 30; i++) Common.ds.UpdateHasNewNam(i, Common.listIdNewMushroomGet.Contains(i) ? 1 : 2);
	}

	/// <summary>A first start with the tutorial done (or not), then a scene opened through Loading as the game does.</summary>
	void Open(string scene, int tutorial = 1)
	{
		PlayerPrefs.SetInt("CGCPBTutorial", tutorial);
		Common.nameScene = scene;
		Application.LoadLevel("Loading");
		Player.Wait(2f);
		Assert.Equal(scene, Engine.CurrentScene);
	}

	static List<GameObject> Named(string name) => Engine.Objects.Where(o => o.name == name).ToList();
	static bool Shows(string text) => Player.Texts().Any(t => t.Contains(text));
	static GameObject Part(GameObject card, string name) => card.transform.Find(name).gameObject;

	/// <summary>Job 16: cards with weights, marks and medals; the level-up dialog and its rewards; failures pay; paging; detail; on to the collection.</summary>
	[Fact]
	public void ResultListsTheHarvestLevelsUpAndLeadsToTheCollection()
	{
		Start();
		Harvest(0, (13, 60), (5, 50));
		Harvest(2, (13, 90), (1, 40), (5, 45), (2, 33));
		Open("ResultScene");

		// 110 mg earlier and 208 now: level 2, its 500 money, 2 failures at 100 each, support item 1.
		Assert.True(Shows("textWeight: 208mg") && Shows("textWeightTotal: 318mg"));
		Assert.Equal(2, PlayerPrefs.GetInt("CGCPBLevel"));
		Assert.Equal(700, Common.money);
		Assert.Equal(700, PlayerPrefs.GetInt("CGCPBMoney"));
		Assert.Equal(1, Common.ds.GetItemSupport(1).Single().HasItem);
		Assert.Equal(1, Common.ds.GetItem(2).Single().Status);
		Assert.True(Shows("textLevel: 美部屋→まだまだ"));

		// Lightest first: 2 (new), 1 (new), 5 (kept), 13 (record); medals by rank in the group's band.
		var cards = Named("mushroomGet(Clone)");
		Assert.Equal(new[] { "33mg", "40mg", "45mg", "90mg" }, cards.Select(c => Part(c, "TextWeight").GetComponent<TextMesh>().text));
		Assert.Equal(new[] { true, true, false, false }, cards.Select(c => Part(c, "New").activeSelf));
		Assert.Equal(new[] { false, false, false, true }, cards.Select(c => Part(c, "VuongMien").activeSelf));
		Assert.Equal(new[] { 33, 33, 32, 34 }, cards.Select(c => Part(c, "HuyChuong").GetComponent<tk2dSprite>().spriteId));

		// The dialog holds the screen until closed; then four cards page by three.
		Tap("buttonCloseLevelUp");
		Assert.False(Named("dialogLevelUp").Single().activeSelf);
		Tap("buttonNext");
		Assert.Equal(-6.4f, Named("ResultScrollbar").Single().transform.position.x, 3);
		Assert.Null(Player.Find("buttonNext"));
		Player.Swipe(false);
		Assert.Equal(0f, Named("ResultScrollbar").Single().transform.position.x, 3);

		Tap("mushroomGet(Clone)");
		Assert.True(Shows("textName: フワカビ ( 赤 )") && Shows("textWeigh: 33 mg"));
		Tap("buttonCloseDialogMushroomDetail");
		Assert.False(Shows("textName:"));

		// buttonGoRoom: the interstitial has no ad, and the game goes on to the collection.
		Tap("buttonGoRoom");
		Player.Wait(2f);
		Assert.Equal("CollectionScene", Engine.CurrentScene);
		Assert.Empty(Common.listMushroomGet);
		Assert.Equal(0, Common.soItemThatBai);
		NoErrors();
	}

	/// <summary>Job 17: a finished video on the result screen adds 300 money, once; the tap does not wait on a slow network.</summary>
	[Fact]
	public void VideoRewardAddsThreeHundredOnce()
	{
		Start();
		Harvest(0, (1, 36));
		Open("ResultScene");
		SlowNetwork();
		Soon(() => Tap("buttonAds"));
		Player.Wait(3f);
		Assert.Equal(300, Common.money);
		Assert.Equal(300, PlayerPrefs.GetInt("CGCPBMoney"));
		Assert.True(Shows("textGetCoin: +300汚金GET"));
		NoErrors();
	}

	/// <summary>Job 18: 30 cards, owned named, others "?????", new marks and medals; pages; detail; the menu.</summary>
	[Fact]
	public void CollectionShowsOwnedCardsPagesDetailAndMenu()
	{
		Start();
		Harvest(0, (1, 57), (22, 180));
		Harvest(0, (22, 270), (2, 30));
		Open("CollectionScene");

		var cards = Named("mushroom(Clone)");
		Assert.Equal(30, cards.Count);
		var names = cards.Select(c => Part(c, "TextName").GetComponent<TextMesh>().text).ToList();
		Assert.Equal("フワカビ ( 青 )", names[0]);
		Assert.Equal("カビ王子", names[21]);
		Assert.Equal(27, names.Count(n => n == "?????"));
		Assert.Equal(0, Part(cards[0], "Image").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(32, Part(cards[2], "Image").GetComponent<tk2dSprite>().spriteId);
		// Only the last harvest's first finds are new; medals: 57 tops Normal, 270 of 150-285 is gold too.
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 30).Where(i => Part(cards[i], "IconNew").activeSelf));
		Assert.Equal(34, Part(cards[0], "HuyChuong").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(33, Part(cards[1], "HuyChuong").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(34, Part(cards[21], "HuyChuong").GetComponent<tk2dSprite>().spriteId);
		Assert.False(Part(cards[2], "HuyChuong").activeSelf);

		Tap("Image");
		Assert.True(Shows("textName: フワカビ ( 青 )") && Shows("textWeigh: 57 mg"));
		Tap("buttonCloseDialogMushroomDetail");

		// Eight pages of four from x -1.6: Next, a swipe, and a swipe past the first page is refused.
		var row = Named("Collection").Single().transform;
		Tap("buttonNext");
		Assert.Equal(-8f, row.position.x, 3);
		Player.Swipe(true);
		Assert.Equal(-14.4f, row.position.x, 3);
		Player.Swipe(false);
		Player.Swipe(false);
		Player.Swipe(false);
		Assert.Equal(-1.6f, row.position.x, 3);
		Assert.Null(Player.Find("buttonPrevious"));

		// The back key closes the detail too, and the menu's tab takes taps again.
		Tap("Image");
		Player.Escape();
		Assert.False(Shows("textName:"));
		Tap("scrollMenu");
		Player.Wait(1f);
		Tap("buttonGoTitle");
		Assert.Equal("TitleScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>
	/// The tutorial's first harvest: only the bubble answers; then the way on
	/// goes straight to the collection, whose tutorial leads through the menu to the room.
	/// </summary>
	[Fact]
	public void TutorialRunsFromResultThroughCollectionToPlay()
	{
		Start();
		Harvest(0, (1, 40));
		Open("ResultScene", tutorial: 0);
		Assert.True(Shows("あなたの一匹目のカビだお"));
		Assert.Equal(new[] { "hoiThoai", "mushroomGet(Clone)" }, Player.Tappable());
		for (int i = 0; i < 4; i++) Tap("hoiThoai");
		Assert.Equal(new[] { "buttonGoRoom" }, Player.Tappable());
		Tap("buttonGoRoom");
		Player.Wait(1f);
		Assert.Equal("CollectionScene", Engine.CurrentScene);

		Assert.True(Shows("この調子でどんどんコレクションするお"));
		Tap("Image");
		Assert.False(Shows("textName:"));
		Tap("hoiThoai");
		Tap("scrollMenu");
		Player.Wait(1f);
		Assert.Null(Player.Find("buttonGoTitle"));
		Tap("buttonGoRoom");
		Player.Wait(1f);
		Assert.Equal("PlayScene", Engine.CurrentScene);
		Assert.Equal(0, Common.money);
		NoErrors();
	}

	/// <summary>
	/// A harvest with no mould: the banner pays 100 a failed item, no card, no paging; the level
	/// stays; the back key leaves for the title, buttonGoCollect for the room.
	/// </summary>
	[Fact]
	public void FailedHarvestPaysPerItemAndLeadsBackToTheRoom()
	{
		Start();
		CoinRows();
		Harvest(3);
		Open("ResultScene");
		Assert.True(Shows("textCoinThatBai: しかし300汚金見つけた"));
		Assert.Equal(300, Common.money);
		Assert.Equal(1, Common.level);
		Assert.Empty(Named("mushroomGet(Clone)"));
		Assert.Null(Player.Find("buttonNext"));
		Player.Swipe(true);
		Assert.Equal(0f, Named("ResultScrollbar").Single().transform.position.x, 3);

		Tap("buttonGoCollect");
		Player.Wait(2f);
		Assert.Equal("PlayScene", Engine.CurrentScene);
		Open("ResultScene");
		Assert.Equal(300, Common.money);
		Player.Escape();
		Assert.Equal("TitleScene", Engine.CurrentScene);
		NoErrors();
	}
}
