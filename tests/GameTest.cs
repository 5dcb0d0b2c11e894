using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the player for each test: no objects, time at zero, empty preferences in a
/// file of the test's own, a new DataController. A script exception fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Loop.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		NewDataController();
		UnityEngine.Random.InitState(7);
		UnityAds.instance.isAdsClosed = false;
	}

	public virtual void Dispose()
	{
		Loop.ThrowErrors();
		if (File.Exists(PlayerPrefs.path)) File.Delete(PlayerPrefs.path);
	}

	/// <summary>Drops the cached DataController, as a new start of the game does.</summary>
	protected static void NewDataController()
	{
		typeof(DataController).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	protected static void Run(float seconds) { Loop.Run(seconds); }

	/// <summary>Types a command of the start, as its user does.</summary>
	protected static void Do(string command) { Program.Command(command); }

	/// <summary>Loads the menu scene, as the splash does, and waits until the menu has come in.</summary>
	protected static void LoadMenu()
	{
		Scenes.Register();
		Application.LoadLevel(1);
		Run(2f);
	}

	protected static T State<T>() where T : BasicGameState { return Game.instance.GetComponent<T>(); }

	protected static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); }

	/// <summary>The active object so named, or the object at the path under an active one.</summary>
	protected static GameObject Find(string path)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)) as Transform[]) {
			Transform found = t.name == path ? t : t.Find(path);
			if (found != null) return found.gameObject;
		}
		return null;
	}

	protected static T Label<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }

	protected static string Captured(Action action)
	{
		TextWriter original = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(original); }
		return output.ToString();
	}
}
