/*
 * Stand-in for the Unity engine: the player loop. Keeps the scene's objects, runs the script
 * lifecycle (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), invokes, coroutines, delayed
 * destroys and scene loads, one fixed-length frame per Step. No clock, no threads: runs repeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Every frame lasts exactly this long here, and FixedUpdate runs once per Step alongside
		/// Update; in Unity deltaTime varies and FixedUpdate runs on its own fixed timestep, zero
		/// or more times per frame.
		/// </summary>
		public const float DeltaTime = 1f / 30f;
		const float Eps = 1e-4f;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<KeyValuePair<float, Object>> destroyLater = new List<KeyValuePair<float, Object>> ();
		internal static List<AsyncOperation> loadsAsync = new List<AsyncOperation> ();
		internal static string pendingScene;
		internal static bool loading, stepping;
		internal static int frame;

		public static IEnumerable<GameObject> AllObjects () { return objects.ToList (); }

		// One frame.
		public static void Step ()
		{
			stepping = true;
			// (1) Start for components that have not started yet.
			foreach (MonoBehaviour mb in Behaviours ())
				if (mb.live && !mb.started && !mb.destroyed) {
					mb.started = true;
					object r = Call (mb, "Start", null);
					if (r is IEnumerator)
						StartCoroutine (mb, (IEnumerator)r);
				}
			// (2) Update of every started, active and enabled script.
			foreach (string phase in new [] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (MonoBehaviour mb in Behaviours ())
					if (mb.live && mb.started && !mb.destroyed)
						Call (mb, phase, null);
			// (3) Invokes that are due, then coroutines.
			foreach (Invocation inv in invokes.ToList ()) {
				if (!invokes.Contains (inv) || inv.due > Time.time + Eps)
					continue;
				if (inv.target.destroyed) {
					invokes.Remove (inv);
					continue;
				}
				if (inv.repeat >= 0)
					inv.due += Math.Max (inv.repeat, DeltaTime);
				else
					invokes.Remove (inv);
				if (!CallMethod (inv.target, inv.method, null))
					Debug.LogError ("Trying to Invoke method: " + inv.target.GetType ().Name + "." + inv.method + " couldn't be called.");
			}
			foreach (Coroutine co in coroutines.ToList ())
				if (!co.done && co.waitFrame < frame && co.wakeTime <= Time.time + Eps
				    && !(co.waitFor is Coroutine && !((Coroutine)co.waitFor).done)
				    && !(co.waitFor is AsyncOperation && !((AsyncOperation)co.waitFor).isDone))
					Advance (co);
			coroutines.RemoveAll (c => c.done);
			// (4) Delayed destroys that are due.
			foreach (var d in destroyLater.Where (d => d.Key <= Time.time + Eps).ToList ()) {
				destroyLater.Remove (d);
				Object.Destroy (d.Value);
			}
			// (5) Scene loads.
			foreach (AsyncOperation op in loadsAsync.ToList ()) {
				// Load progress rises by 0.3 per Step up to 0.9, whatever the scene: from 0 it
				// reads 0.3, 0.6 and 0.9 over three Steps, and with activation allowed the scene
				// is built on the fourth; in Unity progress follows the real loading.
				if (op.progress < 0.9f)
					op.progress = Math.Min (0.9f, op.progress + 0.3f);
				else if (op.allowSceneActivation && pendingScene == null) {
					loadsAsync.Remove (op);
					pendingScene = op.sceneName;
					op.progress = 1;
					op.done = true;
				}
			}
			if (pendingScene != null) {
				string s = pendingScene;
				pendingScene = null;
				Load (s);
			}
			// (6) Time and one-frame input.
			frame++;
			stepping = false;
			Input.EndFrame ();
		}

		// Steps until that much game time has passed (at least one frame).
		public static void Run (float seconds)
		{
			int frames = Math.Max (1, (int)Math.Round (seconds / DeltaTime));
			for (int i = 0; i < frames; i++)
				Step ();
		}

		public static void Reset ()
		{
			foreach (GameObject go in objects)
				foreach (Component c in go.components) {
					c.destroyed = true;
					go.destroyed = true;
				}
			objects.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			destroyLater.Clear ();
			loadsAsync.Clear ();
			pendingScene = null;
			loading = stepping = false;
			frame = 0;
			Input.Clear ();
			// Random is reseeded with 0 on every Reset, so runs repeat the same numbers; Unity
			// seeds it differently at each start.
			Random.InitState (0);
			SceneManager.activeName = "";
			Debug.lines.Clear ();
			AudioSource.played.Clear ();
			Application.openedURLs.Clear ();
			Application.quitRequested = false;
			AudioListener.volume = 1;
		}

		// go and its hierarchy become a template: out of the scene, never run, only copied.
		public static void MakePrefab (GameObject go)
		{
			foreach (GameObject g in Tree (go)) {
				g.prefab = true;
				objects.Remove (g);
			}
			if (go.transform.parentT != null)
				go.transform.parentT.children.Remove (go.transform);
			go.transform.parentT = null;
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
		}

		static IEnumerable<GameObject> Tree (GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToList ())
				foreach (GameObject g in Tree (t.gameObject))
					yield return g;
		}

		static void Load (string sceneName)
		{
			foreach (GameObject go in objects.Where (g => g.transform.parent == null && !g.persistent).ToList ())
				DestroyNow (go);
			SceneManager.activeName = sceneName;
			Action build;
			if (!SceneManager.builders.TryGetValue (sceneName, out build)) {
				Debug.LogError ("Scene '" + sceneName + "' couldn't be loaded: no builder registered");
				return;
			}
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToList ())
				foreach (Component c in go.components.ToList ())
					RefreshComponent (c);
		}

		// Brings a whole hierarchy's scripts in line with its active state.
		internal static void Refresh (GameObject go, bool recursive)
		{
			foreach (GameObject g in recursive ? Tree (go) : new [] { go }) {
				if (!g.activeInHierarchy)
					foreach (Coroutine co in coroutines)
						if (co.owner.gameObject == (object)g)
							co.done = true;
				foreach (Component c in g.components.ToList ())
					RefreshComponent (c);
			}
		}

		// Awake on first activation; OnEnable / OnDisable when "active and enabled" changes.
		internal static void RefreshComponent (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || (loading && !mb.awoken) || mb.gameObject.prefab || mb.destroyed)
				return;
			if (!mb.awoken && mb.gameObject.activeInHierarchy) {
				mb.awoken = true;
				Call (mb, "Awake", null);
			}
			bool should = mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
			if (should && !mb.live) {
				mb.live = true;
				Call (mb, "OnEnable", null);
			} else if (!should && mb.live) {
				mb.live = false;
				Call (mb, "OnDisable", null);
			}
		}

		internal static void DestroyNow (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (GameObject g in Tree (go).ToList ()) {
					foreach (Component c in g.components.ToList ())
						Kill (c);
					g.destroyed = true;
					objects.Remove (g);
				}
				if (go.transform.parentT != null)
					go.transform.parentT.children.Remove (go.transform);
			} else if (obj is Component && !(obj is Transform)) {
				Kill ((Component)obj);
				((Component)obj).gameObject.components.Remove ((Component)obj);
			} else if (!(obj is Transform))
				obj.destroyed = true;
		}

		static void Kill (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (mb.live) {
					mb.live = false;
					Call (mb, "OnDisable", null);
				}
				if (mb.awoken)
					Call (mb, "OnDestroy", null);
				invokes.RemoveAll (i => i.target == (object)mb);
				foreach (Coroutine co in coroutines)
					if (co.owner == (object)mb)
						co.done = true;
			}
			c.destroyed = true;
		}

		// ---- reflection calls ----

		static Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo> ();

		internal static MethodInfo FindMethod (Type type, string name, object arg)
		{
			var key = Tuple.Create (type, name, arg != null);
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			// Without a value only a parameterless method answers; with one, a one-parameter method is preferred.
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				MethodInfo[] ms = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (m => m.Name == name && m.GetParameters ().Length <= (arg == null ? 0 : 1)).ToArray ();
				found = ms.FirstOrDefault (m => m.GetParameters ().Length == (arg == null ? 0 : 1)) ?? ms.FirstOrDefault ();
			}
			return methods [key] = found;
		}

		// Calls target's method of that name (any visibility) if it has one; exceptions are logged, as Unity does.
		internal static object Call (object target, string name, object arg)
		{
			MethodInfo m = FindMethod (target.GetType (), name, arg);
			if (m == null)
				return null;
			try {
				if (m.GetParameters ().Length == 0)
					return m.Invoke (target, null);
				Type pt = m.GetParameters () [0].ParameterType;
				return m.Invoke (target, new [] { pt.IsInstanceOfType (arg) ? arg : pt.IsEnum ? Enum.Parse (pt, arg.ToString ()) : Convert.ChangeType (arg, pt) });
			} catch (Exception e) {
				Debug.LogException (e is TargetInvocationException ? e.InnerException : e);
				return null;
			}
		}

		internal static bool CallMethod (object target, string name, object arg)
		{
			if (FindMethod (target.GetType (), name, arg) == null)
				return false;
			Call (target, name, arg);
			return true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push (routine);
			coroutines.Add (co);
			Advance (co);
			return co;
		}

		static void Advance (Coroutine co)
		{
			co.waitFor = null;
			co.wakeTime = 0;
			while (true) {
				if (co.done || co.owner.destroyed) {
					co.done = true;
					return;
				}
				IEnumerator top = co.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Debug.LogException (e);
					co.done = true;
					return;
				}
				if (!more) {
					co.stack.Pop ();
					if (co.stack.Count == 0) {
						co.done = true;
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					co.stack.Push ((IEnumerator)y);
					continue;
				}
				co.waitFrame = stepping ? frame : frame - 1; // between frames counts as the end of the last one
				if (y is WaitForSeconds)
					co.wakeTime = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine || y is AsyncOperation)
					co.waitFor = y;
				return;
			}
		}

		// ---- Instantiate ----

		internal static Object Copy (Object original, Transform parent)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : original as GameObject;
			// An original that is neither a GameObject nor a component, such as a Material, comes
			// back as the same object rather than a copy; Unity's Instantiate clones it.
			if (src == null)
				return original;
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject root = Shell (src, map);
			foreach (var pair in map.ToList ())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields ((Component)pair.Key, (Component)pair.Value, map);
			root.name = src.name + "(Clone)";
			if (parent != null) {
				root.transform.parentT = parent;
				parent.children.Add (root.transform);
			} else {
				root.transform.localPosition = src.transform.position;
				root.transform.localRotation = src.transform.rotation;
				root.transform.localScale = src.transform.lossyScale;
			}
			foreach (GameObject g in Tree (root)) {
				objects.Add (g);
				foreach (Component c in g.components.ToList ())
					RefreshComponent (c);
			}
			return (Object)map [original];
		}

		static GameObject Shell (GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject (src.name, false);
			g.tag = src.tag;
			g.active = src.active;
			map [src] = g;
			RectTransform st = (RectTransform)src.transform, t = (RectTransform)g.transform;
			map [st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			t.sizeDelta = st.sizeDelta;
			t.anchorMin = st.anchorMin;
			t.anchorMax = st.anchorMax;
			t.pivot = st.pivot;
			foreach (Component c in src.components)
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance (c.GetType (), true);
					n.gameObject = g;
					g.components.Add (n);
					map [c] = n;
				}
			foreach (Transform child in src.transform.children) {
				Transform ct = Shell (child.gameObject, map).transform;
				ct.parentT = t;
				t.children.Add (ct);
			}
			return g;
		}

		// Field values as the Inspector would copy them; references into the copied hierarchy are remapped.
		static void CopyFields (Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour)
				((Behaviour)dst).on = ((Behaviour)src).on;
			// All instance fields are copied, private and non-serialized ones too, and only
			// delegates are skipped; Unity's Instantiate copies only the fields it serializes, so
			// a private field without SerializeField, or one marked NonSerialized, keeps its
			// initial value there.
			for (Type t = src.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof (Delegate).IsAssignableFrom (f.FieldType))
						f.SetValue (dst, Remap (f.GetValue (src), map));
		}

		static object Remap (object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null)
				return null;
			if (map.TryGetValue (v, out mapped))
				return mapped;
			if (v is Array) {
				Array a = (Array)((Array)v).Clone ();
				if (!a.GetType ().GetElementType ().IsValueType)
					for (int i = 0; i < a.Length; i++)
						a.SetValue (Remap (a.GetValue (i), map), i);
				return a;
			}
			if (v is IList && v.GetType ().IsGenericType) {
				IList l = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object o in (IList)v)
					l.Add (Remap (o, map));
				return l;
			}
			// Generic dictionaries are rebuilt here with remapped values, while Unity does not
			// serialize dictionaries, so its clones start with whatever the constructor or field
			// initializer gives.
			if (v is IDictionary && v.GetType ().IsGenericType) {
				IDictionary d = (IDictionary)Activator.CreateInstance (v.GetType ());
				foreach (DictionaryEntry e in (IDictionary)v)
					d [e.Key] = Remap (e.Value, map);
				return d;
			}
			if (v is UnityEventBase)
				return ((UnityEventBase)v).Copy ();
			return v;
		}
	}
}
