using UnityEngine;
using Xunit;

// The scripts and the engine stand-in keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the example's scenes and prefabs, the shipped
/// database and English copies.
/// </summary>
public abstract class EngineTest
{
	static EngineTest ()
	{
		Program.Register();
	}

	protected EngineTest ()
	{
		Player.Reset();
		AppManager.LoadDatabase();
		CopyController.Initialize();
		CopyController.Language = "en";
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Program.Execute(line);
	}

	protected static bool Shown (string name)
	{
		return GameObject.Find(name);
	}
}
