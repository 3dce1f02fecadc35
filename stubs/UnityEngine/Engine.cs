// Plain stand-in for the Unity engine (the host engine, not rebuilt here): the scene graph, the
// behaviour lifecycle, the frame loop with coroutines, Invoke and 2D trigger physics, and the
// host-side calls (Engine) that host/ and tests use to load a built scene and step frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj, float t = 0) {
			// Only a GameObject can be destroyed here; passing a component fails the cast, unlike
			// Unity, which removes just that component.
			Engine.destroys.Add (((GameObject)obj, Time.time + t));
		}

		/// <summary>
		/// The rotation argument is ignored and the copy has no parent; Unity applies the given
		/// rotation.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.localPosition = position;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components.Skip (1)) {
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				copy.Attach (clone);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	/// <summary>
	/// position is the parent's position plus localPosition; there is no rotation or scale.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform _parent;
		public Transform parent {
			get { return _parent; }
			set { _parent?.children.Remove (this); _parent = value; value?.children.Add (this); }
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awake, started;

		// Messages find private methods too, as Unity's do.
		internal void Send (string method, params object[] args) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) {
			var r = new Engine.Routine { owner = this, it = routine };
			if (r.Next ())
				Engine.routines.Add (r);
		}

		public void StopAllCoroutines () {
			Engine.routines.RemoveAll (r => r.owner == this);
		}

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal bool live;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
			live = Engine.loaded;
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.live && g.name == name);

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			activeSelf = value;
			if (!Engine.loaded)
				return;
			if (!value)
				Engine.Deactivate (this);
			else if (transform.parent == null || transform.parent.gameObject.live)
				Engine.Activate (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			Attach (c);
			return c;
		}

		internal void Attach (Component c) {
			components.Add (c);
			if (live && c is Behaviour b)
				Engine.Wake (b);
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		internal Behaviour[] Behaviours () => components.OfType<Behaviour> ().ToArray ();

		internal void SendMessage (string method, params object[] args) {
			foreach (var b in Behaviours ())
				b.Send (method, args);
		}
	}

	/// <summary>
	/// Host-side: Load wakes the built scene, Step runs one 1/60 s frame, Reset clears all between
	/// tests.
	/// </summary>
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator it;
			public int frame;
			public float wake;

			// Runs to the next yield: null waits a frame, WaitForSeconds its time.
			public bool Next () {
				if (!it.MoveNext ())
					return false;
				frame = Engine.frame;
				// Any yield other than WaitForSeconds waits one frame here, including a nested
				// IEnumerator, which Unity would run as a nested coroutine.
				wake = it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
				return true;
			}
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<(MonoBehaviour b, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<(GameObject g, float due)> destroys = new List<(GameObject, float)> ();
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		internal static bool loaded;
		static int frame;

		/// <summary>
		/// An object made here stays out of the scene until Instantiate copies it.
		/// </summary>
		public static GameObject Prefab (string name) {
			var g = new GameObject (name);
			objects.Remove (g);
			return g;
		}

		public static void Load () {
			loaded = true;
			foreach (var g in objects.ToArray ())
				if (g.transform.parent == null)
					Activate (g);
		}

		public static void Reset () {
			objects.ForEach (g => g.destroyed = true);
			objects.Clear ();
			routines.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			contacts.Clear ();
			loaded = false;
			frame = 0;
			Time.time = 0;
			Input.held = false;
			Application.hasQuit = false;
			PlayerPrefs.data = null;
		}

		public static void Step () {
			frame++;
			Time.time += Time.deltaTime;
			Input.NextFrame ();
			foreach (var b in Live ().Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			Physics ();
			foreach (var b in Live ())
				b.Send ("Update");
			foreach (var r in routines.ToArray ())
				if (routines.Contains (r) && r.frame < frame && Time.time >= r.wake && !r.Next ())
					routines.Remove (r);
			// As in Unity, a call that falls due while its object is inactive is dropped.
			foreach (var i in invokes.ToArray ())
				if (Time.time >= i.due && invokes.Remove (i) && i.b.gameObject.live)
					i.b.Send (i.method);
			foreach (var b in Live ())
				b.Send ("LateUpdate");
			foreach (var d in destroys.ToArray ())
				if (Time.time >= d.due && destroys.Remove (d))
					Remove (d.g);
		}

		static IEnumerable<Behaviour> Live () =>
			objects.ToArray ().Where (g => g.live).SelectMany (g => g.Behaviours ()).Where (b => b.enabled && b.gameObject.live);

		static void Physics () {
			var colliders = objects.Where (g => g.live).Select (g => g.GetComponent<BoxCollider2D> ()).Where (c => c != null).ToArray ();
			foreach (var body in objects.Where (g => g.live).Select (g => g.GetComponent<Rigidbody2D> ()).Where (r => r != null).ToArray ()) {
				body.velocity += new Vector2 (0, -9.81f * body.gravityScale * Time.deltaTime);
				// angularVelocity is never applied here, unlike Unity, which turns the body by it.
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
			}
			foreach (var a in colliders.Where (c => c.GetComponent<Rigidbody2D> () != null))
				foreach (var b in colliders.Where (c => c != a)) {
					Vector3 d = a.transform.position - b.transform.position;
					bool touching = Mathf.Abs (d.x) * 2 < a.size.x + b.size.x && Mathf.Abs (d.y) * 2 < a.size.y + b.size.y;
					if (!touching)
						contacts.Remove ((a, b));
					else if (contacts.Add ((a, b))) {
						a.gameObject.SendMessage ("OnTriggerEnter2D", b);
						b.gameObject.SendMessage ("OnTriggerEnter2D", a);
					}
				}
		}

		internal static void Activate (GameObject g) {
			if (g.live || !g.activeSelf)
				return;
			g.live = true;
			foreach (var b in g.Behaviours ())
				Wake (b);
			foreach (var c in g.transform.children.ToArray ())
				Activate (c.gameObject);
		}

		internal static void Wake (Behaviour b) {
			if (!b.awake) {
				b.awake = true;
				b.Send ("Awake");
			}
			b.Send ("OnEnable");
		}

		internal static void Deactivate (GameObject g) {
			if (!g.live)
				return;
			g.live = false;
			foreach (var b in g.Behaviours ())
				b.Send ("OnDisable");
			routines.RemoveAll (r => r.owner.gameObject == g);
			foreach (var c in g.transform.children.ToArray ())
				Deactivate (c.gameObject);
		}

		static void Remove (GameObject g) {
			Deactivate (g);
			g.destroyed = true;
			objects.Remove (g);
			g.transform.parent = null;
			foreach (var c in g.transform.children.ToArray ())
				Remove (c.gameObject);
		}
	}
}
