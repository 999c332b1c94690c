/*
 * Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
 * RectTransform, coroutine yields and the script attributes. Lifecycle rules are in EngineLoop.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		static bool Alive (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			if (!Alive (a) || !Alive (b))
				return !Alive (a) && !Alive (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return Alive (o); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj) { Destroy (obj, 0); }
		public static void Destroy (Object obj, float t)
		{
			if (!Alive (obj))
				return;
			// Unity never destroys at once but delays even a zero-time Destroy to the end of the
			// current frame; here a zero or negative delay is handed to EngineLoop.DestroyNow
			// straight away.
			if (t > 0)
				EngineLoop.destroyLater.Add (new KeyValuePair<float, Object> (Time.time + t, obj));
			else
				EngineLoop.DestroyNow (obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			// Unity applies this only to root objects and warns for a child; here a child makes
			// its whole root persistent.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.persistent = true;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)EngineLoop.Copy (original, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = (T)EngineLoop.Copy (original, null);
			Transform t = copy is GameObject ? ((GameObject)(Object)copy).transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true, persistent, prefab;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, true) { }
		internal GameObject (string name, bool join)
		{
			this.name = name;
			transform = new RectTransform ();
			transform.gameObject = this;
			components.Add (transform);
			if (join)
				EngineLoop.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			EngineLoop.Refresh (this, true);
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (!prefab)
				EngineLoop.RefreshComponent (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return GetComponentsInChildren<T> (includeInactive).FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			List<T> list = new List<T> ();
			Collect (this, includeInactive, list);
			return list.ToArray ();
		}
		static void Collect<T> (GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			list.AddRange (go.components.OfType<T> ());
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, includeInactive, list);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		// As Unity: inactive objects get no messages; a message nobody answers is an error.
		public void SendMessage (string methodName, object value)
		{
			if (!activeInHierarchy)
				return;
			bool answered = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && EngineLoop.CallMethod (c, methodName, value))
					answered = true;
			if (!answered)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches the name only, whereas Unity also accepts a slash-separated path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			return EngineLoop.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { owner.name = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return owner.GetComponentInChildren<T> (includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (!gameObject.prefab)
					EngineLoop.RefreshComponent (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) { EngineLoop.invokes.Add (new EngineLoop.Invocation { target = this, method = methodName, due = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			EngineLoop.invokes.Add (new EngineLoop.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke (string methodName) { EngineLoop.invokes.RemoveAll (i => i.target == (object)this && i.method == methodName); }

		public Coroutine StartCoroutine (IEnumerator routine) { return EngineLoop.StartCoroutine (this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentT; } set { SetParent (value, true); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null)
				parentT.children.Remove (this);
			parentT = p;
			if (p != null)
				p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScale = Unscale (scale, p == null ? Vector3.one : p.lossyScale);
			}
			if (wasActive != gameObject.activeInHierarchy)
				EngineLoop.Refresh (gameObject, true);
		}

		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.TransformPoint (localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale (parentT.lossyScale, localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parentT == null ? local : parentT.TransformPoint (local);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 q = Quaternion.Inverse (localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint (p)) - localPosition);
			return Unscale (q, localScale);
		}
		// Divides by a scale; a zero (collapsed) axis gives 0, as a singular inverse would be undefined.
		static Vector3 Unscale (Vector3 v, Vector3 s)
		{
			return new Vector3 (s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public void Rotate (Vector3 euler) { localRotation = localRotation * Quaternion.Euler (euler); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 target) { rotation = Quaternion.LookRotation (target - position); }
	}

	// Every GameObject's transform is a RectTransform, so UI code finds one wherever it looks.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 anchorMin, anchorMax, pivot = new Vector2 (0.5f, 0.5f);
		/// <summary>
		/// Unlike Unity, where the anchored position is measured from the anchors' reference point,
		/// these read and write localPosition directly, with anchors and pivot ignored.
		/// </summary>
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3 (value.x, value.y, localPosition.z); } }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal float wakeTime;
		internal int waitFrame;
		internal object waitFor;
		internal bool done;
	}

	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// The header text is discarded, whereas Unity keeps it in the attribute's header field.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
}
