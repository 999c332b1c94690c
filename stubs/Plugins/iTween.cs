/*
 * Stands in for the iTween tweening plug-in and its iTweenPath node lists. Each running tween is one
 * iTween component: after its delay it moves, scales, rotates or counts a value over its time in
 * Update (fixed Time.deltaTime), then calls oncomplete and removes itself, or repeats by its loop
 * type. enabled = false pauses it, Destroy stops it. Hash keys are read case-insensitively.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, spring, easeInQuart, easeOutExpo, easeInOutExpo, easeInBack, easeOutBack, easeOutBounce }
	public enum LoopType { none, pingPong }

	string kind;	// move, scale, rotate or value
	bool by;	// MoveBy / RotateBy: the target is an amount added to the start
	Hashtable args;
	float time, delay, elapsed;
	bool started, local, forward = true;
	EaseType ease;
	LoopType loop;
	Vector3 from, to;
	Vector3[] path;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length - 1; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", false); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", true); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", false); }

	static void Launch(GameObject target, Hashtable args, string kind, bool by) {
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args)
			a[((string)e.Key).ToLower()] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.by = by;
		tween.args = a;
		tween.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
		tween.delay = a.Contains("delay") ? Convert.ToSingle(a["delay"]) : 0f;
		tween.ease = a.Contains("easetype") ? (EaseType)a["easetype"] : EaseType.easeOutExpo;
		tween.loop = a.Contains("looptype") ? (LoopType)a["looptype"] : LoopType.none;
		tween.local = a.Contains("islocal") && (bool)a["islocal"];
	}

	void Update() {
		if (!started) {
			delay -= Time.deltaTime;
			if (delay > 0f)
				return;
			Begin();
		}
		elapsed += Time.deltaTime;
		if (elapsed < time) {
			Apply(Ease(ease, forward ? elapsed / time : 1f - elapsed / time));
			return;
		}
		Apply(forward ? 1f : 0f);
		Call("oncomplete", null);
		if (loop == LoopType.none) {
			enabled = false;
			Destroy(this);
		} else {
			elapsed = 0f;
			if (loop == LoopType.pingPong)
				forward = !forward;
		}
	}

	// Start values are taken when the tween starts (after its delay); a tween of the same kind
	// already running on the object gives way to it.
	void Begin() {
		started = true;
		if (kind != "value")
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other.started && other.kind == kind) {
					other.enabled = false;
					Destroy(other);
				}
		if (kind == "move") {
			from = local ? transform.localPosition : transform.position;
			if (args.Contains("path"))
				path = Path();
			else
				to = by ? from + Target("amount", Vector3.zero) : Target("position", from);
		} else if (kind == "scale") {
			from = transform.localScale;
			to = Target("scale", from);
		} else if (kind == "rotate") {
			from = local ? transform.localEulerAngles : transform.eulerAngles;
			if (by) {
				to = from + Target("amount", Vector3.zero) * 360f;
			} else {
				to = Target("rotation", from);
				to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
			}
		}
	}

	Vector3 Target(string key, Vector3 v) {
		if (args.Contains(key))
			v = (Vector3)args[key];
		if (args.Contains("x"))
			v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y"))
			v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z"))
			v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	// The same angle as b, taken the short way round from a.
	static float Nearest(float a, float b) {
		float d = (b - a) % 360f;
		if (d > 180f)
			d -= 360f;
		if (d < -180f)
			d += 360f;
		return a + d;
	}

	// World-space nodes, starting from where the object is.
	Vector3[] Path() {
		List<Vector3> nodes = new List<Vector3>((Vector3[])args["path"]);
		if (nodes[0] != transform.position)
			nodes.Insert(0, transform.position);
		return nodes.ToArray();
	}

	void Apply(float p) {
		Vector3 v = from + (to - from) * p;
		if (kind == "move") {
			if (path != null)
				MoveOnPath(p);
			else if (local)
				transform.localPosition = v;
			else
				transform.position = v;
		} else if (kind == "scale") {
			transform.localScale = v;
		} else if (kind == "rotate") {
			if (local)
				transform.localEulerAngles = v;
			else
				transform.eulerAngles = v;
		} else {
			Call("onupdate", Value(p));
		}
	}

	// Places the object at fraction p of the path's length, facing along it if orienttopath.
	void MoveOnPath(float p) {
		float length = 0f;
		for (int i = 0; i < path.Length - 1; i++)
			length += Vector3.Distance(path[i], path[i + 1]);
		float d = p * length;
		int s = 0;
		while (s < path.Length - 2 && d > Vector3.Distance(path[s], path[s + 1])) {
			d -= Vector3.Distance(path[s], path[s + 1]);
			s++;
		}
		Vector3 dir = path[s + 1] - path[s];
		float seg = dir.magnitude;
		transform.position = path[s] + (seg > 0f ? dir * (d / seg) : Vector3.zero);
		if (args.Contains("orienttopath") && (bool)args["orienttopath"] && seg > 0f)
			transform.rotation = Quaternion.LookRotation(forward ? dir : -dir);
	}

	object Value(float p) {
		object a = args["from"], b = args["to"];
		if (a is Vector3)
			return (Vector3)a + ((Vector3)b - (Vector3)a) * p;
		if (a is Color)
			return (Color)a + ((Color)b - (Color)a) * p;
		float f = Convert.ToSingle(a);
		return f + (Convert.ToSingle(b) - f) * p;
	}

	// Calls the named method on every component of the target object (this object unless
	// <key>target is given), the value converted to the method's parameter type.
	void Call(string key, object value) {
		if (!args.Contains(key))
			return;
		GameObject target = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) {
			MethodInfo m = mb.GetType().GetMethod((string)args[key], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				continue;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
				m.Invoke(mb, null);
			else
				m.Invoke(mb, new object[] { value is IConvertible ? Convert.ChangeType(value, ps[0].ParameterType) : value });
		}
	}

	static float Ease(EaseType e, float t) {
		switch (e) {
		case EaseType.spring:
			return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		case EaseType.easeInQuart:
			return t * t * t * t;
		case EaseType.easeOutExpo:
			return 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInOutExpo:
			return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
		case EaseType.easeInBack:
			return t * t * (2.70158f * t - 1.70158f);
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * (2.70158f * t + 1.70158f) + 1f;
		case EaseType.easeOutBounce:
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
		return t;
	}
}

// A named list of world-space nodes; enabled ones can be fetched by name.
public class iTweenPath : MonoBehaviour {
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	static List<iTweenPath> paths = new List<iTweenPath>();

	void OnEnable() { paths.Add(this); }
	void OnDisable() { paths.Remove(this); }

	public static Vector3[] GetPath(string requestedName) {
		return paths.Find(p => p && p.pathName.ToLower() == requestedName.ToLower()).nodes.ToArray();
	}

	public static Vector3[] GetPathReversed(string requestedName) {
		Vector3[] path = GetPath(requestedName);
		Array.Reverse(path);
		return path;
	}
}
