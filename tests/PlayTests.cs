using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>PlayScene after the tutorial, reached from the title as a player does.</summary>
public abstract class PlayGame : Game
{
	protected static NuoiMoc[] Rows(int room) => Common.ds.GetNuoiMoc(room).ToArray();
	protected static DateTime Date(string s) => DateTime.Parse(s);

	/// <summary>Title, then Play with the tutorial done; the first day's login bonus is taken unless asked not to.</summary>
	protected void ToPlay(bool takeBonus = true)
	{
		Start();
		PlayerPrefs.SetInt("CGCPBTutorial", 1);
		CoinRows();
		Tap("buttonPlay");
		Assert.Equal("PlayScene", Engine.CurrentScene);
		if (!takeBonus) return;
		Tap("buttonOKBonus");
		Player.Wait(3f); // the look around the flat
	}

	/// <summary>Item bar, item 1, a room twice, a count of n, OK twice.</summary>
	protected void Plant(string room, int n)
	{
		Tap("menuBar/objBuyItem");
		Tap("item0");
		Tap(room);
		Tap(room);
		for (int i = 1; i < n; i++) Tap("btnThem");
		Tap("btnAccept");
		Tap("objBtnOk");
	}

	/// <summary>Item bar, support tab, support item id, the room twice, its row.</summary>
	protected void ChooseSupport(int id, string room, int row)
	{
		Tap("menuBar/objBuyItem");
		Tap("objTap_2");
		Tap("itemHoTro" + (id - 1));
		Tap(room);
		Tap(room);
		Tap("hoTroItem" + row);
	}
}

public class PlayTests : PlayGame
{
	/// <summary>Job 9: from the item bar (faces show each room's fit), and from a room's "buy item".</summary>
	[Fact]
	public void PlantFromTheItemBarOrFromARoom()
	{
		ToPlay();
		Common.ds.UpdateSoLuongItem(1, 12);
		Tap("menuBar/objBuyItem");
		Tap("item0");
		// Item 1 fits the rooms 70, 40, 40, 30, 40.
		Assert.Equal(new[] { "animHappy", "animFunny", "animFunny", "animCry", "animFunny" },
			Enumerable.Range(0, 5).Select(i => Obj("face" + i)).Where(f => f.activeSelf).Select(f => f.GetComponent<tk2dSpriteAnimator>().playing));
		Tap("room2");
		Tap("room2");
		Tap("btnThem");
		Tap("btnThem");
		Assert.Equal("テーブル:6/20", Text("objTextKhoiLuong"));
		Tap("btnAccept");
		Tap("objBtnOk");
		var rows = Rows(2);
		Assert.Equal(3, rows.Length);
		Assert.All(rows, r => Assert.Equal((1, 0, TimeSpan.FromMinutes(30)), (r.IdItem, r.Status, Date(r.DateEnd) - Date(r.DateStart))));
		Assert.Equal(9, Common.ds.GetItem(1).Single().HasItem);

		Tap("room3");
		Tap("room3");
		Tap("dialogRoom/objBuyItem");
		Tap("item0");
		Tap("btnAccept");
		Tap("objBtnOk");
		Assert.Single(Rows(3));
		Assert.Equal(8, Common.ds.GetItem(1).Single().HasItem);

		// Cancel at the last step plants nothing and gives the coins their taps back.
		Tap("menuBar/objBuyItem");
		Tap("item0");
		Tap("room4");
		Tap("room4");
		Tap("btnAccept");
		Tap("objBtnCancel");
		Assert.Empty(Rows(4));
		Assert.NotNull(Player.Find("coin1"));
		NoErrors();
	}

