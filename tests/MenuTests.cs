/*
 * Walks the front-end scenes (title, mode select, track select and bike select) by sending named
 * messages to UI objects. After each step it checks the loaded level, label text, PlayerPrefs and
 * logged ad calls. Track and bike choices are carousels of child_1 to child_3: clicking an item
 * that is not centred moves the list, and clicking the centred item once it has settled confirms
 * it. The last fact calls GameDataManager directly to pin the coin, ownership and best-time rules
 * the screens show.
 */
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
		// Quit first shows the gameexit interstitial and an ExitConfirm object, which closeConfirm
		// removes. Only sureExit sets Engine.quit and closes and destroys the banner.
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

	[Fact]
	public void ModeSelectShowsCoinsAndLeadsOnOrBack()
	{
		PlayerPrefs.SetInt("Coin", 1234);
		Do("send StartUI onStartClick", "wait 0.1");
		Assert.Equal("1234", UI("Coin_Label").text);
		// model2Click only logs selectMode2 and leaves the mode-select scene loaded.
		Do("send SelectMode model2Click", "wait 0.1");
		Assert.True(Logged("selectMode2"));
		Assert.Equal(Constant.SELECT_MODEL_SCENE, Engine.loadedLevel);
		Do("send SelectMode onBackClick", "wait 0.1");
		Assert.Equal(Constant.START_SCENE, Engine.loadedLevel);
		ToTrackSelect();
		Assert.Equal(Constant.SELECT_SCENE_SCENE, Engine.loadedLevel);
	}

	/// <summary>
	/// Reads an item's local x, which shows how far the carousel has scrolled.
	/// </summary>
	static float X(string item) { return Obj(item).transform.localPosition.x; }

	[Fact]
	public void TrackSelectMovesOneStepAndOpensBikeSelect()
	{
		PlayerPrefs.SetInt("Coin", 50);
		// A best time of 65.5 seconds for level 2 formats as 01:05:50, while level 1 has no record
		// and shows --:--:--.
		PlayerPrefs.SetFloat("level_2", 65.5f);
		ToTrackSelect();
		Do("wait 1");
		Assert.Equal("50", UI("Coin_Label").text);
		Assert.Equal("--:--:--", UI("BestTime_Label").text);
		// Items sit 310 units apart with the first at 0; one next step shifts the first item to
		// -310.
		Assert.Equal(new[] { 0f, 310, 620 }, new[] { X("child_1"), X("child_2"), X("child_3") }, (a, b) => System.Math.Abs(a - b) < 0.1f);
		Do("send List onNextClick", "wait 1");
		Assert.Equal("01:05:50", UI("BestTime_Label").text);
		Assert.Equal(-310, X("child_1"), 1);
		// After prev returns to item 1, a left drag followed by press and click advances to item
		// 2, which shows the level-2 time. A right drag on item 2 then steps back to item 1.
		Do("send List onPrevClick", "send child_1 OnDrag -1,0", "send child_1 OnPress", "send child_1 OnClick");
		Assert.Equal("01:05:50", UI("BestTime_Label").text);
		Do("send child_2 OnDrag 1,0", "send child_2 OnPress", "send child_2 OnClick");
		Assert.Equal("--:--:--", UI("BestTime_Label").text);
		Do("send child_3 OnClick", "send child_3 OnClick", "wait 0.4");
		Assert.Equal(Constant.SELECT_SCENE_SCENE, Engine.loadedLevel);
		// Neither next nor a left swipe goes past the last item.
		Do("send List onNextClick", "send child_3 OnDrag -1,0", "send child_3 OnPress", "send child_3 OnClick", "wait 1");
		Assert.Equal(0, X("child_3"), 1);
		Do("send child_3 OnClick", "wait 0.4");
		// Confirming the centred third item stores 3 in Constant.selectLevel and opens bike
		// select.
		Assert.Equal(3, Constant.selectLevel);
		Assert.Equal(Constant.SELECT_CAR_SCENE, Engine.loadedLevel);
		// Back from bike select returns to track select, and back again returns to mode select.
		Do("send SelectCarUI onBackClick", "wait 0.1", "send SelectSceneUI onBackClick", "wait 0.1");
		Assert.Equal(Constant.SELECT_MODEL_SCENE, Engine.loadedLevel);
	}

	/// <summary>
	/// Returns the price label under a bike item, which reads OWNED for bikes already bought.
	/// </summary>
	static UIElement Price(string item) { return Obj(item).transform.Find("Price_Label").GetComponent<UIElement>(); }

	[Fact]
	public void BikeSelectShowsPricesBuysAndStartsTheRace()
	{
		PlayerPrefs.SetInt("Coin", 2000);
		ToTrackSelect();
		Do("send List onNextClick", "send child_2 OnClick", "wait 0.4", "wait 0.5");
		Assert.Equal("OWNED", Price("child_1").text);
		Assert.Null(Obj("Buy_bg"));
		// Stat bars are fractions of 7: the first bike's acceleration is 3/7 and the second bike's
		// speed is 4/7, compared to three decimals.
		Assert.Equal(3 / 7f, UI("accFill").fillValue.Value, 3);
		Do("send child_2 OnClick", "wait 0.5");
		Assert.Equal("$ 1250", Price("child_2").text);
		Assert.True(Obj("Buy_bg"));
		Assert.Equal(4 / 7f, UI("spdFill").fillValue.Value, 3);
		Assert.True(Obj("Bike_2").transform.eulerAngles.y > 20);
		Assert.Equal("bike_2", Obj("Bike_2").transform.Find("bike_crb").renderer.material.mainTexture.name);
		// Clicking the centred, unowned bike buys it. The 2000 coins less its 1250 price leave
		// 750, and the buy background goes away.
		Do("send child_2 OnClick", "wait 0.5");
		Assert.Equal(750, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("750", UI("Coin_Label").text);
		Assert.Equal("OWNED", Price("child_2").text);
		Assert.Null(Obj("Buy_bg"));
		// With 750 coins the 2500 bike cannot be bought, so the balance stays unchanged.
		Do("send child_3 OnClick", "send child_3 OnClick", "wait 0.5");
		Assert.Equal(750, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("$ 2500", Price("child_3").text);
		// Two clicks on an owned bike start the race with selectCar set to 2 and the race bike
		// textured bike_2.
		Do("send child_2 OnClick", "send child_2 OnClick", "wait 0.4");
		Assert.Equal(Constant.MAIN_GAME_SCENE + "2", Engine.loadedLevel);
		Assert.Equal(2, Constant.selectCar);
		Assert.Equal("bike_2", Obj("Motor").transform.Find("bike_crb").renderer.material.mainTexture.name);
		NoErrors();
	}

	[Fact]
	public void CoinsOwnershipAndRecordRules()
	{
		GameDataManager data = GameDataManager.getInstance();
		// Car 0 counts as owned, and car0 reads 1 after the check.
		Assert.True(data.checkCarIsOwn(0));
		Assert.Equal(1, PlayerPrefs.GetInt("car0"));
		PlayerPrefs.SetInt("Coin", 1000);
		// Buying car 1 with 1000 coins fails without spending anything.
		Assert.False(data.buyCar(1));
		Assert.Equal(1000, data.getPlayerCoin());
		Assert.False(data.checkCarIsOwn(1));
		// getCarData(5) yields the four values 4, 4, 4 and 6666 as strings.
		Assert.Equal(new object[] { "4", "4", "4", "6666" }, new[] { data.getCarData(5)[0], data.getCarData(5)[1], data.getCarData(5)[2], data.getCarData(5)[3] });
		// A level with no record reads -1. A first result of 50 is stored but not reported as new,
		// the slower 60 is ignored, and 40 beats it and returns true.
		Assert.Equal(-1, data.getLevelScore(1));
		Assert.False(data.checkNewRecord(1, 50));
		Assert.False(data.checkNewRecord(1, 60));
		Assert.Equal(50, data.getLevelScore(1));
		Assert.True(data.checkNewRecord(1, 40));
		Assert.Equal(40, data.getLevelScore(1));
	}
}
