/*
 * Covers pausing, the pause carousel, restart and back navigation, the follow camera's distance
 * and fade draws, and the debug text output. Pause and resume work through slide animations, so
 * each step is followed by a wait of about 0.6 seconds before panel positions and isPause are
 * read. Positions and draws are compared against exact values, so changing the spawn point, screen
 * size or fade alpha will show up here.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseCameraTests : GameTest
{
	[Fact]
	public void PauseResumeRestartAndTheOptionCarousel()
	{
		StartRace(1);
		// Two pause clicks in a row still log the gamepause interstitial exactly once.
		Do("wait 4.1", "send UI onAccPress", "wait 1", "send UI onPauseClick", "send UI onPauseClick", "wait 0.6");
		Assert.True(Manager.isPause);
		Assert.Equal(0, Obj("PausePanel").transform.position.x);
		Assert.Null(Obj("MainPanel"));
		Assert.Single(Engine.log, "Ad: interstitial gamepause");
		Do("send UI onResumeClick", "wait 0.6");
		Assert.False(Manager.isPause);
		Assert.True(Obj("MainPanel"));
		Assert.Null(Obj("PausePanel"));
		// Confirming child_2 in the pause carousel leaves the game running.
		Do("send UI onPauseClick", "wait 0.6", "send child_2 OnClick", "send child_2 OnClick", "wait 1");
		Assert.False(Manager.isPause);
		// Confirming child_1 puts the player back at the start position (2, 0.5, 45) and leaves
		// the game paused.
		Do("send UI onPauseClick", "wait 0.6", "send child_1 OnClick", "send child_1 OnClick", "wait 0.4");
		Assert.True(Manager.isPause);
		Assert.Equal(new Vector3(2, 0.5f, 45), Obj("Player").transform.position);
		// While R is held the player stays at the start position even after accelerating. After
		// release and 3.1 seconds, MainPanel is back.
		Do("wait 4.1", "send UI onAccPress", "wait 1", "key R down", "wait 0.1");
		Assert.Equal(new Vector3(2, 0.5f, 45), Obj("Player").transform.position);
		Do("key R up", "wait 3.1");
		Assert.True(Obj("MainPanel"));
		// On the android platform, Escape opens the pause panel.
		Do("platform android", "key Escape down", "wait 0.6");
		Assert.True(Obj("PausePanel"));
		Do("send child_3 OnClick", "send child_3 OnClick", "send child_3 OnClick", "wait 0.4");
		Assert.Equal(Constant.START_SCENE, Engine.loadedLevel);
	}

	[Fact]
	public void BackAndAgainLeadToAFreshRace()
	{
		StartRace(1);
		Do("wait 3.5");
		Lap("Player");
		// Again after a one-lap finish restores round 1, with MainPanel at x 0 and no results
		// panel.
		Do("wait 1.6", "send UI onAgainClick", "wait 0.6");
		Assert.Equal(1, Rider("Player").curRound);
		Assert.Equal(0, Obj("MainPanel").transform.position.x);
		Assert.Null(Obj("ResultPanel"));
		Do("send UI onBackClick", "wait 0.1");
		Assert.Equal(Constant.SELECT_MODEL_SCENE, Engine.loadedLevel);
		// Choosing mode 1 and confirming track and bike gives a fresh race with four riders.
		Do("send SelectMode model1Click", "wait 0.1", "send child_1 OnClick", "wait 0.4", "send child_1 OnClick", "wait 0.35");
		Assert.Equal(4, Manager.getPlayerCount());
	}

	[Fact]
	public void CameraFollowsFartherAndHigherWithSpeedAndFades()
	{
		StartRace(1);
		Transform camera = Obj("MainCamera").transform;
		// The camera starts 4 units behind and 4.5 above the player's start point (2, 0.5, 45). At
		// speed the gap grows to about 4.5 and the height to about 6.
		Assert.Equal(new Vector3(2, 5, 41), camera.position);
		Do("wait 4.1", "send UI onAccPress", "wait 6");
		Vector3 player = Obj("Player").transform.position;
		Assert.InRange(player.z - camera.position.z, 4.4f, 4.6f);
		Assert.InRange(camera.position.y, 5.9f, 6.1f);
		// FadeOut settles at alpha 0.30 across the full 960 by 640 screen, and FadeIn at 0.70.
		Do("send MainCamera FadeOut", "wait 1");
		Assert.Contains("fade at (x:0.00, y:0.00, width:960.00, height:640.00) alpha 0.30", Engine.draws);
		Do("send MainCamera FadeIn", "wait 1");
		Assert.Contains(Engine.draws, d => d.StartsWith("fade") && d.EndsWith("alpha 0.70"));
	}

	[Fact]
	public void FrameCounterAndDebugTextGoToTheDebugObject()
	{
		new GameObject("Debug").AddComponent<GUIText>();
		new GameObject("Counter").AddComponent<FPSPrint>();
		// After 40 frames the Debug text reads 60.00, and Console.print then replaces it.
		for (int i = 0; i < 40; i++) Engine.Frame();
		Assert.Equal("60.00", Obj("Debug").guiText.text);
		Console.print("hello");
		Assert.Equal("hello", Obj("Debug").guiText.text);
	}
}
