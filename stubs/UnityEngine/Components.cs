/*
 * Stand-in for the Unity engine: assets (Sprite, AudioClip, Material) and the built-in
 * components: audio (records what plays), Animator (records its parameters), renderers, colliders,
 * Rigidbody (records forces), CharacterController and Physics.Raycast over a flat ground at y = 0,
 * and Projector.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip reports a length of one second in this stub, whatever it holds; in Unity
		/// length is the clip's real duration.
		/// </summary>
		public float length = 1;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Material () { }
		/// <summary>
		/// Only the name, color and main texture offset are copied here, so mainTextureScale and
		/// any other offsets start fresh; Unity's copy constructor takes over all of the source
		/// material's properties.
		/// </summary>
		public Material (Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }

		public void SetTextureOffset (string property, Vector2 offset)
		{
			if (property == "_MainTex")
				mainTextureOffset = offset;
			else
				offsets [property] = offset;
		}
		public Vector2 GetTextureOffset (string property)
		{
			Vector2 v;
			return property == "_MainTex" ? mainTextureOffset : offsets.TryGetValue (property, out v) ? v : Vector2.zero;
		}
	}

	public class AudioSource : Behaviour
	{
		// Every clip started by any AudioSource, by name, in order.
		public static List<string> played = new List<string> ();

		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true after Play until Stop or Pause in this stub, since nothing plays
		/// out; in Unity it turns false once the clip ends.
		/// </summary>
		public void Play ()
		{
			if (clip == null)
				return;
			played.Add (clip.name);
			isPlaying = true;
		}
		public void PlayOneShot (AudioClip c) { PlayOneShot (c, 1); }
		public void PlayOneShot (AudioClip c, float volumeScale)
		{
			if (c != null)
				played.Add (c.name);
		}
		public void Stop () { isPlaying = false; }
		public void Pause () { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public List<string> triggers = new List<string> ();
		public string lastTrigger;

		public void SetTrigger (string name)
		{
			lastTrigger = name;
			triggers.Add (name);
		}
		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetInteger (string name, int value) { parameters [name] = value; }
		public bool GetBool (string name) { object v; return parameters.TryGetValue (name, out v) && v is bool && (bool)v; }
	}

	public class Renderer : Component
	{
		Material mat;
		public Material sharedMaterial;
		public Material material {
			get { return mat ?? (mat = sharedMaterial == null ? new Material () : new Material (sharedMaterial)); }
			set { mat = value; }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// No simulation: forces are recorded.
	public class Rigidbody : Component
	{
		public struct Push
		{
			public Vector3 force, position;
			public ForceMode mode;
		}

		public List<Push> forces = new List<Push> ();
		public float mass = 1, drag;
		public Vector3 velocity;

		public void AddForceAtPosition (Vector3 force, Vector3 position) { AddForceAtPosition (force, position, ForceMode.Force); }
		public void AddForceAtPosition (Vector3 force, Vector3 position, ForceMode mode) { forces.Add (new Push { force = force, position = position, mode = mode }); }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	// Moves over a flat ground at y = 0.
	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		public CollisionFlags Move (Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			collisionFlags = CollisionFlags.None;
			if (to.y <= 0) {
				to.y = 0;
				collisionFlags = CollisionFlags.CollidedBelow;
			}
			transform.position = to;
			velocity = (to - from) / Time.deltaTime;
			isGrounded = collisionFlags == CollisionFlags.CollidedBelow;
			return collisionFlags;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point;
		public ControllerColliderHit (Collider collider, Vector3 point) { this.collider = collider; this.point = point; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
	}

	// The only thing to hit is the ground plane y = 0.
	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = new RaycastHit ();
			direction = direction.normalized;
			if (direction.y >= 0 || origin.y < 0)
				return false;
			float d = origin.y / -direction.y;
			if (d > maxDistance)
				return false;
			hit.point = origin + direction * d;
			hit.point.y = 0;
			hit.normal = Vector3.up;
			hit.distance = d;
			return true;
		}
	}

	public class Projector : Behaviour { }
}
