// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the members that src
// calls, plus Engine, the host's side (scene registry, frame step, taps, what the GUI drew, the
// Android calls). It draws nothing and tracks nothing; the example and the tests drive it.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> Objects = new List<GameObject>();
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<(Texture2D texture, Rect rect)> Drawn = new List<(Texture2D, Rect)>();
		public static List<string> AndroidCalls = new List<string>();

		// A finger lifted at (x, y), GUI coordinates from the top left, for the next frame only.
		public static void Tap(float x, float y)
		{
			GUI.tap = new Vector2(x, y);
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(x, Screen.height - y) } };
		}

		// One frame: Start once, then Update, for each component of each active object; then one OnGUI pass.
		public static void Step()
		{
			List<GameObject> all = Objects.ToList();
			foreach (GameObject go in all)
				foreach (Component c in go.GetComponents<Component>())
					if (go.active) {
						if (!c.started) {
							c.started = true;
							Call(c, "Start");
						}
						Call(c, "Update");
					}
			Drawn.Clear();
			foreach (GameObject go in all)
				foreach (Component c in go.GetComponents<Component>())
					if (go.active)
						Call(c, "OnGUI");
			GUI.tap = null;
			Input.touches = new Touch[0];
		}

		static void Call(Component c, string name)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (m != null) {
					m.Invoke(c, null);
					return;
				}
			}
		}
	}

	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		public bool active = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.active && o.name == name);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform mParent;

		public Transform parent
		{
			get { return mParent; }
			set {
				if (mParent != null)
					mParent.children.Remove(this);
				mParent = value;
				if (value != null)
					value.children.Add(this);
			}
		}
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Stand-in: the rectangle of the screen, in touch coordinates, that the object covers.
	public class Collider : Component
	{
		public Rect rect;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// The first active object with a Camera, in creation order; Unity instead returns the
			// first enabled camera tagged MainCamera.
			get { return Engine.Objects.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Ray ScreenPointToRay(Vector2 position)
		{
			return new Ray { screenPoint = position };
		}
	}

	public struct Ray
	{
		public Vector2 screenPoint;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Checks the screen point against each active object's Collider rectangle and reports the
		/// first in creation order; Unity casts a 3D ray and reports the nearest hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (GameObject go in Engine.Objects) {
				Collider c = go.GetComponent<Collider>();
				if (go.active && c != null && c.rect.Contains(ray.screenPoint)) {
					hit.transform = go.transform;
					return true;
				}
			}
			return false;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		public static void LoadLevel(string name)
		{
			// Clears every object and builds the new scene immediately; an unregistered name still
			// empties the scene and sets loadedLevelName, where Unity logs an error and keeps the
			// current level.
			Engine.Objects.Clear();
			loadedLevelName = name;
			Action build;
			if (Engine.Scenes.TryGetValue(name, out build))
				build();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key)
		{
			object v;
			return (values.TryGetValue(key, out v) ? v as string : null) ?? "";
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Screen
	{
		public static int width = 768;
		public static int height = 1024;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360f + 360f) % 360f;
			if (delta > 180f)
				delta -= 360f;
			return Lerp(a, a + delta, t);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1f : 1f;
			Quaternion q = new Quaternion(Mathf.Lerp(a.x, s * b.x, t), Mathf.Lerp(a.y, s * b.y, t), Mathf.Lerp(a.z, s * b.z, t), Mathf.Lerp(a.w, s * b.w, t));
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public RectOffset border = new RectOffset();
		public RectOffset padding = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public static class Resources
	{
		// The Texture2D of Resources/name.png beside the program, its size read from the PNG header.
		public static Object Load(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".png");
			if (!File.Exists(path))
				return null;
			byte[] png = File.ReadAllBytes(path);
			return new Texture2D { name = name, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
		}
	}

	public static class GUI
	{
		internal static Vector2? tap;

		/// <summary>
		/// The text is ignored, only the style's normal background is recorded, and a click is a
		/// tap from Engine.Tap rather than mouse events.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn.Add((style.normal.background, position));
			return tap.HasValue && position.Contains(tap.Value);
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Engine.Drawn.Add((image, position));
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	// Stands in for the Android app's activity: prints each call and records it for the host and tests.
	public class AndroidJavaClass
	{
		string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// Prints and records the call only; Unity would call the static Java method through JNI.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
			string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
			Console.WriteLine("Android: " + call);
			Engine.AndroidCalls.Add(call);
		}
	}
}
