using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : Game
{
	/// <summary>Job 21: after the tutorial the title's SMAAD banner asks for an ad every 10 s; with none it stays hidden and the title plays on.</summary>
	[Fact]
	public void TitleAdsRunWithNoAdAndTheGameGoesOn()
	{
		Start();
		PlayerPrefs.SetInt("CGCPBTutorial", 1);
		CoinRows();
		Restart();
		var banner = Engine.Objects.First(o => o.name == "GmoAdBanner").transform.Find("banner").gameObject;
		Assert.False(banner.activeSelf);
		Player.Wait(11f);
		Assert.False(banner.activeSelf);
		Assert.Contains(Engine.Output, l => l.Contains("SMAAD interstitial") && l.Contains("no ad"));
		Tap("buttonPlay");
		Assert.Equal("PlayScene", Engine.CurrentScene);
		NoErrors();
	}
}
