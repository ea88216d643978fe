using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the start's commands, on a fresh engine each time.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Program.Start();
		Random.seed = 7;
		// The race buttons' state lives on in PlayerManager from one test to the next.
		PlayerManager.getInstance().onAccOver();
		PlayerManager.getInstance().onBreakOver();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Run(c);
	}

	protected static GameObject Obj(string name) { return GameObject.Find(name); }

	protected static UIElement UI(string name) { return Obj(name).GetComponent<UIElement>(); }

	protected static bool Logged(string line) { return Engine.log.Contains(line); }

	/// <summary>Title → mode → track of the given level.</summary>
	protected static void ToTrackSelect()
	{
		Do("send StartUI onStartClick", "wait 0.1", "send SelectMode model1Click", "wait 0.1");
	}

	/// <summary>Through the menus to the race of the given level on bike 1; the scene is loaded
	/// and its first frame has run.</summary>
	protected static void StartRace(int level)
	{
		ToTrackSelect();
		for (int i = 1; i < level; i++) Do("send List onNextClick");
		Do("send child_" + level + " OnClick", "wait 0.4", "send child_1 OnClick", "wait 0.35");
		Assert.Equal(Constant.MAIN_GAME_SCENE + level, Engine.loadedLevel);
	}

	protected static PlayerManager Manager { get { return PlayerManager.getInstance(); } }

	protected static PlayerController Rider(string name) { return Obj(name).GetComponent<PlayerController>(); }

	/// <summary>Puts a rider at x, z on the road and runs a frame.</summary>
	protected static void Place(string rider, float x, float z)
	{
		Obj(rider).transform.position = new Vector3(x, 0.5f, z);
		Engine.Frame();
	}

	/// <summary>Across the finish tags and out again, forward or reversed.</summary>
	protected static void Lap(string rider, bool reversed = false)
	{
		foreach (float z in reversed ? new float[] { 45, 37, 33, 25 } : new float[] { 25, 33, 37, 45 }) Place(rider, 0, z);
	}

	protected static void NoErrors()
	{
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Error: System."));
	}
}
