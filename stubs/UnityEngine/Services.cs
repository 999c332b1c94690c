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
	/// <summary>
	/// Game code reads fixed-step time, host-set input, PlayerPrefs and scene loads from this
	/// shared static state, which EngineLoop advances frame by frame. Time.time here is frame count
	/// times a fixed delta, unlike Unity's real elapsed time.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get { return EngineLoop.DeltaTime; } }
		public static float time { get { return EngineLoop.frame * EngineLoop.DeltaTime; } }
		public static int frameCount { get { return EngineLoop.frame; } }
	}

	public enum KeyCode { Escape = 27 }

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

		/// <summary>
		/// Only button 0 is tracked in this stub. Unity also reports the right and middle buttons
		/// (1 and 2); here they always give false.
		/// </summary>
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
					values [p [1]] = p [0] == "i" ? int.Parse (p [2]) : (object)p [2];
				}
			}
		}

		public static void Save ()
		{
			if (path == null)
				return;
			File.WriteAllLines (path, values.Select (p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value).ToArray ());
		}

		static void Set (string key, object value)
		{
			values [key] = value;
			// Every set writes the whole file at once in this stub. Unity keeps changes in memory
			// until PlayerPrefs.Save or a normal quit.
			Save ();
		}

		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value ?? ""); }
		public static int GetInt (string key, int defaultValue = 0) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { object v; return values.TryGetValue (key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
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
		public static void LogError (object message) { Log ("Error: " + message); }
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
