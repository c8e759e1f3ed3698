using System.Linq;
using NendUnityPlugin.Common;
using UnityEngine;
using Xunit;

public class AdsTests : PlayGame
{
	/// <summary>
	/// Job 21: after the tutorial the title's SMAAD banner asks for an ad every 10 s; with none it
	/// stays hidden and the title plays on. The web view's probe does not hold a slow network's title.
	/// </summary>
	[Fact]
	public void TitleAdsRunWithNoAdAndTheGameGoesOn()
	{
		Start();
		PlayerPrefs.SetInt("CGCPBTutorial", 1);
		CoinRows();
		SlowNetwork();
		Soon(Restart);
		var banner = Engine.Objects.First(o => o.name == "GmoAdBanner").transform.Find("banner").gameObject;
		Assert.False(banner.activeSelf);
		Player.Wait(11f);
		Assert.False(banner.activeSelf);
		Assert.Contains(Engine.Output, l => l.Contains("SMAAD interstitial") && l.Contains("no ad"));
		Tap("buttonPlay");
		Assert.Equal("PlayScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>
	/// Job 21: the nend interstitial before the result. A loaded ad that the plugin then does not
	/// show, and an ad closed without its close button, both go on to ResultScene.
	/// </summary>
	[Fact]
	public void InterstitialGoesOnToTheResult()
	{
		ToPlay();
		var nend = Find<NendInterstitialManagerScript>();
		nend.OnFinishLoadInterstitialAd(null, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS });
		nend.Show();                            // the plugin answers AD_NOT_READY
		Player.Wait(2f);
		Assert.Equal("ResultScene", Engine.CurrentScene);

		Tap("buttonGoCollect");
		Player.Wait(2f);
		nend = Find<NendInterstitialManagerScript>();
		nend.OnClickInterstitialAd(null, new NendAdInterstitialClickEventArgs { ClickType = NendAdInterstitialClickType.UNEXECUTED_CLOSE });
		Player.Wait(2f);
		Assert.Equal("ResultScene", Engine.CurrentScene);
		NoErrors();
	}
}
