using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as host/ does: the engine reset on a data folder, the MainController object
/// created, its first frame run.
/// </summary>
public static class TestGame
{
	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	}

	public static MainController Start(string dataPath)
	{
		EngineHost.Reset(dataPath);
		new GameObject("MainController").AddComponent<MainController>();
		EngineHost.Step();
		return MainController.instance;
	}

	/// <summary>
	/// A new object that stands for the prefab or scene at that path.
	/// </summary>
	public static GameObject RegisterPrefab(string path)
	{
		GameObject prefab = new GameObject(Path.GetFileName(path));
		EngineHost.RegisterPrefab(path, prefab);
		return prefab;
	}
}
