// Stand-in for the engine's player loop and host side (not the engine itself), as ../shared/engine.md
// says: the frame loop, scene loading, and the calls the start and the tests make (scenes, frames,
// key presses, taps, clicks and prefabs). Its state is static, as the engine's is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
	public static class Host
	{
		public const float deltaTime = 1 / 60f;
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<GameObject> objects = new List<GameObject>(), destroyed = new List<GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		internal static double time => frame * (double)deltaTime;
		internal static int loaded;
		// Scene loads so far, for the start to tell that a command loaded one.
		public static int Loads { get; private set; }
		internal static string pending;
		internal static KeyCode? keyDown, keyUp;
		internal static TouchPhase? touch;
		internal static Vector3 mousePosition;

		// Log lines (sounds, Debug.Log, sign-in, ads) and the errors written, first of each only.
		public static readonly List<string> Log = new List<string>();
		public static readonly HashSet<string> Errors = new HashSet<string>();
		public static Action<string> Printed;

		internal class Invoke { public MonoBehaviour target; public string method; public double due; public float rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public double wake; public int frame; }

		// Scenes in build order: the index is the order of registration.
		public static void Register(string name, Action build)
		{
			if (!scenes.Any(s => s.name == name))
				scenes.Add((name, build));
		}

		// A fresh start of the program: nothing of an earlier run is left, then the scene loads.
		public static void Start(string scene)
		{
			objects.ForEach(o => o.kept = false);
			frame = 0;
			invokes.Clear();
			routines.Clear();
			touching.Clear();
			Log.Clear();
			Errors.Clear();
			GoogleGPGS.instance = null;
			AdmobAd.instance = null;
			Load(scene);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Seconds(double seconds) => Frames((int)Math.Round(seconds / deltaTime));

		// Pressed on one frame, released on the next.
		public static void Key(KeyCode key)
		{
			keyDown = key;
			Frame();
			keyDown = null;
			keyUp = key;
			Frame();
			keyUp = null;
		}

		// Touch Began and mouse down on one frame, touch Ended and mouse up on the next; the target
		// (a UI object, or none) is selected.
		public static void Tap(float x, float y, GameObject target)
		{
			mousePosition = new Vector3(x, y, 0);
			EventSystem.current.currentSelectedGameObject = target;
			touch = TouchPhase.Began;
			Frame();
			touch = TouchPhase.Ended;
			Frame();
			touch = null;
		}

		// Selects an active object, invokes its Button's onClick when interactable, sends OnMouseDown
		// to its scripts, then runs a frame. False when no such object is shown.
		public static bool Click(string name)
		{
			GameObject target = Find(name);
			if (target == null || !target.activeInHierarchy)
				return false;
			EventSystem.current.currentSelectedGameObject = target;
			Button button = target.GetComponent<Button>();
			try
			{
				if (button != null && button.interactable)
					button.onClick?.Invoke();
			}
			catch (Exception e)
			{
				Error(name, e);
			}
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
				Send(script, "OnMouseDown");
			Frame();
			return true;
		}

		// A scene object by name, a shown one first.
		public static GameObject Find(string name) =>
			objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

		public static IEnumerable<GameObject> Shown => objects.Where(o => o.activeInHierarchy);

		// Keeps an object outside every scene: no messages, not found by tag; Instantiate copies it.
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
			return prefab;
		}

		internal static void Print(string line)
		{
			Log.Add(line);
			Printed?.Invoke(line);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps) => Step(new Routine { owner = owner, steps = steps });

		static void Step(Routine routine)
		{
			try
			{
				if (!routine.steps.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Error(routine.owner.GetType().Name, e);
				return;
			}
			routine.frame = frame;
			routine.wake = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			routines.Add(routine);
		}

		static void Load(string scene)
		{
			pending = null;
			Loads++;
			objects.Where(o => !Kept(o)).ToList().ForEach(Remove);
			EventSystem.current.currentSelectedGameObject = null;
			loaded = scenes.FindIndex(s => s.name == scene);
			scenes[loaded].build();
		}

		static bool Kept(GameObject o) => o.kept || o.transform.parent != null && Kept(o.transform.parent.gameObject);

		static void Remove(GameObject o)
		{
			o.dead = true;
			objects.Remove(o);
			foreach (Transform child in o.transform.children)
				Remove(child.gameObject);
		}

		static List<MonoBehaviour> Scripts() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Frame()
		{
			for (bool woke = true; woke;)
			{
				woke = false;
				foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
				{
					script.awoken = woke = true;
					Send(script, "Awake");
					Send(script, "Main");
				}
				foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
				{
					script.started = woke = true;
					Send(script, "Start");
				}
			}

			foreach (MonoBehaviour script in Scripts().Where(s => s.started))
				if (script.gameObject.activeInHierarchy)
					Send(script, "Update");

			foreach (Invoke invoke in invokes.ToList())
				if (invoke.target.gameObject.dead)
					invokes.Remove(invoke);
				else if (invoke.due <= time + 1e-6 && invokes.Contains(invoke))
				{
					invoke.due += invoke.rate;
					Send(invoke.target, invoke.method);
				}
			foreach (Routine routine in routines.ToList())
				if (routine.owner.gameObject.dead)
					routines.Remove(routine);
				else if (routine.frame < frame && routine.wake <= time + 1e-6)
				{
					routines.Remove(routine);
					Step(routine);
				}

			List<GameObject> shown = Shown.ToList();
			foreach (Rigidbody body in shown.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
				body.transform.position = body.transform.position + body.velocity * deltaTime;
			// Sorted by the near end on z, so each box meets only those that start before it ends.
			var boxes = shown.Select(o => o.GetComponent<Collider>()).Where(c => c != null)
				.Select(c => (c, at: c.transform.position)).OrderBy(b => b.at.z - b.c.size.z / 2).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count && boxes[j].at.z - boxes[j].c.size.z / 2 < boxes[i].at.z + boxes[i].c.size.z / 2; j++)
				{
					(Collider a, Collider b) = (boxes[i].c, boxes[j].c);
					if (Overlap(boxes[i].at, a.size, boxes[j].at, b.size) && now.Add((a, b)) && !touching.Contains((a, b)) && !touching.Contains((b, a)))
						entered.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				if (!a.isTrigger && !b.isTrigger)
					foreach (Transform t in new[] { a.transform, b.transform })
						for (Transform up = t; up != null; up = up.parent)
							if (up.gameObject.GetComponent<Rigidbody>() is Rigidbody body)
								body.velocity = new Vector3(0, 0, 0);
				Tell(a, b);
				Tell(b, a);
			}

			destroyed.ToList().ForEach(Remove);
			destroyed.Clear();
			if (pending != null)
				Load(pending);
			frame++;
		}

		static bool Overlap(Vector3 a, Vector3 sizeA, Vector3 b, Vector3 sizeB) =>
			Math.Abs(a.x - b.x) * 2 < sizeA.x + sizeB.x && Math.Abs(a.y - b.y) * 2 < sizeA.y + sizeB.y && Math.Abs(a.z - b.z) * 2 < sizeA.z + sizeB.z;

		static void Tell(Collider self, Collider other)
		{
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(script, "OnTriggerEnter", other);
		}

		// Messages are found by name whatever their access; one that returns IEnumerator runs as a
		// coroutine.
		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			Type type = script.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
				messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (method?.Invoke(script, args) is IEnumerator steps)
					Run(script, steps);
			}
			catch (TargetInvocationException e)
			{
				Error(type.Name, e.InnerException);
			}
		}

		// As in the engine, the error goes to the error output and the loop goes on; the same error
		// from the same script is written once.
		static void Error(string source, Exception e)
		{
			string line = $"{source}: {e.GetType().Name}: {e.Message}";
			if (Errors.Add(line))
				Console.Error.WriteLine(line);
		}
	}
}
