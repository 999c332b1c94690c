/*
 * Stand-in for the Unity engine: Time, Input, PlayerPrefs, Debug, Application and SceneManager.
 * Time is fixed-step; input and scene loads are set by the host between frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return EngineLoop.DeltaTime; } }
		public static float time { get { return EngineLoop.frame * EngineLoop.DeltaTime; } }
		public static int frameCount { get { return EngineLoop.frame; } }
	}

	public enum KeyCode { None, Escape = 27 }

	public static class Input
	{
		static bool held, down, up;
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get; set; }

		// Host side: the next frame sees the change.
		public static void SetMouseButton (bool isHeld)
		{
			if (held == isHeld)
				return;
			held = isHeld;
			if (isHeld)
				down = true;
			else
				up = true;
		}
		public static void PressKey (KeyCode k) { keysDown.Add (k); }

		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetKeyDown (KeyCode k) { return keysDown.Contains (k); }

		internal static void EndFrame ()
		{
			down = up = false;
			keysDown.Clear ();
		}
		internal static void Clear ()
		{
			EndFrame ();
			held = false;
			mousePosition = Vector3.zero;
		}
	}

	// Key-value store persisted as "type<TAB>key<TAB>value" lines in FilePath (null: memory only).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		static string path;

		public static string FilePath {
			get { return path; }
			set {
				path = value;
				values.Clear ();
				if (path == null || !File.Exists (path))
					return;
				foreach (string line in File.ReadAllLines (path)) {
					string[] p = line.Split (new [] { '\t' }, 3);
					if (p.Length < 3)
						continue;
					string k = Unescape (p [1]), v = Unescape (p [2]);
					values [k] = p [0] == "i" ? int.Parse (v) : p [0] == "f" ? float.Parse (v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
			}
		}

		static string Escape (string s) { return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n").Replace ("\r", "\\r"); }
		static string Unescape (string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				if (s [i] == '\\' && i + 1 < s.Length) {
					char c = s [++i];
					b.Append (c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else
					b.Append (s [i]);
			}
			return b.ToString ();
		}

		public static void Save ()
		{
			if (path == null)
				return;
			File.WriteAllLines (path, values.Select (p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape (p.Key) + "\t"
				+ Escape (p.Value is float ? ((float)p.Value).ToString ("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString ()))
				.ToArray ());
		}

		static void Set (string key, object value)
		{
			values [key] = value;
			Save ();
		}

		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value ?? ""); }
		public static int GetInt (string key, int defaultValue = 0) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { object v; return values.TryGetValue (key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { object v; return values.TryGetValue (key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteKey (string key) { values.Remove (key); Save (); }
		public static void DeleteAll () { values.Clear (); Save (); }
	}

	public static class Debug
	{
		public static List<string> lines = new List<string> ();

		public static void Log (object message)
		{
			string s = message == null ? "Null" : message.ToString ();
			Console.Out.WriteLine (s);
			lines.Add (s);
		}
		public static void Log (object message, Object context) { Log (message); }
		public static void LogWarning (object message) { Log ("Warning: " + message); }
		public static void LogWarning (object message, Object context) { LogWarning (message); }
		public static void LogError (object message) { Log ("Error: " + message); }
		public static void LogError (object message, Object context) { LogError (message); }
		public static void LogException (Exception e) { Log ("Exception: " + e); }
	}

	public static class Application
	{
		public static bool quitRequested;
		public static List<string> openedURLs = new List<string> ();

		public static void Quit ()
		{
			quitRequested = true;
			Debug.Log ("[Application] Quit");
		}
		public static void OpenURL (string url)
		{
			Debug.Log ("[URL] " + url);
			openedURLs.Add (url);
		}
		public static string loadedLevelName { get { return SceneManagement.SceneManager.activeName; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal bool done;
		public float progress { get; internal set; }
		public bool isDone { get { return done; } }
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded { get { return true; } }
	}

	public static class SceneManager
	{
		internal static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static string activeName = "";

		public static void RegisterBuilder (string sceneName, Action build) { builders [sceneName] = build; }

		public static Scene GetActiveScene () { return new Scene { name = activeName }; }

		// The load happens at the end of the current (or next) frame.
		public static void LoadScene (string sceneName) { EngineLoop.pendingScene = sceneName; }

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			AsyncOperation op = new AsyncOperation { sceneName = sceneName };
			EngineLoop.loadsAsync.Add (op);
			return op;
		}
	}
}
