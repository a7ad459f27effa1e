using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the engine's part: creates what the first scene holds, the MainController object, runs
/// frames and prints the root scene the game reached. Arguments: the data folder and the number
/// of frames.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string dataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-data");
		int frames = args.Length > 1 ? int.Parse(args[1]) : 90;

		EngineHost.Reset(dataPath);
		new GameObject("MainController").AddComponent<MainController>();
		EngineHost.Step(frames);

		Console.WriteLine("Root scene: " + MainController.instance.rootScenePath);
	}
}
