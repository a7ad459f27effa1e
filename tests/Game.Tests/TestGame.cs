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

	/// <summary>
	/// The engine and the outside services start afresh, as in a new process.
	/// </summary>
	public static void Reset(string dataPath)
	{
		EngineHost.Reset(dataPath);
		FacebookStandIn.Reset();
		TwitterStandIn.Reset();
		GameCircleStandIn.Reset();
		EtceteraStandIn.Reset();
		InAppBilling.Reset();
		PromoServer.Reset();
		IAPManager.purchaseManager = null;
	}

	/// <summary>
	/// Creates the MainController object as host/ does and runs its first frame; what was set up
	/// since Reset stays.
	/// </summary>
	public static MainController Launch()
	{
		new GameObject("MainController").AddComponent<MainController>();
		EngineHost.Step();
		return MainController.instance;
	}

	public static MainController Start(string dataPath)
	{
		Reset(dataPath);
		return Launch();
	}

	/// <summary>
	/// Today's daily reward is collected, so a scene that offers it at its start does not.
	/// </summary>
	public static void CollectTodaysReward()
	{
		MainController.instance.localPlayer.dailyReward.Update();
		MainController.instance.localPlayer.dailyReward.Claim();
	}

	/// <summary>
	/// A new child of the parent, in the scene or prefab a test builds.
	/// </summary>
	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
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
