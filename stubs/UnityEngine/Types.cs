// Plain stand-in for the Unity engine (the host engine, not rebuilt here): the value types, input,
// time, PlayerPrefs and the components that src/ calls. Nothing is rendered and no sound is played;
// the Android classes only log the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion ();
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1);
		public static Color black => new Color (0, 0, 0);
	}

	public struct Bounds {
		public Vector3 size;
	}

	/// <summary>
	/// A blank placeholder: a name and a size in world units.
	/// </summary>
	public class Sprite : Object {
		public Bounds bounds;
		public Sprite (string name, float width = 1, float height = 1) {
			this.name = name;
			bounds.size = new Vector3 (width, height);
		}
	}

	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	/// <summary>
	/// Keeps what plays; there is no sound device.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);
	}

	/// <summary>
	/// Host-side: a clip of clipLength seconds calls endEvent on its object when it ends, as an
	/// animation event would.
	/// </summary>
	public class Animator : Behaviour {
		public float clipLength;
		public string endEvent;
		public Dictionary<string, float> parameters = new Dictionary<string, float> ();
		float playing;

		public void SetFloat (string name, float value) { parameters [name] = value; }

		void OnEnable () { playing = 0; }

		void Update () {
			if (endEvent != null && playing < clipLength && (playing += Time.deltaTime) >= clipLength)
				gameObject.SendMessage (endEvent);
		}
	}

	public class Camera : Behaviour {
		public static Camera main;
		public int pixelWidth = 1080, pixelHeight = 1920;
		public float orthographicSize = 5;
		public Camera () { main = this; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1;
	}

	public class Collider2D : Component { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}

	public static class Time {
		public static float deltaTime => 1 / 60f;
		public static float time { get; internal set; }
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs (f);
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
		public static int Clamp (int value, int min, int max) => Math.Clamp (value, min, max);
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public TouchPhase phase;
	}

	/// <summary>
	/// Host-side: held is the host's finger. A touch is Began on its first frame, Stationary while
	/// held and Ended on the release frame; escape makes the Escape key up for the next frame.
	/// </summary>
	public static class Input {
		public static bool held, escape;
		static bool escapeUp;
		static Touch touch;
		public static int touchCount { get; private set; }

		public static Touch GetTouch (int index) => touch;

		public static bool GetKeyUp (KeyCode key) => escapeUp;

		internal static void NextFrame () {
			escapeUp = escape;
			escape = false;
			if (held)
				touch.phase = touchCount > 0 && touch.phase != TouchPhase.Ended ? TouchPhase.Stationary : TouchPhase.Began;
			else if (touchCount > 0 && touch.phase != TouchPhase.Ended)
				touch.phase = TouchPhase.Ended;
			else {
				touchCount = 0;
				return;
			}
			touchCount = 1;
		}
	}

	/// <summary>
	/// Strings kept as JSON in playerprefs.json in the working folder; Save writes the file.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, string> data;
		static Dictionary<string, string> Data => data ??= File.Exists ("playerprefs.json")
			? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText ("playerprefs.json"))
			: new Dictionary<string, string> ();

		public static string GetString (string key) => Data.TryGetValue (key, out string value) ? value : string.Empty;
		public static void SetString (string key, string value) { Data [key] = value; }
		public static void Save () { File.WriteAllText ("playerprefs.json", JsonSerializer.Serialize (Data)); }
	}

	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson (object obj) => JsonSerializer.Serialize (obj, obj.GetType (), options);
		public static T FromJson<T> (string json) => JsonSerializer.Deserialize<T> (json, options);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	/// <summary>
	/// Host-side: hasQuit tells the host that Quit was called.
	/// </summary>
	public static class Application {
		public static bool hasQuit;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void Quit () { hasQuit = true; }
	}

	public class AndroidJavaObject {
		protected string className;
		public T GetStatic<T> (string fieldName) {
			Debug.Log ("Android: " + className + "." + fieldName);
			return (T)(object)new AndroidJavaObject { className = fieldName };
		}
		public T Call<T> (string methodName, params object[] args) {
			Debug.Log ("Android: " + className + "." + methodName + "(" + string.Join (", ", args) + ")");
			return default (T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) { this.className = className; }
	}
}
