/*
 * Checks that a first start seeds the database and writes default prefs, then that a second start
 * on the same data folder keeps the changed money and item count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	/// <summary>Job 1: a first start seeds the database and writes the defaults; a second keeps them.</summary>
	[Fact]
	public void FirstStartSeedsAndASecondStartKeepsProgress()
	{
		Start();
		// Rooms 1 to 5 are asked for one id at a time and counted together.
		Assert.Equal(5, Common.ds.GetRoom(1).Concat(Enumerable.Range(2, 4).SelectMany(Common.ds.GetRoom)).Count());
		Assert.Equal(16, Common.ds.GetAllItem().Count());
		Assert.Equal(30, Common.ds.GetAllMushRoom().Count());
		Assert.Equal(80, Enumerable.Range(1, 5).SelectMany(Common.ds.GetDoTuongThich).Count());
		Assert.Equal(5, Common.ds.GetAllItemHoTro().Count());
		Assert.Equal(0, PlayerPrefs.GetInt("CGCPBMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("CGCPBLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("CGCPBTutorial"));
		NoErrors();

		PlayerPrefs.SetInt("CGCPBMoney", 700);
		Common.ds.UpdateSoLuongItem(3, 2);
		// Restart resets the statics but keeps the data folder, so the prefs and database rows
		// written above carry over.
		Restart();
		Assert.Equal(700, Common.money);
		Assert.Equal(2, Common.ds.GetItem(3).Single().HasItem);
		// Still 16: the second start adds no duplicate item rows.
		Assert.Equal(16, Common.ds.GetAllItem().Count());
		NoErrors();
	}
}
