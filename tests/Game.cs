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

	protected static void NoErrors()
	{
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Error: System."));
	}
}