	/// <summary>Planting caps the room at 20 and the count at the number owned; an item you have none of opens "no item".</summary>
	[Fact]
	public void PlantingStopsAtTheRoomCapTheCountOwnedAndAnEmptyItem()
	{
		ToPlay();
		Common.ds.UpdateSoLuongItem(1, 12);
		Tap("menuBar/objBuyItem");
		Tap("item0");
		Tap("room1");
		Tap("room1");
		for (int i = 0; i < 10; i++) Tap("btnThem");
		Assert.Equal("ベッド:22/20", Text("objTextKhoiLuong"));
		Assert.False(Player.Tap("btnAccept"));
		Tap("btnBot");
		Tap("btnAccept");
		Tap("objBtnOk");
		Assert.Equal(10, Rows(1).Length);
		Assert.Equal(2, Common.ds.GetItem(1).Single().HasItem);

		Tap("menuBar/objBuyItem");
		Tap("item0");
		Tap("room2");
		Tap("room2");
		Tap("btnThem");
		Assert.False(Player.Tap("btnThem"));  // both owned are chosen
		Tap("btnExit");
		Assert.Empty(Rows(2));

		Common.ds.UpdateSoLuongItem(1, 0);
		Tap("menuBar/objBuyItem");
		Tap("item1");                         // item 2 is locked at level 1: nothing happens
		Tap("item0");
		Tap("dialogKhongItem/objCancel");     // back to the bar
		Tap("item0");
		Tap("dialogKhongItem/btnOk");
		Assert.Equal("StoreScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>
	/// Job 10: the room dialog counts each row down; a finished row gets Status 1 and the ready
	/// marker shows, on a device that reads dates day first.
	/// </summary>
	[Fact]
	public void GrowingRowsCountDownAndFinish()
	{
		DayFirst();
		ToPlay();
		Common.ds.UpdateSoLuongItem(1, 2);
		Plant("room1", 2);
		Tap("room1");
		Tap("room1");
		Assert.Matches("00:(30:00|29:5[0-9])", Text("roomItemTime0"));
		Assert.Equal("ベッド:4/20", Text("objTextKhoiLuong"));
		Assert.False(Player.Tap("objBtnThuThap"));
		Common.ds.UpdateDateEnd(Rows(1)[0].Id, new DateTime(DateTime.Now.Year - 1, 1, 13)); // the first finished long ago
		Tap("dialogRoom/btnCancel");
		Player.Wait(2f);
		Assert.Equal(new[] { 1, 0 }, Rows(1).Select(r => r.Status));
		Assert.NotNull(Player.Find("room1/objThongBaoNuoiMoc"));
		Tap("room1");
		Tap("room1");
		Assert.Equal("00:00:00", Text("roomItemTime0"));
		Assert.True(Obj("roomItemCheck0").activeSelf);
		Assert.NotNull(Player.Find("objBtnThuThap"));
		NoErrors();
	}

	/// <summary>Job 11: each support item's effect on its row, one in hand used each time.</summary>
	[Fact]
	public void SupportItemsChangeTheChosenRow()
	{
		ToPlay();
		Common.ds.UpdateSoLuongItem(1, 5);
		for (int i = 1; i <= 5; i++) Common.ds.UpdateSoLuongItemSupport(i, 2);
		Plant("room1", 5);
		var before = Rows(1);
		Common.ds.UpdateBonusTuongThich(before[1].Id, 90);
		for (int id = 1; id <= 5; id++)
		{
			ChooseSupport(id, "room1", id - 1);
			Tap("btnOK");
			Player.Wait(1f);
		}
		var after = Rows(1);
		Assert.Equal((10, 1), (after[0].BonusRate, after[0].StatusUp));
		Assert.Equal((100, 1), (after[1].BonusRate, after[1].StatusUp)); // 90 + 20, capped
		Assert.Equal(Date(before[2].DateEnd).AddMinutes(-30), Date(after[2].DateEnd));
		Assert.InRange((Date(after[3].DateEnd) - DateTime.Now).TotalSeconds, 895, 902); // half of 30 min
		Assert.Equal(after[4].DateStart, after[4].DateEnd);
		Assert.Equal(0, after[4].StatusUp);
		Assert.All(Common.ds.GetAllItemHoTro(), s => Assert.Equal(1, s.HasItem));
		NoErrors();
	}

	/// <summary>A raised row takes no second heater; an empty room says so; with none in hand, "no item" offers the store.</summary>
	[Fact]
	public void SupportItemNeedsAnUnraisedRowARowAndOneInHand()
	{
		ToPlay();
		Common.ds.UpdateSoLuongItem(1, 2);
		Common.ds.UpdateSoLuongItemSupport(1, 2);
		Plant("room1", 2);
		ChooseSupport(1, "room1", 0);
		Tap("btnOK");
		Player.Wait(1f);
		Tap("menuBar/objBuyItem");
		Tap("objTap_2");
		Tap("itemHoTro0");
		Tap("room1");
		Tap("room1");
		Assert.False(Player.Tap("hoTroItem0"));
		Tap("dialogUseItemHoTro/btnCancel");

		Tap("menuBar/objBuyItem");
		Tap("objTap_2");
		Tap("itemHoTro0");
		Tap("room2");
		Tap("room2");
		Tap("dialogNoRow/objBtnOk");
		Assert.Equal(1, Common.ds.GetItemSupport(1).Single().HasItem);
		Tap("menuBar/objBuyItem");
		Tap("objTap_2");
		Tap("itemHoTro0");
		Tap("room2");
		Tap("room2");
		Player.Escape();                      // the back key leaves the item bar's mode as OK does
		Tap("menuBar");
		Assert.True(Common.showMenu);
		Tap("menuBar");

		Tap("menuBar/objBuyItem");
		Tap("objTap_2");
		Tap("itemHoTro1");
		Tap("dialogKhongItem/btnOk");
		Assert.Equal("StoreScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>Job 12: ready rows roll, grow moulds with their group's weights, count failures, leave and open the result.</summary>
	[Fact]
	public void HarvestGrowsMouldsAndOpensTheResult()
	{
		ToPlay();
		Common.ds.UpdateSoLuongItem(1, 10);
		Common.ds.UpdateKhoiLuongNam(1, 1, 1); // mould 1 owned, weighing 1
		Plant("room1", 8);
		Tap("debugPlay");
		Tap("btnDebugPlay0");                 // every timer finished
		Tap("btnDebugPlay3");
		Plant("room1", 1);                    // still growing
		Player.Wait(2f);
		UnityEngine.Random.InitState(0);          // eight rolls at 70%: moulds 1, 3, 3, 1, 2 and three failures
		Tap("room1/objThongBaoNuoiMoc");
		Tap("btnThuThap");
		Player.Wait(2f);
		Assert.Equal("ResultScene", Engine.CurrentScene);

		var grown = Common.listGetTypeNamMoc;
		Assert.Equal(new[] { 1, 3, 3, 1, 2 }, grown);
		Assert.Equal((8, 3), (Common.tongNamThu, Common.soItemThatBai));
		var kept = Common.ds.GetAllHasMushRoom().ToList();
		Assert.Equal(grown.OrderBy(i => i), kept.Select(h => h.IdMushRoom).OrderBy(i => i));
		Assert.All(kept, h => Assert.Contains(h.KhoiLuong, Common.listGetKhoiLuongNormal));
		var moulds = Common.ds.GetAllMushRoom().ToList();
		for (int id = 1; id <= 3; id++)
		{
			var m = moulds[id - 1];
			var mine = kept.Where(h => h.IdMushRoom == id).ToList();
			Assert.Equal(mine.Count + (id == 1 ? 1 : 0), m.SoLuong);
			if (mine.Count > 0) Assert.Equal(mine.Max(h => h.KhoiLuong), m.KhoiLuong); // the record weight
			Assert.Equal(id > 1 && mine.Count > 0 ? 1 : 2, m.NewMushRoom);
		}
		Assert.Contains(Common.listMaxKL, m => m.Id == 1);
		Assert.Equal(0, Rows(1).Single().Status);
		NoErrors();
	}

	/// <summary>Job 14: the menu bar opens (rooms take no taps) and closes; a swipe pans the view unless a dialog is open.</summary>
	[Fact]
	public void MenuBarOpensAndClosesAndASwipePans()
	{
		ToPlay();
		Tap("menuBar");
		Assert.True(Common.showMenu);
		Assert.False(Player.Tap("room1"));
		Tap("menuBar");
		Assert.False(Common.showMenu);
		Assert.NotNull(Player.Find("room1"));

		var cam = Camera.main.transform;
		Player.Swipe(true);
		Assert.Equal(-3.75f, cam.position.x, 3);
		Tap("room1");
		Tap("room1");
		Player.Swipe(false);
		Assert.Equal(-3.75f, cam.position.x, 3);
		Tap("dialogRoom/btnCancel");
		Player.Swipe(false);
		Assert.Equal(3.75f, cam.position.x, 3);
		NoErrors();
	}

	/// <summary>Job 14: the menu bar's buttons lead to the title, collection, store and play scenes.</summary>
	[Theory]
	[InlineData("buttonHome", "TitleScene")]
	[InlineData("buttonCollect", "CollectionScene")]
	[InlineData("buttonStore", "StoreScene")]
	[InlineData("buttonCanPhong", "PlayScene")]
	public void MenuBarLeadsToEachScene(string button, string scene)
	{
		ToPlay();
		Tap("menuBar");
		Tap(button);
		Player.Wait(1f);
		Assert.Equal(scene, Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>Job 15: the debug panel finishes every timer, fills the collection and clears the data.</summary>
	[Fact]
	public void DebugPanelFinishesTimersFillsAndClears()
	{
		ToPlay();
		Common.ds.UpdateSoLuongItem(1, 2);
		Plant("room1", 2);
		Tap("debugPlay");
		Tap("btnDebugPlay0");
		Assert.All(Rows(1), r => Assert.Equal(r.DateStart, r.DateEnd));
		Tap("btnDebugPlay1");
		Assert.Equal(Enumerable.Range(1, 30), Common.ds.GetAllHasMushRoom().Select(h => h.IdMushRoom));
		Common.ds.UpdateKhoiLuongNam(4, 50, 2);
		Tap("btnDebugPlay2");
		Assert.Empty(Common.ds.GetAllHasMushRoom());
		Assert.All(Common.ds.GetAllMushRoom(), m => Assert.Equal((0, 0), (m.KhoiLuong, m.SoLuong)));
		Tap("btnDebugPlay3");
		Assert.False(Obj("btnDebugPlay0").activeSelf);
		Player.Wait(2f);
		Assert.All(Rows(1), r => Assert.Equal(1, r.Status));
		Assert.NotNull(Player.Find("room1/objThongBaoNuoiMoc"));
		NoErrors();
	}
}
