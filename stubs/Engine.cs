// Stand-in for the game engine (not the engine itself): only the members the game's scripts call,
// each doing the plain real thing that ../shared/engine.md describes. No rendering, no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Takes effect at the end of the frame; a GameObject goes with its children.
		public static void Destroy(Object obj)
		{
			// Only a GameObject is queued; destroying any other object, such as a component, does
			// nothing in this stub, whereas Unity removes that component.
			if (obj is GameObject go)
				Host.destroyed.Add(go);
		}

		public static Object Instantiate(Object original) => Copy((GameObject)original, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.parent = parent;
			copy.transform.local = original.transform.local;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component part in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				// Copies get Awake and Start only on the host's next frame, unlike Unity, which
				// calls Awake on an active copy inside Instantiate itself.
				if (clone is MonoBehaviour script)
					script.awoken = script.started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
		public void StartCoroutine_Auto(IEnumerator routine) => Host.Run(this, routine);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.invokes.Add(new Host.Invoke { target = this, method = methodName, due = Host.time + time, rate = repeatRate });

		public void CancelInvoke(string methodName) =>
			Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, dead;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		/// <summary>
		/// A tag that was never defined just finds nothing here, where Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Transform : Component
	{
		internal Vector3 local;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Quaternion rotation = Quaternion.identity;

		// World position: the parent's position plus this one's own offset.
		public Vector3 position
		{
			// The parent's rotation and scale are ignored and the offset is simply added, while
			// Unity turns and scales it by the parent.
			get => parentTransform == null ? local : parentTransform.position + local;
			set => local = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public void Translate(Vector3 translation) => position = position + rotation * translation;
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Degrees, applied about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion Axis(float degrees, Vector3 a)
			{
				double half = degrees * Math.PI / 360;
				float s = (float)Math.Sin(half);
				return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(half));
			}
			return Axis(y, Vector3.up) * Axis(x, Vector3.right) * Axis(z, Vector3.forward);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	// No gravity: each frame the loop moves the body by velocity x deltaTime.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
	}

	// A box of size centred on its object's position, no rotation. A trigger is passed through; a solid
	// box stops bodies.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public class Renderer : Component { public Material material; }
	public class Material : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	// A play is a line in the log: there is no sound.
	public class AudioSource : Component
	{
		public float volume = 1;
		public void Play() => Host.Print($"sound: {gameObject.name} (volume {volume:0.###})");
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Print($"sound: {clip?.name} at {position}");
	}

	public class Animator : Component
	{
		public string state;

		public void Play(string stateName)
		{
			state = stateName;
			Host.Print($"animation: {gameObject.name} plays {stateName}");
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString());
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) => generator.Next(min, max);
		public static void InitState(int seed) => generator = new System.Random(seed);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 in this stub, while Unity's value changes from frame to frame.
		/// </summary>
		public static float deltaTime => Host.deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 here, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition => Host.mousePosition;
		public static bool GetKeyDown(KeyCode key) => Host.keyDown == key;
		public static bool GetKeyUp(KeyCode key) => Host.keyUp == key;
		public static bool GetMouseButtonDown(int button) => button == 0 && Host.touch == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && Host.touch == TouchPhase.Ended;

		public static int touchCount => Host.touch != null ? 1 : 0;
		public static Touch GetTouch(int index) => index == 0 && Host.touch != null
			? new Touch { phase = Host.touch.Value }
			: throw new ArgumentException("Index out of bounds.");
	}

	// Kept in a plain text file in the working folder: a line a key, "key<TAB>i|s<TAB>value".
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (System.IO.File.Exists(FileName))
						foreach (string[] line in System.IO.File.ReadAllLines(FileName).Select(l => l.Split('\t', 3)).Where(l => l.Length == 3))
							values[line[0]] = line[1] == "i" ? int.Parse(line[2]) : line[2];
				}
				return values;
			}
		}

		public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		static void Save() => System.IO.File.WriteAllLines(FileName,
			values.Select(p => $"{p.Key}\t{(p.Value is int ? "i" : "s")}\t{p.Value}"));
	}

	// A scene is loaded at the end of the frame that asked for it.
	public static class Application
	{
		public static int loadedLevel => Host.loaded;
		public static string loadedLevelName => Host.scenes[Host.loaded].name;
		public static void LoadLevel(string name) => Host.pending = name;
		public static void LoadLevel(int index) => Host.pending = Host.scenes[index].name;
		public static void LoadLevelAsync(string name) => Host.pending = name;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
	public class Image : Component { public Sprite sprite; }

	public class Button : Component
	{
		public bool interactable = true;
		// The scene's binding of a click to a script method.
		public Action onClick;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();
		public GameObject currentSelectedGameObject;
	}
}
