// Stand-in for Unity 4's application services: scenes, saved preferences, resources, log, sound (not
// played: a device), time, input, screen and the immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;

		public static int loadedLevel { get { return Scene.names.IndexOf(Scene.current); } }
		public static string loadedLevelName { get { return Scene.current; } }

		// The scene is loaded at the end of the frame.
		public static void LoadLevel(string name)
		{
			Scene.pending = name;
		}

		public static void LoadLevel(int index)
		{
			Scene.pending = Scene.names[index];
		}
	}

	// Kept as on the device, from one start to the next: a plain text file named PlayerPrefs in the
	// program's folder, a key a line as "name<TAB>int|string<TAB>value"; read at first use, written on
	// each change.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs");
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							string[] parts = line.Split(new char[] { '\t' }, 3);
							prefs[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
						}
					}
				}
				return prefs;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pref in Prefs) {
				lines.Add(pref.Key + "\t" + (pref.Value is int ? "int" : "string") + "\t" + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		public static int GetInt(string key)
		{
			object value;
			return Prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return Prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public static class Resources
	{
		// Reads the file of that name, whatever its extension, from the Resources folder beside
		// the program.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Path.GetFileName(path);
			if (Directory.Exists(folder)) {
				foreach (string found in Directory.GetFiles(folder, file + ".*")) {
					return new TextAsset { name = file, bytes = File.ReadAllBytes(found) };
				}
			}
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Print(Convert.ToString(message, CultureInfo.InvariantCulture));
		}

		public static void LogError(object message)
		{
			Host.Print("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			Host.Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}

		public static void Break()
		{
			Host.Print("Debug.Break");
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		float _until = -1f;

		// Playing for the clip's length after Play.
		public bool isPlaying { get { return Time.unscaledTime < _until; } }

		public void Play()
		{
			_until = clip == null ? -1f : Time.unscaledTime + clip.length;
		}

		public void Stop()
		{
			_until = -1f;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Host.Print(string.Format(CultureInfo.InvariantCulture, "Sound {0} at volume {1:0.##}", clip == null ? "(none)" : clip.name, volumeScale * volume));
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		internal static float unscaledTime;
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;
		internal static bool pressQueued;

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		// A key is down for one frame and up the next; the pointer likewise.
		internal static void NextFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			down.UnionWith(queued);
			queued.Clear();
			mouseUp = mouseDown;
			mouseDown = pressQueued;
			pressQueued = false;
		}
	}

	public static class GUI
	{
		internal static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();
		static readonly Stack<Vector3> groups = new Stack<Vector3>();

		static Vector3 Offset { get { return groups.Count == 0 ? Vector3.zero : groups.Peek(); } }

		public static void BeginGroup(Rect position)
		{
			groups.Push(Offset + new Vector3(position.x, position.y, 0));
		}

		public static void EndGroup()
		{
			groups.Pop();
		}

		// True in the frame in which the click is released inside it; GUI y runs down from the top.
		public static bool Button(Rect position, string text)
		{
			Rect screen = new Rect(position.x + Offset.x, position.y + Offset.y, position.width, position.height);
			drawn.Add(new KeyValuePair<Rect, string>(screen, text));
			Vector3 pointer = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
			return Input.GetMouseButtonUp(0) && screen.Contains(pointer);
		}
	}
}
