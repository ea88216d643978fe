/*
 * Drives a race from the start lights through riding, nitro, braking, collisions and AI behaviour,
 * checking HUD sprites, rider transforms, speeds and draw calls. StartRace(1) sets a speed mission
 * with a 70 second target and one lap. The player stays at its start point until the go light,
 * which is why most facts wait 4.1 seconds and press accelerate before measuring. Per-frame speed
 * rules are checked by reading the speed, stepping one Engine.Frame and comparing to four
 * decimals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void RaceStartsWithLightsHeldRidersAndHud()
	{
		StartRace(1);
		Assert.Equal(Constant.SPEED_MISSION, Constant.MISSION_TYPE);
		Assert.Equal(70, Constant.missionTarget);
		Assert.Equal(1, Constant.TOTAL_ROUND);
		Assert.Contains(Engine.draws, d => d.StartsWith("fade") && !d.EndsWith("alpha 0.00"));
		// The first light changes from startLight_0 to startLight_1 with a sound by 0.7 seconds.
		// The third light shows startLight_2 with the go sound by 3.5.
		Do("wait 0.2");
		Assert.Equal("startLight_0", UI("StartLight_1").spriteName);
		Do("wait 0.5");
		Assert.Equal("startLight_1", UI("StartLight_1").spriteName);
		Assert.True(Obj("LightSnd").GetComponent<AudioSource>().isPlaying);
		Do("wait 2.8", "send UI onAccPress");
		Assert.Equal("startLight_2", UI("StartLight_3").spriteName);
		Assert.True(Obj("LightGo").GetComponent<AudioSource>().isPlaying);
		// The player is still at the grid position right after go; 0.7 seconds later the lights
		// are gone and it has moved forward.
		Assert.Equal(new Vector3(2, 0.5f, 45), Obj("Player").transform.position);
		Do("wait 0.7");
		Assert.Null(Obj("StartLight_1"));
		Assert.True(Obj("Player").transform.position.z > 45);
		// The timer counts down from the 70 second target, so it reads 01:08 at this point.
		Assert.StartsWith("01:08:", UI("Timer").text);
		Assert.Equal("1/1", UI("Lap_Label").text);
		Assert.Matches("^[1-4]/4$", UI("Pos_Label").text);
		Assert.NotEqual("0", UI("Speed_Label").text);
		Assert.True(UI("N2O_Fill").fillValue > 0);
		Assert.Null(Obj("WrongWay"));
		Assert.Null(Obj("SpeedTip"));
		// The track 1 minimap draws at 242 by 84, with four dot draws in all.
		Assert.Contains(Engine.draws, d => d.StartsWith("map_1 at (x:363.50, y:10.00, width:242.00, height:84.00)"));
		Assert.Equal(4, Engine.draws.Count(d => d.Contains("_dot")));
		Do("wait 9");
		// The nitro tip appears after 9 more seconds, and using nitro removes it and widens the
		// field of view past 100.
		Assert.True(Obj("N2OTip"));
		Do("send UI onAccOver", "send UI onN2OPress", "wait 0.5");
		Assert.Null(Obj("N2OTip"));
		Assert.True(Obj("MainCamera").GetComponent<Camera>().fieldOfView > 100);
		NoErrors();
	}

	[Fact]
	public void SpeedHintShowsUntilAccelerating()
	{
		StartRace(2);
		Do("wait 4.1");
		Assert.True(Obj("SpeedTip"));
		Do("send UI onAccPress");
		Assert.Null(Obj("SpeedTip"));
		Assert.Contains(Engine.draws, d => d.StartsWith("map_2 at (x:363.50, y:10.00, width:242.00, height:153.00)"));
	}

	[Fact]
	public void SpeedNitroAndBrakeRules()
	{
		StartRace(1);
		// Accelerating adds 0.005 per frame and coasting takes 0.002 off. Nitro adds 0.01 on top
		// while draining 0.002 of the N2O gauge per frame.
		Do("wait 4.1", "send UI onAccPress", "wait 1");
		float before = Manager.getPlayerSpeed();
		Engine.Frame();
		Assert.Equal(before + 0.005f, Manager.getPlayerSpeed(), 4);
		Do("send UI onAccOver", "wait 0.5");
		before = Manager.getPlayerSpeed();
		Engine.Frame();
		Assert.Equal(before - 0.002f, Manager.getPlayerSpeed(), 4);
		Do("send UI onN2OPress");
		float nitro = Manager.getN2O();
		Engine.Frame();
		Assert.Equal(before - 0.002f + 0.01f, Manager.getPlayerSpeed(), 4);
		Assert.Equal(nitro - 0.002f, Manager.getN2O(), 4);
		Assert.Equal(1, UI("Fire").curType);
		Assert.Equal(1, UI("ScreenLine").curType);
		// After 4 seconds nitro has ended and the Fire effect is back to type 0.
		Do("wait 4");
		Assert.False(Manager.isN2O());
		Assert.Equal(0, UI("Fire").curType);
		// Braking takes 0.01 off per frame and reaches exactly 0 within 4 seconds; releasing the
		// brake leaves no bike animation playing.
		Do("send UI onN2OOver", "send UI onBreakPress");
		before = Manager.getPlayerSpeed();
		Engine.Frame();
		Assert.Equal(before - 0.01f, Manager.getPlayerSpeed(), 4);
		Do("wait 4");
		Assert.Equal(0, Manager.getPlayerSpeed());
		Do("send UI onBreakOver", "wait 0.1");
		Assert.Null(Obj("Motor").GetComponent<Animation>().playing);
	}

	[Fact]
	public void RidingSteersLeansAndSoundsTheEngine()
	{
		StartRace(1);
		Do("wait 4.1", "send UI onAccPress", "wait 3");
		Transform player = Obj("Player").transform;
		Assert.True(player.position.z > 50 && player.GetComponent<Rigidbody>().velocity.magnitude > 10);
		Assert.True(Obj("Player").GetComponent<AudioSource>().pitch > 1);
		Assert.Equal("idle", Obj("Motor").GetComponent<Animation>().playing);
		// A full right axis for half a second yaws to 24 degrees with a 24 degree lean (z 336). On
		// android, a -0.2 tilt then turns 12 further to 36 with a 12 degree lean (z 348).
		Do("axis Horizontal 1", "wait 0.5");
		Assert.Equal(24, player.eulerAngles.y, 0);
		Assert.Equal(336, player.eulerAngles.z, 0);
		Do("axis Horizontal 0", "platform android", "tilt 0 -0.2 0", "wait 0.5");
		Assert.Equal(36, player.eulerAngles.y, 0);
		Assert.Equal(348, player.eulerAngles.z, 0);
		// On android a touch sets isAcc, and Escape pauses the game and stops the engine sound.
		Do("touch 1", "wait 0.1");
		Assert.True(player.GetComponent<PlayerController>().isAcc);
		Do("key Escape down", "wait 0.1");
		Assert.True(Manager.isPause);
		Assert.False(Obj("Player").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ObstaclesStopAndWallsSlowThePlayer()
	{
		StartRace(1);
		Do("wait 4.1", "send UI onAccPress", "wait 1");
		float speed = Manager.getPlayerSpeed();
		// At (-30, 60) the speed keeps 90 percent plus one frame's 0.005 of acceleration.
		Place("Player", -30, 60);
		Assert.Equal(speed * 0.9f + 0.005f, Manager.getPlayerSpeed(), 3);
		// At (-20, 138.5) the speed drops to nothing but the 0.005 gained in one frame. Placing
		// Enemy_1 there leaves the player at 0.01, one more frame of acceleration.
		Place("Player", -20, 138.5f);
		Assert.Equal(0.005f, Manager.getPlayerSpeed(), 3);
		Place("Enemy_1", -20, 138.5f);
		Assert.Equal(0.01f, Manager.getPlayerSpeed(), 3);
	}

	[Fact]
	public void AiRidersTakeNamesAndFollowTheGuidePoints()
	{
		// Each AI name must come from this list, and the three must differ.
		string[] pool = { "Alan.Brook", "Felix.Grant", "Owen.Hart", "Ivan.Lowe", "Leo.March", "Chrysanthemum", "Daisy.Marguerite" };
		StartRace(1);
		PlayerController[] ai = { Rider("Enemy_1"), Rider("Enemy_2"), Rider("Enemy_3") };
		Assert.All(ai, r => Assert.Contains(r.myName, pool));
		Assert.Equal(3, ai.Select(r => r.myName).Distinct().Count());
		// AI power starts between 3.5 and 8.5. After 20 seconds, each AI is past checkpoint 2 and
		// within x -30 to 330.
		Assert.All(ai, r => Assert.InRange(r.power, 3.5f, 8.5f));
		Do("wait 20");
		Assert.All(ai, r => Assert.True(r.getCurPos() >= 3, r.myName + " at checkpoint " + r.getCurPos()));
		Assert.All(ai, r => Assert.InRange(r.transform.position.x, -30, 330));
	}

	[Fact]
	public void AiPowerIsAdjustedAgainstThePlayer()
	{
		StartRace(1);
		Do("wait 4.1");
		PlayerController ahead = Rider("Enemy_1"), behind = Rider("Enemy_2");
		// Enemy_1 and the player go through the same points to (150, 200) while Enemy_2 stays
		// back. adjustPower then raises the trailing rider by at least 1.5 and moves Enemy_1 to a
		// new value between 5 and 8.5.
		Place("Enemy_1", 0, 100);
		Place("Enemy_1", 10, 200);
		float power = ahead.power, slow = behind.power;
		Place("Player", 0, 100);
		Place("Player", 10, 200);
		Place("Player", 150, 200);
		Place("Enemy_1", 150, 200);
		ahead.adjustPower();
		behind.adjustPower();
		Assert.True(behind.power >= slow + 1.5f);
		Assert.True(ahead.power != power && ahead.power >= 5 && ahead.power <= 8.5f);
		// A lap ahead at a lower checkpoint still leads; a lap behind at a higher one still trails.
		PlayerController lapping = Rider("Enemy_3");
		// adjustPower lowers Enemy_3's 8.5 while it is a lap up, and raises Enemy_1's 9 once the
		// player has lapped.
		Lap("Enemy_3");
		lapping.power = 8.5f;
		lapping.adjustPower();
		Assert.True(lapping.power < 8.5f);
		Lap("Player");
		ahead.power = 9;
		ahead.adjustPower();
		Assert.True(ahead.power > 9);
	}
}
