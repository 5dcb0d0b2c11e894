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

	protected static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); }

	protected static GameObject Find(string path)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)) as Transform[]) {
			Transform found = t.parent == null ? t.Find(path) : null;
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
