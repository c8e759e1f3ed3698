using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Game
{
	/// <summary>The taps of TutorialScene from its first speech to the harvest button, in order.</summary>
	static readonly string[] Chain =
	{
		"objContenHoiThoai", "objContenHoiThoai", "objContenHoiThoai", "objContenHoiThoai", // talk, the gift
		"objGiuong", "objGiuong", "objButtonOk",                                              // the bed twice, OK
		"objContenHoiThoai", "objContenHoiThoai", "objContenHoiThoai", "objItem", "btnUseItem", // the item, use it
		"objContenHoiThoai", "btnFinish",                                                     // its timer, finish
		"objContenHoiThoai", "objContenHoiThoai", "btnUserItemSp", "menuItem",                // support item, menu
		"objContenHoiThoai", "objContenHoiThoai", "objContenHoiThoai", "btnItemSp", "itemSp", // the support item bar
		"objGiuong", "objGiuong", "objContenHoiThoai", "objTextNameItem", "btnSudungItemSp", // the bed, the row, use it
		"objContenHoiThoai", "objContenHoiThoai", "objContenHoiThoai",                       // the effect
		"objGiuongEffect", "objGiuongEffect",                                                 // the ready bed twice
	};

	/// <summary>Job 7 (TutorialScene): the harvest gives mould 1 a weight from the tutorial's table (30 to 48 in steps of 2) and opens ResultScene.</summary>
	[Fact]
	public void TutorialHarvestsMouldOneAndOpensResult()
	{
		Start();
		Tap("buttonPlay");
		Assert.Equal("TutorialScene", Engine.CurrentScene);
		Player.Wait(11f); // the speech box slides in for 10 s
		foreach (var name in Chain) Tap(name);
		Tap("btnThuHoach");
		Player.Wait(3f);
		Assert.Equal("ResultScene", Engine.CurrentScene);

		var row = Common.ds.GetAllHasMushRoom().Single();
		Assert.Equal(1, row.IdMushRoom);
		Assert.Contains(row.KhoiLuong, Enumerable.Range(0, 10).Select(i => 30 + 2 * i));
		var mould = Common.ds.GetAllMushRoomID(1).Single();
		Assert.Equal((row.KhoiLuong, 1, 1), (mould.KhoiLuong, mould.SoLuong, mould.NewMushRoom));
		Assert.Equal(1, Common.ds.GetItem(1).Single().Status);
		Assert.Equal(1, Common.ds.GetAllItem().Count(i => i.Status == 1));
		Assert.Equal(new[] { 1 }, Common.listMushroomGet.Select(m => m.Id));
		Assert.Equal(new[] { 1 }, Common.listIdNewMushroomGet);
		// The tutorial is finished in PlayScene: here it stays open and gives no money.
		Assert.Equal(0, PlayerPrefs.GetInt("CGCPBTutorial"));
		Assert.Equal(0, PlayerPrefs.GetInt("CGCPBMoney"));
		NoErrors();
	}

	/// <summary>Only the step's own target moves the tutorial: early speech taps wait, the bed takes two taps.</summary>
	[Fact]
	public void OtherTapsLeaveTheStepWaiting()
	{
		Start();
		Tap("buttonPlay");
		Tap("objContenHoiThoai"); // before the speech has slid in
		Tap("menuItem");
		Player.Wait(10f);
		Assert.Contains("objContenHoiThoai: こんにちは、汚部屋女子だお。 よろしくね", Player.Texts());
		for (int i = 0; i < 4; i++) Tap("objContenHoiThoai");
		Tap("objGiuong");
		Tap("objContenHoiThoai");
		Assert.Null(Player.Find("objButtonOk"));
		Tap("objGiuong");
		Assert.NotNull(Player.Find("objButtonOk"));
		NoErrors();
	}
}
