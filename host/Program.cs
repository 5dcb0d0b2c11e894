using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads scene 0 and runs the frames, turning typed commands into
/// touches, clicks and keys. All the rest is the game's own code.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Command(line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("usage: wait S | click PATH | tap NAME | drag DX | key K | tilt X Y Z | show | quit");
			}
		}
		Quit();
	}

	/// <summary>
	/// Registers the scenes and loads the first one, as the player does at launch.
	/// </summary>
	public static void Start()
	{
		Scenes.Register();
		Application.LoadLevel(0);
	}

	public static void Quit()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) go.SendMessage("OnApplicationQuit");
		PlayerPrefs.Save();
	}

	static float Number(string word) { return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>
	/// Carries out one typed command; each but wait and show then runs a frame.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0]) {
		case "wait":
			Loop.Run(Number(words[1]));
			return;
		case "click":
			GameObject button = Find(words[1], false);
			if (button == null) Console.WriteLine("nothing to click at " + words[1]);
			else UICamera.Notify(button, "OnClick", null);
			break;
		case "tap":
			GameObject target = Find(words[1], true);
			if (target == null) { Console.WriteLine("nothing to tap named " + words[1]); return; }
			Input.TouchDown(Camera.main.WorldToScreenPoint(Centre(target)));
			Loop.Frame();
			Input.TouchUp();
			break;
		case "drag":
			Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			Input.TouchDown(start);
			for (int i = 1; i <= 30; i++) {
				Loop.Frame();
				Input.TouchMove(start + new Vector3(Number(words[1]) * i / 30f, 0f, 0f));
			}
			Input.TouchUp();
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			break;
		case "tilt":
			Input.SetAcceleration(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
			break;
		case "show":
			Show();
			return;
		default:
			throw new ArgumentException(words[0]);
		}
		Loop.Frame();
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// The active object whose path ends with the given one; for a tap, the one named so that
	/// shows on the main camera.
	/// </summary>
	static GameObject Find(string path, bool onScreen)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)) as Transform[]) {
			if (onScreen ? t.name == path && t.GetComponent<Collider>() != null : ("/" + PathOf(t)).EndsWith("/" + path)) return t.gameObject;
		}
		return null;
	}

	static Vector3 Centre(GameObject go)
	{
		return go.transform.TransformPoint(go.GetComponent<Collider>().center);
	}

	/// <summary>
	/// Prints what the screen shows: the state stack, then every active label, sprite and panel.
	/// </summary>
	static void Show()
	{
		List<string> states = new List<string>();
		foreach (BasicGameState state in UnityEngine.Object.FindObjectsOfType(typeof(BasicGameState))) states.Add(state.GetType().Name);
		Console.WriteLine("states: " + string.Join(" > ", states));
		StringBuilder screen = new StringBuilder();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)) as Transform[]) {
			UILabel label = t.GetComponent<UILabel>();
			UISprite sprite = t.GetComponent<UISprite>();
			UIPanel panel = t.GetComponent<UIPanel>();
			if (label != null) screen.AppendLine("  label  " + PathOf(t) + ": " + label.text);
			if (sprite != null) screen.AppendLine("  sprite " + PathOf(t) + ": " + sprite.spriteName);
			if (panel != null) screen.AppendLine("  panel  " + PathOf(t) + ": alpha " + panel.alpha.ToString("0.##"));
		}
		Console.Write(screen.ToString());
	}
}
