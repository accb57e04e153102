using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared save and an empty world, and fails on any error a script logged.
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Log = new List<string>();

	/// <summary>
	/// Every test shares static engine state and one prefs file, so the assembly runs them one at a
	/// time.
	/// </summary>
	protected GameTest()
	{
		Engine.Reset();
		// Saves go to a file so a test can read them back; DeleteAll drops the last test's save.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		// A fixed seed makes the random draws repeat.
		UnityEngine.Random.InitState(7);
		Engine.Output = Log.Add;
		Scenes.Register();
		// Paid edition, and FirstPlay 0 so this Load takes the first-play reset.
		PlayerData.InApp_count = 1;
		PlayerData.GoldBonus1F = false;
		PlayerData.FirstPlay = 0;
		PlayerData.Load();
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Errors);
		Engine.Reset();
	}

	protected static void Load(string scene)
	{
		Engine.LoadScene(scene);
		// One frame at 30 fps so the scene's scripts start before the test looks.
		Engine.Frame(1f / 30);
	}

	// A saved game that has been played once, so the lobby and the floors open without the first-play path.
	protected static void Saved(int stage = 3)
	{
		PlayerData.FirstPlay = 1;
		PlayerData.Save();
		PlayerData.CurrentStage = stage;
	}

	protected static void Run(float seconds) { Engine.Run(seconds); }
	protected static void Send(string obj, string method, string arg = null) { Build.Send(obj, method, arg); }
	protected static GameObject Obj(string name) { return Build.Find(name); }
	protected static string Text(string name) { return Obj(name).GetComponent<UILabel>().text; }
	protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }
	protected static float Dist(Vector3 a, Vector3 b) { return (a - b).magnitude; }
}
