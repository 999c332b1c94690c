/*
 * Stand-in for the Unity engine: assets (Sprite, AudioClip, Material, Texture) and the built-in
 * components: audio (records what plays), Animator (records its parameters), renderers, colliders,
 * Rigidbody (records forces), CharacterController and Physics.Raycast over a flat ground at y = 0,
 * Projector and Camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Texture : Object { }

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Material () { }
		public Material (Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }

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
		public bool loop, mute, playOnAwake = true;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }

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
		public void UnPause () { isPlaying = clip != null; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public List<string> triggers = new List<string> ();
		public string lastTrigger, lastState;
		public float speed = 1;
		public bool applyRootMotion;

		public void SetTrigger (string name)
		{
			lastTrigger = name;
			triggers.Add (name);
		}
		public void ResetTrigger (string name) { }
		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetFloat (string name, float value) { parameters [name] = value; }
		public void SetInteger (string name, int value) { parameters [name] = value; }
		public bool GetBool (string name) { object v; return parameters.TryGetValue (name, out v) && v is bool && (bool)v; }
		public float GetFloat (string name) { object v; return parameters.TryGetValue (name, out v) && v is float ? (float)v : 0; }
		public int GetInteger (string name) { object v; return parameters.TryGetValue (name, out v) && v is int ? (int)v : 0; }
		public void Play (string stateName) { lastState = stateName; }
		public void Play (string stateName, int layer) { lastState = stateName; }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material {
			get { return mat ?? (mat = sharedMaterial == null ? new Material () : new Material (sharedMaterial)); }
			set { mat = value; }
		}
		public Material[] materials { get { return new [] { material }; } set { mat = value.Length > 0 ? value [0] : null; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody> (); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
	}

	public class MeshCollider : Collider { }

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
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true, detectCollisions = true;

		public void AddForce (Vector3 force) { AddForce (force, ForceMode.Force); }
		public void AddForce (Vector3 force, ForceMode mode) { forces.Add (new Push { force = force, position = transform.position, mode = mode }); }
		public void AddForceAtPosition (Vector3 force, Vector3 position) { AddForceAtPosition (force, position, ForceMode.Force); }
		public void AddForceAtPosition (Vector3 force, Vector3 position, ForceMode mode) { forces.Add (new Push { force = force, position = position, mode = mode }); }
		public void AddTorque (Vector3 torque) { }
		public void AddTorque (Vector3 torque, ForceMode mode) { }
		public void MovePosition (Vector3 position) { transform.position = position; }
		public void MoveRotation (Quaternion rotation) { transform.rotation = rotation; }
		public void Sleep () { }
		public void WakeUp () { }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	// Moves over a flat ground at y = 0.
	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f, slopeLimit = 45, stepOffset = 0.3f, skinWidth = 0.08f;
		public Vector3 center;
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

		public bool SimpleMove (Vector3 speed)
		{
			Move (new Vector3 (speed.x, 0, speed.z) * Time.deltaTime + Vector3.down);
			return isGrounded;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal = Vector3.up, moveDirection;
		public float moveLength;
		public ControllerColliderHit () { }
		public ControllerColliderHit (Collider collider, Vector3 point) { this.collider = collider; this.point = point; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// The only thing to hit is the ground plane y = 0.
	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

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
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			RaycastHit hit;
			return Raycast (origin, direction, out hit, maxDistance);
		}
	}

	public class Projector : Behaviour
	{
		public Material material;
		public float orthographicSize = 10, fieldOfView = 60, nearClipPlane = 0.1f, farClipPlane = 100;
		public bool orthographic;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main { get { return EngineLoop.objects.Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); } }
	}
}
