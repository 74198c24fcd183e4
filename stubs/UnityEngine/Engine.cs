// Stand-in for the Unity engine (written from the game's calls, not Unity's code): the scene and the player loop.
// The host builds a scene, calls Load() once it is wired, then Frame() for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		public static string levelToLoad;
		internal static bool loaded;
		internal static double clock;
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static double fixedClock;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double next;
			public float rate;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		// Ends the scene: every object is destroyed (OnDestroy sent), the loop and the clock start again.
		public static void Clear()
		{
			foreach (GameObject g in objects.ToList())
			{
				Kill(g);
			}
			objects.Clear();
			resources.Clear();
			invokes.Clear();
			routines.Clear();
			touching.Clear();
			destroyQueue.Clear();
			levelToLoad = null;
			loaded = false;
			// Unity keeps Time.time, Time.frameCount and Time.timeScale across scene loads; this
			// stub resets all three on every Clear.
			clock = fixedClock = 0;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			// Random restarts from seed 0, so every build repeats the same numbers, unlike Unity,
			// which does not reseed on a scene load.
			Random.rng = new System.Random(0);
		}

		// Takes a host-built object out of the scene: a prefab to instantiate.
		public static GameObject Prefab(GameObject g)
		{
			foreach (GameObject t in g.Tree())
			{
				t.inScene = false;
				objects.Remove(t);
			}
			return g;
		}

		// The scene is wired: every active object wakes, as at a scene load.
		public static void Load()
		{
			loaded = true;
			foreach (GameObject g in objects.ToList())
			{
				if (g.activeInHierarchy && !g.destroyed)
				{
					g.components.OfType<MonoBehaviour>().ToList().ForEach(Wake);
				}
			}
		}

		public static void Frame(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			while (fixedClock + Time.fixedDeltaTime <= clock + 1e-6)
			{
				fixedClock += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours())
				{
					Send(b, "FixedUpdate");
				}
				StepPhysics(Time.fixedDeltaTime);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
			{
				Send(b, "Update");
			}
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (r.frame < Time.frameCount && clock >= r.until - 1e-6)
				{
					Advance(r);
				}
			}
			foreach (Invocation i in invokes.ToList())
			{
				for (; !i.owner.destroyed && clock >= i.next - 1e-6; i.next += i.rate)
				{
					Send(i.owner, i.method);
				}
			}
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (Object o in destroyQueue.ToList())
			{
				Kill(o);
			}
			destroyQueue.Clear();
		}

		static void Kill(Object o)
		{
			var g = o as GameObject;
			var c = o as Component;
			if (g != null)
			{
				foreach (GameObject t in g.Tree().ToList())
				{
					t.destroyed = true;
					t.components.ForEach(Gone);
					objects.Remove(t);
				}
				g.transform.SetParent(null);
			}
			else if (c != null)
			{
				Gone(c);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// A component is gone: a behaviour that woke hears OnDestroy first, once.
		static void Gone(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null && b.awoken && !b.destroyed)
			{
				Send(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
		}

		static void StepPhysics(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.Step(dt);
			}
			// Only box colliders take part, and they are tested as boxes. Other collider shapes
			// never report triggers in this stub, unlike Unity.
			BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Length; i++)
			{
				for (int j = i + 1; j < boxes.Length; j++)
				{
					// Unity sends trigger messages only when one of the pair has a Rigidbody; this
					// stub reports any overlapping pair where one box is a trigger.
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
					{
						now.Add((boxes[i], boxes[j]));
					}
				}
			}
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList())
			{
				Tell(p.Item1, p.Item2, "OnTriggerEnter");
			}
			// A pair that ends because one of them is gone or switched off ends without a message.
			foreach (var p in touching.Where(p => !now.Contains(p) && boxes.Contains(p.Item1) && boxes.Contains(p.Item2)).ToList())
			{
				Tell(p.Item1, p.Item2, "OnTriggerExit");
			}
			touching = now;
		}

		// Trigger messages reach every behaviour of both objects, disabled ones too.
		static void Tell(Collider a, Collider b, string message)
		{
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Send(m, message, b);
			}
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Send(m, message, a);
			}
		}

		internal static void Register(GameObject g)
		{
			foreach (GameObject t in g.Tree())
			{
				t.inScene = true;
				objects.Add(t);
			}
		}

		// An object became active in the hierarchy: its behaviours wake, or are enabled again.
		internal static void Activated(GameObject g)
		{
			if (!loaded || !g.inScene)
			{
				return;
			}
			foreach (GameObject t in g.Tree().Where(t => t.activeInHierarchy).ToList())
			{
				foreach (MonoBehaviour b in t.components.OfType<MonoBehaviour>().ToList())
				{
					if (!b.awoken)
					{
						Wake(b);
					}
					else if (b.enabled)
					{
						Send(b, "OnEnable");
					}
				}
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (loaded && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
				if (b.enabled)
				{
					Send(b, "OnEnable");
				}
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				}
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] f;
			if (!fields.TryGetValue(type, out f))
			{
				var all = new List<FieldInfo>();
				for (Type t = type; t != null; t = t.BaseType)
				{
					all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				}
				fields[type] = f = all.ToArray();
			}
			return f;
		}

		// Sends a message as Unity does: an exception in a script is logged and the loop goes on.
		internal static void Send(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m == null)
			{
				return;
			}
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator)
				{
					StartCoroutine(b, (IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + b.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception in " + r.owner.GetType().Name + " coroutine: " + e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.until = clock + (wait != null ? wait.seconds : 0);
			r.frame = Time.frameCount;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;

		public static float time
		{
			get { return (float)Engine.clock; }
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
