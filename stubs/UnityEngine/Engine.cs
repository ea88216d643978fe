// Stand-in for the game engine's player loop (not part of the engine's API): it builds scenes
// through the builder the start registers, runs frames, passes messages and runs coroutines and
// invokes. The start drives it with Frame(), and reads Objects, log and draws to show the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invoke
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
			public double wake;
			public int frame;
		}

		public const float frameTime = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Component> waking = new List<Component>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		internal static double now;
		static int frame;
		internal static string pendingLevel;

		/// <summary>Builds the named scene's objects, as the engine's scene loader would.</summary>
		public static Action<string> sceneBuilder;
		public static string loadedLevel;
		public static bool quit;
		/// <summary>Every line logged since the last Reset; printed as it comes when echo is on.</summary>
		public static readonly List<string> log = new List<string>();
		public static bool echo;
		/// <summary>What the GUI drew in the last frame: texture, place and alpha.</summary>
		public static readonly List<string> draws = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Destroys the scene and forgets time, input, saved keys and the log.</summary>
		public static void Reset()
		{
			Unload();
			now = 0;
			frame = 0;
			Time.time = 0;
			pendingLevel = null;
			loadedLevel = null;
			quit = false;
			log.Clear();
			draws.Clear();
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Application.platform = RuntimePlatform.WindowsPlayer;
		}

		internal static void Log(string line)
		{
			log.Add(line);
			if (echo) System.Console.WriteLine(line);
		}

		internal static void Added(Component c)
		{
			if (building) waking.Add(c);
			else Call(c, "Awake", null);
		}

		internal static void Remove(Component c)
		{
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void Unload()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			Physics.Clear();
		}

		static void Load(string name)
		{
			Unload();
			loadedLevel = name;
			building = true;
			try
			{
				sceneBuilder(name);
			}
			finally
			{
				building = false;
			}
			Component[] wake = waking.ToArray();
			waking.Clear();
			foreach (Component c in wake) Call(c, "Awake", null);
		}

		/// <summary>One frame of 1/60 s: physics, Start/Update, coroutines, invokes, LateUpdate,
		/// OnGUI, then a level load that was asked for.</summary>
		public static void Frame()
		{
			frame++;
			now += frameTime;
			Time.deltaTime = frameTime;
			Time.time = (float)now;
			draws.Clear();
			Physics.Step(frameTime);
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
			{
				if (!b.started && Running(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in live) Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed) routines.Remove(r);
				else if (Running(r.owner) && frame > r.frame && now >= r.wake - 1e-6 && !Step(r)) routines.Remove(r);
			}
			foreach (Invoke i in invokes.ToArray())
			{
				if (i.owner.destroyed) invokes.Remove(i);
				else if (now >= i.next - 1e-6)
				{
					i.next += i.rate;
					Call(i.owner, i.method, null);
				}
			}
			foreach (MonoBehaviour b in live) Call(b, "LateUpdate", null);
			foreach (MonoBehaviour b in live) Call(b, "OnGUI", null);
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Running(Component c) { return !c.destroyed && c.gameObject.active; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			r.frame = frame;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = now + (wait != null ? wait.seconds : 0);
			return true;
		}

		/// <summary>SendMessage: every component of an active object that has the method, public
		/// or not, gets the call.</summary>
		internal static void Send(GameObject go, string name, object arg, bool requireReceiver)
		{
			if (!Running(go.transform)) return;
			bool found = false;
			foreach (Component c in go.components.ToArray())
				found |= Call(c, name, arg);
			if (!found && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		/// <summary>Calls the named method if the component has one and its object is active (Awake
		/// runs either way); a method that returns an IEnumerator is started as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null || !(Running(c) || name == "Awake")) return m != null;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				object result = m.Invoke(c, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
				if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			return type.IsInstanceOfType(arg) ? arg : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = found;
			return found;
		}
	}
}
