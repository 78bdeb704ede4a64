// Stand-in for the Unity engine: only what the scripts in src/ call, plus the frame loop (Engine)
// with which the example plays the engine's part. Nothing is drawn and no physics step runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => ((N.Vector3)this).Length ();
		public void Set (float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public static Vector3 operator * (Vector3 vector, float d) => (N.Vector3)vector * d;
		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Quaternion {
		public float x, y, z, w;

		// Degrees in Unity's order: z first, then x, then y.
		public Vector3 eulerAngles => new Vector3 (Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			Degrees (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Degrees (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
		static float Degrees (float radians) => (radians * 180 / MathF.PI + 360) % 360;

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			return N.Quaternion.CreateFromRotationMatrix (N.Matrix4x4.CreateWorld (N.Vector3.Zero, -(N.Vector3)forward, upwards));
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp (a, b, Math.Clamp (t, 0, 1));
		public static implicit operator N.Quaternion (Quaternion q) => new N.Quaternion (q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion (N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		/// <summary>
		/// Draws nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}

	public enum KeyCode { G }

	// Answers from what the example holds for the current frame.
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<string> presses = new HashSet<string> ();
		/// <summary>
		/// Names not set this frame read 0 and false here, where Unity throws for an axis or button
		/// that its input settings do not define.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
		public static bool GetButtonDown (string buttonName) => presses.Contains (buttonName);
		public static bool GetKeyDown (KeyCode key) => presses.Contains (key.ToString ());
	}

	public static class LayerMask {
		public static int NameToLayer (string layerName) {
			// Reads the layer list from ProjectSettings/TagManager.asset beside the program on
			// every call, where Unity looks names up in its own layer table; without that file
			// this throws.
			var lines = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
			return lines.SkipWhile (line => line.Trim () != "layers:").Skip (1).Select (line => line.Trim ().TrimStart ('-').Trim ()).ToList ().IndexOf (layerName);
		}
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public int layer;
		public Transform transform;
		private bool _active = true;
		private List<Component> _components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { _active = value; }

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			_components.Add (component);
			if (component is MonoBehaviour behaviour) {
				Engine.behaviours.Add (behaviour);
			}
			return component;
		}

		public T GetComponent<T> () => _components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public string name => gameObject.name;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation = N.Quaternion.Identity;
		private Transform _parent;
		private List<Transform> _children = new List<Transform> ();

		public Transform parent {
			get => _parent;
			set { _parent?._children.Remove (this); _parent = value; value?._children.Add (this); }
		}
		public int childCount => _children.Count;
		public Transform GetChild (int index) => _children[index];
		public IEnumerator GetEnumerator () => _children.GetEnumerator ();

		private N.Matrix4x4 _world => N.Matrix4x4.CreateScale (localScale) * N.Matrix4x4.CreateFromQuaternion (localRotation)
			* N.Matrix4x4.CreateTranslation (localPosition) * (_parent == null ? N.Matrix4x4.Identity : _parent._world);

		// Moving an object moves its children with it.
		public Vector3 position {
			get => _world.Translation;
			set {
				N.Matrix4x4.Invert (_parent == null ? N.Matrix4x4.Identity : _parent._world, out var toLocal);
				localPosition = N.Vector3.Transform (value, toLocal);
			}
		}

		public Quaternion rotation {
			get => (_parent == null ? N.Quaternion.Identity : (N.Quaternion)_parent.rotation) * localRotation;
			set => localRotation = (_parent == null ? N.Quaternion.Identity : N.Quaternion.Inverse (_parent.rotation)) * value;
		}

		public Vector3 up => N.Vector3.Transform (N.Vector3.UnitY, rotation);
	}

	public class Sprite {
		public string name;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool enabled = true;
	}

	public class Animator : Component {
		public List<string> triggers = new List<string> ();
		public Dictionary<string, float> floats = new Dictionary<string, float> ();
		/// <summary>
		/// Each trigger is kept in order and never reset, whereas in Unity a trigger is a parameter
		/// that a transition resets once it fires.
		/// </summary>
		public void SetTrigger (string triggerName) { triggers.Add (triggerName); }
		public void SetFloat (string floatName, float value) { floats[floatName] = value; }
	}

	// Keeps the force it is given, since no physics step runs here.
	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public Vector2 force;
		public void AddForce (Vector2 added) { force = new Vector2 (force.x + added.x, force.y + added.y); }
	}

	public class Collider2D : Component { }

	// Centred on its object.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform => collider?.transform;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			// Unity's Raycast defaults to infinite distance and skips the Ignore Raycast layer;
			// here the ray ends after a million units and tests every layer.
			return Linecast (origin, new Vector2 (origin.x + direction.x * 1e6f, origin.y + direction.y * 1e6f), -1);
		}

		// The first box on the segment whose layer is in the mask; one the segment starts in is met at once.
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask) {
			RaycastHit2D hit = default;
			float nearest = float.MaxValue;
			foreach (GameObject gameObject in Engine.objects) {
				var box = gameObject.GetComponent<BoxCollider2D> ();
				if (box == null || !gameObject.activeInHierarchy || (layerMask & 1 << gameObject.layer) == 0) {
					continue;
				}
				// Only BoxCollider2D is tested, and its box is its size alone around the object's
				// position, ignoring the offset, scale and rotation that Unity applies.
				Vector2 centre = gameObject.transform.position;
				float enter = 0, leave = 1;
				if (Slab (start.x, end.x - start.x, centre.x - box.size.x / 2, centre.x + box.size.x / 2, ref enter, ref leave)
					&& Slab (start.y, end.y - start.y, centre.y - box.size.y / 2, centre.y + box.size.y / 2, ref enter, ref leave) && enter < nearest) {
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit;
		}

		private static bool Slab (float from, float delta, float low, float high, ref float enter, ref float leave) {
			if (delta == 0) {
				return from >= low && from <= high;
			}
			enter = Math.Max (enter, Math.Min ((low - from) / delta, (high - from) / delta));
			leave = Math.Min (leave, Math.Max ((low - from) / delta, (high - from) / delta));
			return enter <= leave;
		}
	}

	// The frame loop: the example calls it in the engine's place.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		private static HashSet<MonoBehaviour> _started = new HashSet<MonoBehaviour> ();

		public static void Clear () {
			objects.Clear ();
			behaviours.Clear ();
			_started.Clear ();
		}

		// Start on each behaviour newly active in hierarchy, then Update on each active one; input lasts this frame.
		public static void Play (float deltaTime) {
			Time.deltaTime = deltaTime;
			var active = behaviours.FindAll (behaviour => behaviour.gameObject.activeInHierarchy);
			foreach (var behaviour in active) {
				if (_started.Add (behaviour)) {
					Call (behaviour, "Start");
				}
			}
			foreach (var behaviour in active) {
				Call (behaviour, "Update");
			}
			Input.axes.Clear ();
			Input.presses.Clear ();
		}

		private static void Call (MonoBehaviour behaviour, string method) {
			behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (behaviour, null);
		}
	}
}
