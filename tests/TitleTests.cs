using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Game
{
	static bool BannerShown => Find<NendUnityPlugin.AD.NendAdBanner>().shown;
	static float HelpX => Obj("helpContent").transform.position.x;
	static int SupportItem5 => Common.ds.GetItemSupport(5).Single().HasItem;

	/// <summary>Job 2: Play leads through Loading to the tutorial until it is done, then to PlayScene.</summary>
	[Fact]
	public void PlayOpensTutorialFirstThenPlayScene()
	{
		Start();
		Tap("buttonPlay");
		Assert.Equal("TutorialScene", Engine.CurrentScene);
		NoErrors();

		PlayerPrefs.SetInt("CGCPBTutorial", 1);
		CoinRows();
		Restart();
		Tap("buttonPlay");
		Assert.Equal("PlayScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>Job 3: Help shows the banner, pages by next, previous and swipes, and close goes back to the title.</summary>
	[Fact]
	public void HelpPagesAndCloses()
	{
		Start();
		Tap("buttonHelp");
		Assert.Equal("HelpScene", Engine.CurrentScene);
		Assert.True(BannerShown);
		Tap("buttonNext");
		Assert.Equal(-9.25f, HelpX, 3);
		Player.Swipe(true);
		Assert.Equal(-16.75f, HelpX, 3);
		Player.Swipe(false);
		Tap("buttonPrevious");
		Assert.Equal(-1.75f, HelpX, 3);
		Assert.False(Player.Tap("buttonPrevious"));
		Tap("buttonClose");
		Assert.Equal("TitleScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>Help stays between its first and last page: swipes past either end do nothing, and the end's button hides.</summary>
	[Fact]
	public void HelpStopsAtTheFirstAndLastPage()
	{
		Start();
		Tap("buttonHelp");
		Player.Swipe(false);
		Assert.Equal(-1.75f, HelpX, 3);
		for (int i = 0; i < 8; i++) Player.Swipe(true);
		Assert.Equal(-61.75f, HelpX, 3);
		Assert.False(Player.Tap("buttonNext"));
		Player.Swipe(true);
		Assert.Equal(-61.75f, HelpX, 3);
		Player.Escape();
		Assert.Equal("TitleScene", Engine.CurrentScene);
		NoErrors();
	}

	/// <summary>Job 4: each tap on sound flips soundOff, the volume and the button's sprite.</summary>
	[Fact]
	public void SoundTogglesVolumeAndSprite()
	{
		Start();
		var button = Obj("buttonSound").GetComponent<tk2dSprite>();
		var audio = ControlSound.instance.GetComponent<AudioSource>();
		Assert.Equal(button.GetSpriteIdByName("title_btn_sound_on"), button.spriteId);
		Tap("buttonSound");
		Assert.True(ControlSound.soundOff);
		Assert.Equal(0f, audio.volume);
		Assert.Equal(button.GetSpriteIdByName("title_btn_sound_off"), button.spriteId);
		Tap("buttonSound");
		Assert.False(ControlSound.soundOff);
		Assert.Equal(1f, audio.volume);
		Assert.Equal(button.GetSpriteIdByName("title_btn_sound_on"), button.spriteId);
		NoErrors();
	}

	/// <summary>
	/// Job 5: offline, the share buttons end in their dialogs (app missing, then no connection),
	/// which a touch closes; a Facebook post through ShareSocial gives support item 5.
	/// </summary>
	[Fact]
	public void ShareChecksAppAndConnectionAndFacebookPostRewards()
	{
		Start();
		Tap("buttonTwitter");
		Assert.Contains("textAppNotInstalled: " + Common.TEXT_TWITTER_NOT_INSTALLED.Replace("\n", " "), Player.Texts());
		Assert.False(Player.Tap("buttonPlay"));
		Tap("dialogAppNotInstalled");
		Assert.False(Obj("dialogAppNotInstalled").activeSelf);

		AndroidJavaObject.installedPackages.UnionWith(new[] { "com.twitter.android", "jp.naver.line.android" });
		var share = Find<ShareSocial>();
		try
		{
			foreach (var button in new[] { "buttonTwitter", "buttonFace", "buttonLine" })
			{
				Tap(button);
				Assert.True(Obj("dialogNotConnectInternet").activeSelf, button);
				Tap("dialogNotConnectInternet");
				Assert.False(Obj("dialogNotConnectInternet").activeSelf);
			}
			share.ShareTwitter("lv");
			share.ShareLine("lv");
			Assert.Contains("Share Share Twitter to com.twitter.android: lv", Engine.Output);
			Assert.Contains(Engine.Output, l => l.EndsWith("shareText(jp.naver.line.android, lv)"));
		}
		finally { AndroidJavaObject.installedPackages.Clear(); }

		Assert.Equal(0, SupportItem5);
		share.ShareFace(Common.LINK_FB_PICTURE_SHARE, Common.LINK_FB_SHARE, Common.TEXT_SHARE, Common.LINK_FB_DESCRIPTION_SHARE);
		Assert.Contains(Engine.Output, l => l.StartsWith("FB feed post: "));
		Assert.Equal(1, SupportItem5);
		Assert.Equal(DateTime.Today.Day, PlayerPrefs.GetInt("day_share"));
		Assert.True(Player.Tap("buttonPlay"));
		NoErrors();
	}

	/// <summary>The share reward comes once per calendar day: a second post the same day adds nothing, one on a new day adds one.</summary>
	[Fact]
	public void ShareRewardOncePerCalendarDay()
	{
		Start();
		var share = Find<ShareSocial>();
		void Post() => share.ShareFace(Common.LINK_FB_PICTURE_SHARE, Common.LINK_FB_SHARE, Common.TEXT_SHARE, Common.LINK_FB_DESCRIPTION_SHARE);
		Post();
		Post();
		Assert.Equal(1, SupportItem5);
		var yesterday = DateTime.Today.AddDays(-1);
		PlayerPrefs.SetInt("year_share", yesterday.Year);
		PlayerPrefs.SetInt("month_share", yesterday.Month);
		PlayerPrefs.SetInt("day_share", yesterday.Day);
		Post();
		Assert.Equal(2, SupportItem5);
		NoErrors();
	}

	/// <summary>Job 6: More games opens the Android link.</summary>
	[Fact]
	public void MoreGamesOpensTheLink()
	{
		Start();
		Tap("buttonMoreGame");
		Assert.Contains("OpenURL " + Common.LINK_MORE_GAME_ANDROID, Engine.Output);
		NoErrors();
	}

	/// <summary>
	/// Job 6: the debug panel holds the title's buttons, adds 10/100/1000/10000 money, replays the
	/// tutorial; cancel closes it and brings the ads back.
	/// </summary>
	[Fact]
	public void DebugPanelAddsMoneyAndReplaysTutorial()
	{
		PlayerPrefs.SetInt("CGCPBTutorial", 1);
		Start();
		Tap("buttonShowDebug");
		Assert.True(Obj("objDebug").activeSelf);
		Assert.False(BannerShown);
		for (int i = 0; i < 4; i++) Tap("btnDebug" + i);
		Assert.Equal(11110, Common.money);
		Assert.Equal(11110, PlayerPrefs.GetInt("CGCPBMoney"));
		Assert.Contains("objTotalTest: 合計 :11110汚金", Player.Texts());
		Tap("btnReplayTutorial");
		Assert.Equal(0, PlayerPrefs.GetInt("CGCPBTutorial"));
		Tap("buttonPlay");
		Assert.Equal("TitleScene", Engine.CurrentScene);
		Tap("buttonCancelDebug");
		Assert.False(Obj("objDebug").activeSelf);
		Assert.True(BannerShown);
		Tap("buttonPlay");
		Assert.Equal("TutorialScene", Engine.CurrentScene);
		NoErrors();
	}
}
