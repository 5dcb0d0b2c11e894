// Stand-ins for Unity's player services: Application (LoadLevel hands the index to the scene loader
// that the host registers), Time, Input (set through stand-in-only calls), PlayerPrefs (kept in a
// file under persistentDataPath), Resources (text prefabs and blank audio files beside the program),
// Debug and Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Stand-in-only: builds the objects of the scene with this build index.</summary>
		public static Action<int> sceneLoader;
		/// <summary>
		/// Settable here, defaults to LinuxPlayer, and goes back to it on Reset; Unity's
		/// Application.platform is read-only and reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; private set; }

		/// <summary>
		/// Built from XDG_DATA_HOME, or the user's .local/share when that is unset or empty, plus
		/// one fixed folder name, whereas the Unity player's path includes the company and product
		/// names.
		/// </summary>
		public static string persistentDataPath {
			get {
				string home = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
				if (string.IsNullOrEmpty(home)) home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
				return Path.Combine(home, "unity-game");
			}
		}

		public static void LoadLevel(int index)
		{
			foreach (GameObject go in Loop.objects.ToArray())
				if (go.transform.parent == null && !go.kept) Loop.DestroyNow(go);
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0f;
			if (sceneLoader != null) sceneLoader(index);
		}

		/// <summary>
		/// Only prints the address to standard output, where Unity passes it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		internal static void Reset()
		{
			loadedLevel = 0;
			sceneLoader = null;
			platform = RuntimePlatform.LinuxPlayer;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseDown, mouseHeld;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		/// <summary>Stand-in-only: the key counts as pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>Stand-in-only: the finger touches the screen at a point (pressed during the next frame), moves or lifts.</summary>
		public static void TouchDown(Vector3 position) { mousePosition = position; mouseDown = mouseHeld = true; }
		public static void TouchMove(Vector3 position) { mousePosition = position; }
		public static void TouchUp() { mouseHeld = false; }

		/// <summary>Stand-in-only: the device's accelerometer reading.</summary>
		public static void SetAcceleration(Vector3 value) { acceleration = value; }

		internal static void EndFrame() { keysDown.Clear(); mouseDown = false; }

		internal static void Reset()
		{
			EndFrame();
			mouseHeld = false;
			mousePosition = acceleration = Vector3.zero;
		}
	}

	/// <summary>The legacy iPhone input class: the same accelerometer as Input.</summary>
	public static class iPhoneInput
	{
		public static Vector3 acceleration { get { return Input.acceleration; } }
	}

	public static class PlayerPrefs
	{
		static string _path;
		static Dictionary<string, object> values;

		/// <summary>Stand-in-only: the file the preferences are kept in; setting it reloads them.</summary>
		public static string path {
			get { return _path ?? Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
			set { _path = value; values = null; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path)) {
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string value = Uri.UnescapeDataString(parts[2]);
					values[Uri.UnescapeDataString(parts[1])] = parts[0] == "i" ? int.Parse(value) : parts[0] == "f" ? (object)float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : value;
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		/// <summary>
		/// Set and Delete calls change only the in-memory table, and the file changes only when
		/// Save runs, whereas Unity also writes preferences to disk when the application quits.
		/// </summary>
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(value));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources
	{
		/// <summary>Resources/path.prefab beside the program gives a prefab; any other file there gives an AudioClip.</summary>
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(full + ".prefab")) {
				GameObject asset = new GameObject(Path.GetFileName(path), false);
				asset.prefab = new Prefab(File.ReadAllLines(full + ".prefab"));
				return asset;
			}
			string folder = Path.GetDirectoryName(full);
			if (!Directory.Exists(folder)) return null;
			// Any file with this base name and some extension gives a clip whose length stays 0,
			// so PlayClipAtPoint removes its object at the next end-of-frame pass instead of after
			// the clip's real length.
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
				return new AudioClip { name = Path.GetFileName(path) };
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1136;
		public static int height { get; set; } = 640;
	}
}
