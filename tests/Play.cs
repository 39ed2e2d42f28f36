using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a level through the example's own start and input lines, and finds what it built.
/// </summary>
public static class Play
{
	public static string Start(int level)
	{
		Random.seed = 7;
		Host.Start(level);
		return Host.Run("1");
	}

	public static string Run(string line) { return Host.Run(line); }

	public static GameObject Find(string name)
	{
		return Engine.Objects().Find(g => g.name == name);
	}

	public static List<GameObject> All(string name)
	{
		return Engine.Objects().FindAll(g => g.name == name);
	}

	public static characterController Player
	{
		get { return GameObject.FindGameObjectWithTag("Player1").GetComponent<characterController>(); }
	}

	public static Animator Avatar(GameObject body)
	{
		return Engine.Objects().Find(g => g.name == "Avatar" && g.transform.parent == body.transform).GetComponent<Animator>();
	}
}
