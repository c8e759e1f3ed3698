using UnityEngine;
using Xunit;

public class RulesTests : Game
{
	/// <summary>ThangCap: the rank follows the total weight's band, and only a rise above the current level is reported.</summary>
	[Fact]
	public void ThangCapSetsTheRankFromTheWeightBands()
	{
		Start();
		var basePlay = new BasePlay();

		Common.level = 3;
		Assert.True(basePlay.ThangCap(950));
		Assert.Equal(4, PlayerPrefs.GetInt("CGCPBLevel"));
		Assert.Equal(4, Common.level);
		Assert.Equal("まぁまぁ", Common.str_level);

		Assert.False(basePlay.ThangCap(1399));
		Assert.Equal(4, Common.level);

		Assert.True(basePlay.ThangCap(1400));
		Assert.Equal(5, Common.level);

		Assert.False(basePlay.ThangCap(199));
		Assert.Equal(1, Common.level);

		Assert.False(basePlay.ThangCap(28000));
		Assert.Equal(16, Common.level);
		Assert.Equal("神", Common.str_level);
		NoErrors();
	}
}
