using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests : PlayGame
{
	static CoinBonus Coin(int id) => Common.ds.GetCoin(id).Single();

	/// <summary>Job 7 (PlayScene): speech steps, the coin, the login bonus and the end bonus finish the tutorial.</summary>
	[Fact]
	public void PlaySceneTutorialEndsWithItsBonuses()
	{
		Start();
		// After TutorialScene's harvest, ResultScene goes on to PlayScene like this.
		Common.nameScene = "PlayScene";
		Application.LoadLevel("Loading");
		Player.Wait(1f);
		Assert.False(Player.Tap("room1"));
		Tap("hoiThoai");
		Tap("coin3");                           // hieuUngTien3: the only coin that takes a tap
		Player.Wait(1f);
		Assert.Equal(50, Common.money);
		Assert.Equal((0, 0), (Coin(3).Coin, Coin(3).FirstGet));
		Assert.Equal(50, Coin(1).FirstGet);
		for (int i = 0; i < 4; i++) Tap("hoiThoai");
		Assert.Contains("500", Text("textBonus500"));
		Tap("buttonOKBonus");
		Assert.Equal(550, Common.money);
		Tap("hoiThoai");
		Assert.Contains("200", Text("textBonus500"));
		Tap("buttonOKBonus");
		Player.Wait(3f);
		Assert.Equal((750, 750), (Common.money, PlayerPrefs.GetInt("CGCPBMoney")));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("CGCPBTutorial"), PlayerPrefs.GetInt("CGCPBLevel")));
		Assert.NotNull(Player.Find("room1"));
		NoErrors();
	}

	/// <summary>Job 8: the first PlayScene of a day shows the bonus, OK adds 500; the same day shows none, the next day again.</summary>
	[Fact]
	public void LoginBonusOnceACalendarDay()
	{
		ToPlay(takeBonus: false);
		Assert.False(Player.Tap("room1"));
		Tap("buttonOKBonus");
		Assert.Equal((500, 500), (Common.money, PlayerPrefs.GetInt("CGCPBMoney")));
		Player.Wait(3f);
		Tap("buttonCanPhong");
		Player.Wait(1f);
		Assert.Equal("PlayScene", Engine.CurrentScene);
		Assert.Null(Player.Find("buttonOKBonus"));

		var yesterday = DateTime.Today.AddDays(-1);
		PlayerPrefs.SetInt("year", yesterday.Year);
		PlayerPrefs.SetInt("month", yesterday.Month);
		PlayerPrefs.SetInt("day", yesterday.Day);
		Tap("buttonCanPhong");
		Player.Wait(1f);
		Tap("buttonOKBonus");
		Assert.Equal(1000, Common.money);
		NoErrors();
	}

	/// <summary>
	/// Job 13: a spot fills by 50 an hour plus its first 50, up to 450 (stored without the first
	/// 50); a tap flies it into money after its delay. The stored dates are month first on a
	/// device that reads dates day first.
	/// </summary>
	[Fact]
	public void CoinsFillHourlyAndFlyIntoMoney()
	{
		DayFirst();
		ToPlay();
		Common.ds.UpdateNhatTien(1, DateTime.Now.AddHours(-3).AddMinutes(-1).ToString("MM/dd/yyyy H:mm:ss"));
		Common.ds.UpdateNhatTien(2, DateTime.Now.AddHours(-9).AddMinutes(-1).ToString("MM/dd/yyyy H:mm:ss"));
		Common.ds.UpdateNhatTien(3, new DateTime(DateTime.Now.Year - 1, 1, 13).ToString("MM/dd/yyyy H:mm:ss"));
		Tap("buttonCanPhong");                  // back into the flat after the hours pass
		Player.Wait(1f);
		Assert.Equal(new[] { 150, 400, 400, 0, 0 }, Enumerable.Range(1, 5).Select(i => Coin(i).Coin));

		Tap("coin1");
		Assert.Equal(500, Common.money);        // still flying
		Player.Wait(1f);
		Assert.Equal((700, 700), (Common.money, PlayerPrefs.GetInt("CGCPBMoney")));
		Assert.Equal((0, 0), (Coin(1).Coin, Coin(1).FirstGet));
		Assert.Null(Player.Find("coin1"));
		Tap("coin2");
		Tap("coin5");                           // within coin2's flight: each spot banks its own amount
		Player.Wait(1f);
		Assert.Equal(1200, Common.money);       // 9 hours and the first 50 make 500: capped at 450; spot 5 its first 50
		NoErrors();
	}
}
