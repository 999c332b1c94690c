/*
 * The start: does Unity's part and no more. It registers the scene builders, loads the menu, then
 * reads one command a line and forwards it as a player's input, printing what a player would see.
 * Usage: dotnet run --project host [-- PREFS_FILE] < commands
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands. Each command feeds one input, advances EngineLoop, and then
/// Report prints only what changed since the last report.
/// </summary>
public static class Host
{
	/// <summary>
	/// Records whether the joystick is down, so that later stick commands send only a drag.
	/// </summary>
	static bool _stickHeld;
	static string _scene;
	/// <summary>
	/// Holds the last seen active state of each panel. Report prints the difference.
	/// </summary>
	static readonly Dictionary<GameObject, bool> _panels = new Dictionary<GameObject, bool> ();
	static readonly Dictionary<Text, string> _texts = new Dictionary<Text, string> ();
	/// <summary>
	/// Holds the last printed coin total. Because it starts at 0, a total of 0 is never printed.
	/// </summary>
	static int _coins;

	public static void Main (string[] args)
	{
		// With no argument, the prefs file defaults to "player.prefs".
		Start (args.Length > 0 ? args [0] : "player.prefs");
		string line;
		// The loop ends on a quit request, at end of input, or on a line "quit". That line is not
		// echoed.
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "quit")
				break;
			Console.WriteLine ("> " + line);
			Do (line);
		}
	}

	// A fresh run of the game: statics as at process start, the prefs file, the menu scene.
	public static void Start (string prefsPath)
	{
		// Statics are reset and the prefs path is set before the scenes are registered and the
		// menu is loaded, so the menu reads that file.
		EngineLoop.Reset ();
		ResetStatics ();
		PlayerPrefs.FilePath = prefsPath;
		Scenes.Register ();
		_stickHeld = false;
		_scene = null;
		_panels.Clear ();
		_texts.Clear ();
		SceneManager.LoadScene ("MenuScene");
		// One Step after LoadScene lets the menu's startup run before the first report.
		EngineLoop.Step ();
		Report ();
	}

	static Dictionary<FieldInfo, object> _startValues;

	// Puts every static field of the game and its stand-ins back to its value at process start.
	static void ResetStatics ()
	{
		// The snapshot is taken once, on the first call, before any scene loads. Constant and
		// readonly fields are skipped. So are fields of open generic types, which cannot be read.
		if (_startValues == null) {
			_startValues = new Dictionary<FieldInfo, object> ();
			foreach (Type t in typeof(StaticVariables).Assembly.GetTypes ())
				if (!t.ContainsGenericParameters)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly)
							_startValues [f] = Copy (f.GetValue (null));
		}
		// Each restore hands out a fresh copy, so changes made during a run never reach the
		// snapshot.
		foreach (KeyValuePair<FieldInfo, object> kv in _startValues)
			kv.Key.SetValue (null, Copy (kv.Value));
	}

	/// <summary>
	/// Copies are shallow. Arrays are cloned. Generic collections are rebuilt through their
	/// constructor that takes the original, for example new List&lt;T&gt;(old). Any other value is
	/// returned as is.
	/// </summary>
	static object Copy (object v)
	{
		if (v is Array)
			return ((Array)v).Clone ();
		if (v is System.Collections.ICollection && v.GetType ().IsGenericType)
			return Activator.CreateInstance (v.GetType (), v);
		return v;
	}

	// Runs one command, then prints what changed.
	public static void Do (string line)
	{
		// Runs of spaces are dropped. The words after the command are rejoined, so "show Main
		// Camera" gives arg "Main Camera".
		string[] w = line.Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		string arg = w.Length > 1 ? string.Join (" ", w.Skip (1)) : null;
		switch (w [0]) {
		case "tap":
			Tap (arg);
			EngineLoop.Step ();
			break;
		case "wait":
			EngineLoop.Run (F (w [1]));
			break;
		case "back":
			Input.PressKey (KeyCode.Escape);
			EngineLoop.Step ();
			break;
		case "stick":
			Stick (F (w [1]), F (w [2]));
			EngineLoop.Step ();
			break;
		case "press":
			// Sends only pointer down to the first active TCKButton whose identifier matches.
			TCKButton b = Active<TCKButton> (x => x.identifier == arg);
			if (b != null)
				b.OnPointerDown (new PointerEventData (null));
			else
				Console.WriteLine ("  no TCK button " + arg);
			EngineLoop.Step ();
			break;
		case "drag":
			Drag (new Vector3 (F (w [1]), F (w [2]), 0), new Vector3 (F (w [3]), F (w [4]), 0));
			break;
		case "enter":
		case "leave":
			Trigger (arg, w [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
			EngineLoop.Step ();
			break;
		case "hit":
			GameObject hit = Touched (arg);
			// Reports the hit to the cat with the object's collider and world position.
			if (hit != null && CatController.Instance)
				Call (CatController.Instance.gameObject, "OnControllerColliderHit", new ControllerColliderHit (hit.GetComponent<Collider> (), hit.transform.position));
			EngineLoop.Step ();
			break;
		case "send":
			GameObject to = Named (w [1]);
			if (to != null) {
				// With four or more words, the rest after the method name is sent as one string
				// argument.
				if (w.Length > 3)
					to.SendMessage (w [2], string.Join (" ", w.Skip (3)));
				else
					to.SendMessage (w [2]);
			}
			EngineLoop.Step ();
			break;
		case "show":
			// show prints its own view and returns without calling Report.
			Show (arg);
			return;
		default:
			Console.WriteLine ("  commands: tap NAME, wait S, back, stick X Y, press NAME, drag X1 Y1 X2 Y2, enter NAME, leave NAME, hit NAME, send NAME METHOD [ARG], show [NAME], quit");
			return;
		}
		Report ();
	}

	static float F (string s)
	{
		// Invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static void Tap (string name)
	{
		// Only an active object with a Button is found. Among objects with the same name, the
		// first one found wins.
		GameObject go = EngineLoop.AllObjects ().FirstOrDefault (o => o.name == name && o.activeInHierarchy && o.GetComponent<Button> () != null);
		if (go == null) {
			Console.WriteLine ("  no active button " + name);
			return;
		}
		Button btn = go.GetComponent<Button> ();
		Image img = go.GetComponent<Image> ();
		// A disabled or non-interactable button, or a hidden or non-raycast image, refuses the
		// tap, just as a real touch would miss it.
		if (!btn.enabled || !btn.IsInteractable () || (img != null && (!img.enabled || !img.raycastTarget))) {
			Console.WriteLine ("  " + name + " does not answer");
			return;
		}
		// Pointer down, then click, then pointer up, in a real touch's order.
		PointerEventData e = new PointerEventData (null);
		foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler> ())
			h.OnPointerDown (e);
		btn.onClick.Invoke ();
		foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler> ())
			h.OnPointerUp (e);
	}

	static void Stick (float x, float y)
	{
		TCKJoystick j = TCKJoystick.Instance;
		if (!j) {
			Console.WriteLine ("  no joystick");
			return;
		}
		PointerEventData e = new PointerEventData (null);
		e.pressPosition = Vector2.zero;
		// Input is in units of the stick radius, with the press at the origin. "stick 1 0" drags
		// to (radius, 0).
		e.position = new Vector2 (x, y) * j.radius;
		// "stick 0 0" releases the stick.
		if (x == 0 && y == 0) {
			j.OnPointerUp (e);
			_stickHeld = false;
			return;
		}
		if (!_stickHeld)
			j.OnPointerDown (e);
		_stickHeld = true;
		j.OnDrag (e);
	}

	static void Drag (Vector3 from, Vector3 to)
	{
		// The mouse goes down at the start point, then moves over five steps at 0.2, 0.4, and so
		// on up to 1.0 of the way, then goes up. That is seven Steps in all.
		Input.mousePosition = from;
		Input.SetMouseButton (true);
		EngineLoop.Step ();
		for (int i = 1; i <= 5; i++) {
			Input.mousePosition = Vector3.Lerp (from, to, i / 5f);
			EngineLoop.Step ();
		}
		Input.SetMouseButton (false);
		EngineLoop.Step ();
	}

	// Both sides of a trigger between the cat and NAME are told, each with the other's collider.
	static void Trigger (string name, string method)
	{
		GameObject other = Touched (name);
		if (other == null || !CatController.Instance)
			return;
		GameObject cat = CatController.Instance.gameObject;
		// The cat is told first, then the other object.
		Call (cat, method, other.GetComponent<Collider> ());
		Call (other, method, cat.GetComponent<Collider> ());
	}

	static void Call (GameObject go, string method, object arg)
	{
		// Every enabled MonoBehaviour with a method by that name, public or not, is invoked with
		// the argument. Disabled ones are skipped.
		foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour> ()) {
			MethodInfo mi = m.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi != null && m.enabled)
				mi.Invoke (m, new [] { arg });
		}
	}

	static GameObject Named (string name)
	{
		// An active object is preferred, but an inactive one of that name is still returned.
		GameObject go = EngineLoop.AllObjects ().FirstOrDefault (o => o.name == name && o.activeInHierarchy)
			?? EngineLoop.AllObjects ().FirstOrDefault (o => o.name == name);
		if (go == null)
			Console.WriteLine ("  no object " + name);
		return go;
	}

	// The engine raises triggers and hits only with an active object whose collider is on.
	static GameObject Touched (string name)
	{
		GameObject go = EngineLoop.AllObjects ().FirstOrDefault (o => o.name == name && o.activeInHierarchy && o.GetComponent<Collider> () != null && o.GetComponent<Collider> ().enabled);
		if (go == null)
			Console.WriteLine ("  no object " + name);
		return go;
	}

	static T Active<T> (Func<T, bool> match) where T : Component
	{
		foreach (GameObject o in EngineLoop.AllObjects ())
			if (o.activeInHierarchy)
				foreach (T c in o.GetComponents<T> ())
					if (match (c))
						return c;
		return null;
	}

	static IEnumerable<GameObject> Panels ()
	{
		// Panels are the direct children of a root named "Canvas".
		return EngineLoop.AllObjects ().Where (o => o.transform.parent != null && o.transform.parent.name == "Canvas" && o.transform.parent.parent == null);
	}

	// Prints the scene, the pages and pop-ups that opened or closed, changed texts and the coins.
	static void Report ()
	{
		string scene = SceneManager.GetActiveScene ().name;
		// A new scene clears both records, so its open panels and non-empty texts are all printed
		// as new.
		if (scene != _scene) {
			Console.WriteLine ("  scene: " + scene);
			_scene = scene;
			_panels.Clear ();
			_texts.Clear ();
		}
		foreach (GameObject p in Panels ()) {
			bool on = p.activeInHierarchy, was;
			// A panel not seen before is printed only if it is open. A panel seen before is
			// printed only when its state flips. A new inactive pop-up is silent until it opens.
			if (!_panels.TryGetValue (p, out was) ? on : was != on)
				Console.WriteLine ((on ? "  opened: " : "  closed: ") + p.name);
			_panels [p] = on;
		}
		foreach (GameObject o in EngineLoop.AllObjects ()) {
			Text t = o.GetComponent<Text> ();
			if (t == null || !o.activeInHierarchy)
				continue;
			string old;
			// A text is printed when it is new or has changed and is not empty. A text cleared to
			// empty is recorded but not printed.
			if ((!_texts.TryGetValue (t, out old) || old != t.text) && !string.IsNullOrEmpty (t.text))
				Console.WriteLine ("  " + o.name + ": " + t.text);
			_texts [t] = t.text;
		}
		// Coins are read from PlayerPrefs under StaticVariables._sTotalCoins, not from a game
		// object.
		int coins = PlayerPrefs.GetInt (StaticVariables._sTotalCoins);
		if (coins != _coins)
			Console.WriteLine ("  coins: " + coins);
		_coins = coins;
	}

	static void Show (string name)
	{
		if (name != null) {
			GameObject go = Named (name);
			if (go == null)
				return;
			Console.WriteLine ("  " + go.name + (go.activeInHierarchy ? " (active)" : " (inactive)") + " at " + go.transform.position);
			foreach (Text t in go.GetComponentsInChildren<Text> ())
				Console.WriteLine ("    " + t.name + ": " + t.text);
			return;
		}
		// With no name, prints a summary: scene, coins, both state values, the open panels and the
		// active buttons.
		Console.WriteLine ("  scene: " + SceneManager.GetActiveScene ().name + ", coins: " + PlayerPrefs.GetInt (StaticVariables._sTotalCoins) + ", game state: " + StaticVariables.mGameState + ", menu state: " + StaticVariables.mMenuState);
		Console.WriteLine ("  open: " + string.Join (", ", Panels ().Where (p => p.activeInHierarchy).Select (p => p.name)));
		Console.WriteLine ("  buttons: " + string.Join (", ", EngineLoop.AllObjects ().Where (o => o.activeInHierarchy && o.GetComponent<Button> () != null).Select (o => o.name)));
	}
}
