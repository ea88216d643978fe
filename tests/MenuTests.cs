using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TitleShowsAdsAndOpensModeSelect()
	{
		Assert.True(Logged("Ad: interstitial gamestart"));
		Assert.True(Logged("Ad: banner at 7"));
		Do("send StartUI onRateClick", "send StartUI onMoreClick");
		Assert.True(Logged("Ad: open link gamescore"));
		Assert.True(Logged("Ad: open link moregame"));
		Do("send StartUI onQuitClick");
		Assert.True(Logged("Ad: interstitial gameexit"));
		Assert.True(Obj("ExitConfirm"));
		Do("send StartUI closeConfirm");
		Assert.False(Obj("ExitConfirm"));
		Do("send StartUI onQuitClick", "send StartUI sureExit");
		Assert.True(Engine.quit);
		Assert.True(Logged("Ad: banner closed") && Logged("Ad: destroyed"));
		Program.Start();
		Do("send StartUI onStartClick", "wait 0.1");
		Assert.Equal(Constant.SELECT_MODEL_SCENE, Engine.loadedLevel);
		NoErrors();
	}
}
