/*
 * Tests the game's helper scripts, either on small scenes built from stub objects or on a race
 * reached through the menus with StartRace. Each test starts from a fresh engine. It then advances
 * time with Engine.Frame or Do commands and compares positions, angles, draw lines and returned
 * values. Child and Trigger put objects under a parent at a world position, so the parent's own
 * transform does not shift them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	/// <summary>
	/// Parents before setting the position: the stub setter turns x, z into local values through
	/// the parent, so the child lands at x, z; the other way round, parenting would keep those
	/// local values and shift it.
	/// </summary>
	static GameObject Child(string name, GameObject parent, float x, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	/// <summary>
	/// A trigger box, so the stub Step sends OnTriggerEnter to both sides when a body reaches it,
	/// without pushing the body out.
	/// </summary>
	static SplineTrigger Trigger(string name, GameObject spline, float x, float z, int flag)
	{
		GameObject o = Child(name, spline, x, z);
		o.AddComponent<BoxCollider>().isTrigger = true;
		SplineTrigger trigger = o.AddComponent<SplineTrigger>();
		trigger.flagIndex = flag;
		return trigger;
	}

	[Fact]
	public void SplineTriggersStartAndStopTheSampling()
	{
		// Children in order: Start trigger at the origin, Bend at 10, 0 turned 90 degrees about y,
		// Stop trigger at 10, 10.
		GameObject spline = new GameObject("Spline");
		spline.AddComponent<SplineController>().duration = 3;
		Trigger("Start", spline, 0, 0, 0);
		Child("Bend", spline, 10, 0).transform.rotation = Quaternion.Euler(0, 90, 0);
		Trigger("Stop", spline, 10, 10, 1);
		GameObject other = new GameObject("Other");
		other.AddComponent<SplineController>();
		Trigger("OtherStop", other, 50, 50, 1);
		GameObject hero = new GameObject("Hero");
		hero.tag = "Player";
		hero.AddComponent<Rigidbody>().useGravity = false;
		hero.AddComponent<BoxCollider>();
		hero.transform.position = new Vector3(-50, 0, -50);
		SplineManager manager = SplineManager.getInstance();
		Engine.Frame();
		manager.Fresh();
		Assert.Equal(Vector3.zero, manager.linePosition);
		// The hero's box and Start's, both centred at the origin, overlap by 1 on each axis, so
		// the next Frame sends OnTriggerEnter for this new pair.
		hero.transform.position = Vector3.zero;
		Engine.Frame();
		for (int i = 0; i < 90; i++) manager.Fresh();
		Assert.Equal(new Vector3(10, 0, 0), manager.linePosition);
		Assert.Equal(90, manager.lineRotation.eulerAngles.y, 1);
		// Entering the other spline's stop trigger is expected not to reset this line, which
		// carries on to Stop.
		hero.transform.position = new Vector3(50, 0, 50);
		Engine.Frame();
		for (int i = 0; i < 120; i++) manager.Fresh();
		Assert.Equal(new Vector3(10, 0, 10), manager.linePosition);
		hero.transform.position = new Vector3(10, 0, 10);
		Engine.Frame();
		manager.Fresh();
		Assert.Equal(Vector3.zero, manager.linePosition);
	}

	[Fact]
	public void MSplineControllerMovesAlongTheCurveOnceStarted()
	{
		GameObject spline = new GameObject("Spline");
		// Nodes at 0,0,0, then 10,0,5, then 20,0,0 with duration 2: one second after start the
		// rider is expected at the middle node, and after two more seconds, past the end, at the
		// last node.
		foreach (int x in new[] { 0, 10, 20 }) Child("Node" + x, spline, x, x == 10 ? 5 : 0);
		SplineController curve = spline.AddComponent<SplineController>();
		curve.duration = 2;
		GameObject rider = new GameObject("Rider");
		rider.AddComponent<MSplineController>()._splineController = curve;
		Do("wait 0.5");
		Assert.Equal(Vector3.zero, rider.transform.position);
		Do("send Rider start", "wait 1");
		Assert.Equal(new Vector3(10, 0, 5), rider.transform.position);
		Do("wait 2");
		Assert.Equal(new Vector3(20, 0, 0), rider.transform.position);
	}

	[Fact]
	public void EndlessRoadMovesPiecesThatFallBehindAhead()
	{
		GameObject player = new GameObject("Player");
		player.tag = Constant.PLAYER_TAG;
		GameObject road = new GameObject("Roads");
		// Pieces at z 0, 18.5, 37 and 55.5 span 74, so a piece sent ahead moves by 74: first 0
		// becomes 74, later 18.5 and 37 become 92.5 and 111.
		for (int i = 0; i < 4; i++) Child("road" + i, road, 0, i * 18.5f);
		road.AddComponent<StartUI_Road_NoLimit>();
		player.transform.position = new Vector3(0, 0, 50);
		Engine.Frame();
		Assert.Equal(new[] { 74f, 18.5f, 37, 55.5f }, road.transform.Cast<Transform>().Select(t => t.position.z));
		player.transform.position = new Vector3(0, 0, 80);
		Engine.Frame();
		Assert.Equal(new[] { 74f, 92.5f, 111, 55.5f }, road.transform.Cast<Transform>().Select(t => t.position.z));
	}

	[Fact]
	public void NoLimitLevelKeepsTheHeadingAndRecyclesTheRoad()
	{
		StartRace(3);
		Assert.Equal(Constant.NO_LIMIT_MISSION, Constant.MISSION_TYPE);
		// Holding Horizontal at 1 for three seconds after onAccPress is expected to leave the
		// heading within a degree of 60.
		Do("wait 4.1", "send UI onAccPress", "axis Horizontal 1", "wait 3");
		Assert.InRange(Obj("Player").transform.eulerAngles.y, 59, 61);
		Assert.Null(UI("Speed_Label").text);
		Assert.True(Obj("road0").transform.position.z > 100);
		Assert.Contains(Engine.draws, d => d.StartsWith("map_3"));
		Place("Player", 0, 300);
		Do("wait 1");
		foreach (string rider in new[] { "Enemy_1", "Enemy_2", "Enemy_3" }) Assert.Equal(0.5f, Obj(rider).transform.position.y, 2);
	}

	[Fact]
	public void SceneHelpersMoveRollJumpAndStayLevel()
	{
		GameObject mover = new GameObject("Mover");
		mover.AddComponent<SimpleMove>();
		GameObject roller = new GameObject("Roller");
		roller.AddComponent<SimpleController>();
		GameObject parent = new GameObject("Car");
		parent.transform.rotation = Quaternion.Euler(20, 30, 10);
		GameObject rank = Child("Rank", parent, 0, 0);
		rank.AddComponent<RankTrigger>();
		GameObject shadow = new GameObject("Shadow");
		shadow.AddComponent<Renderer>();
		RenderTexture texture = new RenderTexture(100, 100, 0);
		// The stub ToString gives this name, and GUI.DrawTexture writes it into the draw line
		// checked below, together with the rect and the colour's alpha.
		texture.name = "shadow";
		shadow.AddComponent<ShadowRender>().t = texture;
		Do("axis Horizontal -0.5", "wait 0.1");
		Assert.Equal(3, mover.transform.position.z, 3);
		// 337.5 is a roll of -22.5 degrees plus 360, from Horizontal -0.5 held for 0.1 s.
		Assert.Equal(337.5f, roller.transform.eulerAngles.z, 2);
		// Though the car is pitched and rolled as well as turned, Rank's forward is expected to
		// keep only the 30 degree turn, and its up to stay straight up.
		Assert.Equal(Quaternion.Euler(0, 30, 0) * Vector3.forward, rank.transform.forward);
		Assert.Equal(new Vector3(0, 1, 0), rank.transform.TransformDirection(new Vector3(0, 1, 0)));
		Assert.Same(texture, shadow.renderer.material.mainTexture);
		Assert.Contains("shadow at (x:0.00, y:0.00, width:100.00, height:100.00) alpha 0.00", Engine.draws);
		Do("platform android", "tilt 0 -0.2 0", "wait 0.1");
		Assert.Equal(9, roller.transform.eulerAngles.z, 2);
		ObstacleManager last = new GameObject("Obstacles").AddComponent<ObstacleManager>();
		Assert.Same(last, ObstacleManager.instance);
		UserData user = new GameObject("User").AddComponent<UserData>();
		user.hand = "left";
		user.setUserData("Ann", "30", "170");
		Assert.Equal(new[] { "Ann", "30", "170", "left" }, new[] { user.mName, user.age, user.height, user.hand });
	}

	[Fact]
	public void TestHeroDrivesTurnsJumpsLandsAndFallsOffTheEdge()
	{
		GameObject floor = new GameObject("Floor");
		floor.transform.position = new Vector3(0, -0.5f, 0);
		// Top face at y 0 (centre -0.5, height 1), reaching 50 each way, so driving forward takes
		// the hero off its edge.
		floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		GameObject hero = new GameObject("Hero");
		hero.transform.position = new Vector3(0, 1, 0);
		hero.AddComponent<TestHeroController>();
		Do("wait 0.1");
		Assert.Equal(10, hero.rigidbody.velocity.z, 2);
		Do("axis Horizontal 1", "wait 0.1", "axis Horizontal 0");
		Assert.Equal(18, hero.transform.eulerAngles.y, 1);
		Do("key Jump down", "wait 0.3", "key Jump up");
		float peak = 0;
		// Samples the height over 90 single frames to catch the top of the jump.
		for (int i = 0; i < 90; i++, Engine.Frame()) peak = System.Math.Max(peak, hero.transform.position.y);
		Assert.InRange(peak, 2.8f, 3.1f);
		Assert.Equal(1, hero.transform.position.y, 2);
		Do("wait 6");
		Assert.True(hero.transform.position.y < -10);
	}

	[Fact]
	public void UtilitiesTimeAnglesHeightsAndNames()
	{
		// 125.678 is 2 minutes, 5 seconds and 67.8 hundredths, shown rounded as 68.
		Assert.Equal("02:05:68", Utils.timeToString(125.678f));
		Assert.Equal("00:05:50", Utils.timeToString(5.5f));
		// Degrees of the step from the first point to the second, measured from +x: 0, 1 gives 90
		// and -1, 0 gives 180.
		Assert.Equal(90, Utils.getAngleBetweenPoint(0, 0, 0, 1));
		Assert.Equal(-90, Utils.getAngleBetweenPoint(0, 0, 0, -1));
		Assert.Equal(180, Utils.getAngleBetweenPoint(0, 0, -1, 0));
		Assert.Equal(0, Utils.getAngleBetweenPoint(0, 0, 1, 0));
		Assert.Equal(45, Utils.getAngleBetweenPoint(0, 0, 1, 1), 3);
		GameObject road = new GameObject("Road");
		road.tag = Constant.ROAD_TAG;
		road.AddComponent<BoxCollider>();
		road.transform.position = new Vector3(0, 0, 1.5f);
		GameObject wall = new GameObject("Wall");
		wall.tag = Constant.WALL_TAG;
		wall.AddComponent<BoxCollider>();
		wall.transform.position = new Vector3(0, 0, -1.5f);
		// The road box spans z 1 to 2 with its top at y 0.5, and the wall box spans z -2 to -1;
		// with 1 the result lies on the road's top, and with -1 it is zero.
		Assert.Equal(new Vector3(0, 0.5f, 1.2f), Utils.getHeight(new Vector3(0, 1, 0), 1));
		Assert.Equal(Vector3.zero, Utils.getHeight(new Vector3(0, 1, 0), -1));
		Utils.initNamePool();
		string[] names = Enumerable.Range(0, 7).Select(i => Utils.getName()).ToArray();
		Assert.Equal(7, names.Distinct().Count());
		Assert.ThrowsAny<System.Exception>(() => Utils.getName());
		Utils.initNamePool();
		Assert.Contains(Utils.getName(), names);
		Utils utils = new GameObject("Utils").AddComponent<Utils>();
		// The same seed before each call makes both lists equal; each list holds one player per
		// pooled name.
		Random.seed = 3;
		UnityScript.Lang.Array first = utils.getOtherPlayerData();
		Random.seed = 3;
		UnityScript.Lang.Array second = utils.getOtherPlayerData();
		Assert.Equal(first.Cast<PlayerData>(), second.Cast<PlayerData>());
		foreach (UnityScript.Lang.Array list in new[] { first, second })
			Assert.Equal(names.OrderBy(n => n), list.Cast<PlayerData>().Select(p => p.playerName).OrderBy(n => n));
		Assert.Equal(8.0f, first.Cast<PlayerData>().Single(p => p.playerName == "Alan.Brook").PlayerPower);
	}
}
