using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : Game
{
	/// <summary>Money as the game keeps it, then the store through Loading.</summary>
	void OpenStore(int money)
	{
		PlayerPrefs.SetInt("CGCPBMoney", money);
		Common.money = money;
		Common.nameScene = "StoreScene";
		Application.LoadLevel("Loading");
		Player.Wait(2f);
		Assert.Equal("StoreScene", Engine.CurrentScene);
	}

	static void Money(int expected)
	{
		Assert.Equal(expected, Common.money);
		Assert.Equal(expected, PlayerPrefs.GetInt("CGCPBMoney"));
	}


	/// <summary>Job 19: a goods item, above-level slots locked; OK takes the total, adds the count, finish leads to PlayScene.</summary>
	[Fact]
	public void BuyingAnItemTakesTheTotalAndAddsTheCount()
	{
		Start();
		OpenStore(1000);
		Assert.Null(Player.Find("listItem1"));
		Tap("btnNext");
		Assert.NotNull(Player.Find("btnBack"));
		Tap("listItem0");
		Tap("btnThem");
		Assert.Equal("2", Text("objSoluong"));
		Tap("objAccept");
		Money(1000 - 2 * 200);
		Assert.Equal(2, Common.ds.GetItem(1).Single().HasItem);
		Assert.StartsWith(Common.ds.GetItem(1).Single().Name, Text("objText"));
		Tap("objbtnOk");
		Player.Wait(1f);
		Assert.Equal("PlayScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>Job 19: the support tab; a first tap describes an item, a second opens its dialog.</summary>
	[Fact]
	public void ASupportItemOpensOnTheSecondTapAndIsBought()
	{
		Start();
		OpenStore(1000);
		Tap("btnItemHoTro");
		Tap("listItemSP1");
		Assert.Null(Player.Find("objAccept"));
		Assert.NotEmpty(Text("objtxtSP"));
		Tap("listItemSP1");
		Tap("objAccept");
		Money(1000 - 500);
		Assert.Equal(1, Common.ds.GetItemSupport(2).Single().HasItem);
		Tap("controlDialogStoreFinish/btnCancel");
		Assert.NotNull(Player.Find("listItemSP0"));
		NoErrors();
	}

	/// <summary>Rule of job 19: the amount stops at 99 less what is owned; at 99 owned nothing can be bought.</summary>
	[Fact]
	public void TheAmountStopsAtNinetyNineLessWhatIsOwned()
	{
		Start();
		Common.ds.UpdateSoLuongItem(1, 97);
		Common.ds.UpdateSoLuongItem(2, 99);
		Common.level = 2;
		OpenStore(100000);
		Tap("listItem0");
		Tap("btnThem");
		Tap("btnThem");
		Assert.Equal("2", Text("objSoluong"));
		Assert.Null(Player.Find("btnThem"));
		Tap("btnBot");
		Assert.NotNull(Player.Find("btnThem"));
		Tap("controlStoreDialogXacNhan/btnCancel");
		Tap("listItem1");
		Assert.Null(Player.Find("objAccept"));
		NoErrors();
	}

	/// <summary>Job 19 with too little money: the not-enough-money dialog, nothing taken; cancel returns to the store.</summary>
	[Fact]
	public void TooLittleMoneyOpensTheNotMoneyDialog()
	{
		Start();
		OpenStore(100);
		Tap("listItem0");
		Tap("objAccept");
		Assert.NotNull(Player.Find("btnBuyMoney"));
		Money(100);
		Assert.Equal(0, Common.ds.GetItem(1).Single().HasItem);
		Tap("ControlStoreDialogNotMoney/btnCancel");
		Assert.NotNull(Player.Find("listItem0"));
		NoErrors();
	}

	/// <summary>Job 20: buy money from the not-enough-money dialog; offline, unpaid and paid packs; the rules open and close.</summary>
	[Fact]
	public void BuyingMoneyGoesToBillingAndOnlyAPaidPackAddsMoney()
	{
		Start();
		OpenStore(100);
		Tap("listItem0");
		Tap("objAccept");
		Tap("btnBuyMoney");
		Tap("coin1000");
		Assert.Equal("No Internet \n Connection", Text("textPayment"));
		Money(100);

		OnePF.OpenIAB.purchaseProduct(ControlStoreDialogBuyMoney.COIN_2200, string.Empty);
		Player.Wait(0.1f);
		Assert.Equal("Payment Failed", Text("textPayment"));
		Money(100);

		Tap("btnRules");
		Assert.NotEmpty(Text("rules"));
		Assert.Null(Player.Find("coin1000"));
		Tap("RulesScript/btnCancel");
		Assert.NotNull(Player.Find("coin1000"));

		try
		{
			OnePF.OpenIAB.PayForTest(true);
			OnePF.OpenIAB.purchaseProduct(ControlStoreDialogBuyMoney.COIN_1000, string.Empty);
			Player.Wait(2f);
		}
		finally { OnePF.OpenIAB.PayForTest(false); }
		Money(1100);
		Assert.NotNull(Player.Find("listItem0"));
		NoErrors();
	}

	/// <summary>Job 17 in the store: with too little money, a finished video adds 300 and closes the dialog; the tap does not wait on a slow network.</summary>
	[Fact]
	public void AFinishedVideoAddsThreeHundred()
	{
		Start();
		OpenStore(100);
		Tap("listItem0");
		Tap("objAccept");
		SlowNetwork();
		Soon(() => Tap("buttonAds"));
		Player.Wait(2f);
		Money(400);
		Assert.Null(Player.Find("btnBuyMoney"));
		Assert.NotNull(Player.Find("listItem0"));
		NoErrors();
	}
}
