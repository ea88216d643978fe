/*
 * Exercises lap counting, rank order and the end-of-race results. Each fact starts a race with
 * StartRace and its lap count, moves riders with Place and Lap, and advances time with Do("wait
 * n") before reading rider fields, HUD labels, PlayerPrefs and the engine log. Because the steps
 * within a fact are the scenario itself, their order matters. The result facts split their waits
 * around the panel slide: the panel is off to the right after 1.1 seconds and at x 0 after 0.6
 * more.
 */
using UnityEngine;
using Xunit;

public class LapTests : GameTest
{
	[Fact]
	public void CheckpointsInOrderLapsByTheFinishTagsAndLastLapTip()
	{
		StartRace(2);
		PlayerController player = Rider("Player");
		// Reaching z 200 before z 100 leaves the checkpoint index at 0, and a second later the
		// WrongWay object must exist.
		Place("Player", 0, 200);
		Assert.Equal(0, player.getCurPos());
		Do("wait 1");
		Assert.True(Obj("WrongWay"));
		// Passing z 100, z 200 and then the point at x 300 in that order advances the checkpoint
		// index to 2.
		Place("Player", 0, 100);
		Place("Player", 0, 200);
		Place("Player", 300, 100);
		Assert.Equal(2, player.getCurPos());
		// Finishing the first of two laps moves curRound to 2, resets the checkpoint index and
		// shows the last-lap tip, whose TipAni animation runs at speed 0.7.
		Lap("Player");
		Assert.Equal(2, player.curRound);
		Assert.Equal(0, player.getCurPos());
		Assert.True(Obj("LastLapTip"));
		Assert.Equal("TipAni", Obj("LastLapTip").GetComponent<Animation>().playing);
		Assert.Equal(0.7f, Obj("LastLapTip").GetComponent<Animation>()["TipAni"].speed);
		Do("wait 1");
		Assert.Equal("2/2", UI("Lap_Label").text);
		// After the flagged Lap and one more ordinary Lap the round still reads 2; the race
		// completes only on the following Lap.
		Lap("Player", true);
		Lap("Player");
		Assert.Equal(2, player.curRound);
		Lap("Player");
		Assert.True(player.isComplete());
	}

	[Fact]
	public void RanksGoByLapThenCheckpointThenDistance()
	{
		StartRace(2);
		// Enemy_1 leads by a lap; Enemy_2 ends at z 200, Enemy_3 at z 150 and the player at z 110.
		// That gives ranks 1 to 4 in that order and 4/4 on the HUD.
		Lap("Enemy_1");
		Place("Enemy_2", 0, 100);
		Place("Enemy_2", 0, 200);
		Place("Enemy_3", 0, 100);
		Place("Enemy_3", 0, 150);
		Place("Player", 0, 100);
		Place("Player", 0, 110);
		Do("wait 2");
		Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { Rider("Enemy_1").curRank, Rider("Enemy_2").curRank, Rider("Enemy_3").curRank, Rider("Player").curRank });
		Assert.Equal("4/4", UI("Pos_Label").text);
	}

	[Fact]
	public void ResultsListRanksTimesAwardsAndKeepTheBestTime()
	{
		StartRace(1);
		Do("wait 3.5");
		Lap("Enemy_1");
		Do("wait 1");
		Lap("Player");
		// Finishing second in a one-lap race plays the complete animation and the win sound before
		// the results panel slides in and MainPanel goes away.
		Assert.Equal("complete", Obj("Motor").GetComponent<Animation>().playing);
		Assert.True(Obj("WinSnd").GetComponent<AudioSource>().isPlaying);
		Do("wait 1.1");
		Assert.True(Obj("ResultPanel"));
		Assert.True(Obj("ResultPanel").transform.position.x > 500);
		Do("wait 0.6");
		Assert.Equal(0, Obj("ResultPanel").transform.position.x);
		Assert.Null(Obj("MainPanel"));
		Transform first = Obj("RankList_1").transform, second = Obj("RankList_2").transform, third = Obj("RankList_3").transform;
		Assert.Equal(Rider("Enemy_1").myName, first.Find("Name_Label").GetComponent<UIElement>().text);
		// Awards read $ 500, $ 300 and $ 0 for places one to three. The player's row says YOU in
		// green, and its $ 300 award is what Coin holds afterwards.
		Assert.Equal("$ 500", first.Find("Award_Label").GetComponent<UIElement>().text);
		Assert.Equal(Color.white, first.Find("Name_Label").GetComponent<UIElement>().color);
		Assert.Equal("YOU", second.Find("Name_Label").GetComponent<UIElement>().text);
		Assert.Equal(Color.green, second.Find("Name_Label").GetComponent<UIElement>().color);
		Assert.Equal("$ 300", second.Find("Award_Label").GetComponent<UIElement>().text);
		Assert.Matches("^00:01:[0-9]{2}$", second.Find("Time_Label").GetComponent<UIElement>().text);
		Assert.Equal("3", third.Find("Rank_Label").GetComponent<UIElement>().text);
		Assert.Equal("$ 0", third.Find("Award_Label").GetComponent<UIElement>().text);
		Assert.Equal(300, PlayerPrefs.GetInt("Coin"));
		// The time label pattern and the stored level score both put the player's recorded time
		// between one and two seconds.
		Assert.InRange(GameDataManager.getInstance().getLevelScore(1), 1, 2);
		Assert.True(Logged("Ad: interstitial gamepause"));
	}

	[Fact]
	public void TwoLapFinishTimeIsTheClockAtTheLine()
	{
		StartRace(2);
		Do("wait 5");
		Lap("Player");
		Do("wait 5");
		Lap("Player");
		// The clock is read right at the second line crossing. Two seconds later, both the first
		// results row and the saved level-2 score must format to that same string, so time after
		// finishing is not added.
		string clock = Utils.timeToString(Manager.getCurTime());
		Do("wait 2");
		Assert.Equal(clock, Obj("RankList_1").transform.Find("Time_Label").GetComponent<UIElement>().text);
		Assert.Equal(clock, Utils.timeToString(GameDataManager.getInstance().getLevelScore(2)));
	}

	[Fact]
	public void SpeedMissionFailsWhenTheClockRunsOut()
	{
		StartRace(1);
		// Seventy-five seconds is past the 70 second target asserted for StartRace(1) in
		// RaceTests. The race ends paused, with the player's row red, a null award label and no
		// coins.
		Do("wait 75");
		Assert.True(Manager.isPause);
		Assert.True(Obj("ResultPanel"));
		// The row is found by the player's current rank because a failed player can sit at any
		// position.
		Transform row = Obj("RankList_" + Rider("Player").curRank).transform;
		Assert.Equal(Color.red, row.Find("Name_Label").GetComponent<UIElement>().color);
		Assert.Null(row.Find("Award_Label").GetComponent<UIElement>().text);
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void RankMissionLostPlaysTheLoseSound()
	{
		StartRace(2);
		Do("wait 3.5");
		// Each rider finishes both laps in turn, one second apart, so the player comes fourth. The
		// rank mission is lost, the lost sound plays and row 4 turns red.
		foreach (string rider in new[] { "Enemy_1", "Enemy_2", "Enemy_3", "Player" })
		{
			Lap(rider);
			Lap(rider);
			Do("wait 1");
		}
		Assert.True(Obj("LostSnd").GetComponent<AudioSource>().isPlaying);
		Do("wait 1.1");
		Assert.Equal(Color.red, Obj("RankList_4").transform.Find("Name_Label").GetComponent<UIElement>().color);
	}
}
