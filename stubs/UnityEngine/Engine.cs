// Stand-in of the Unity player loop: the host's side of the headless engine. It builds scenes from
// registered builders, wakes objects, sends messages, runs frames, coroutines and invokes, and keeps
// the errors a script logged so that a test can fail on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<string> additive = new List<string>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static string toLoad;
		internal static int frame;
		internal static bool building;

		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<string> Errors = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static bool Quitting;
		public static string SceneName;
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Log(string line) { Output(line); }
		public static void LogError(string line) { Errors.Add(line); Output(line); }

		// Unloads everything, then builds the scene at once (the host's start).
		public static void LoadScene(string name)
		{
			Unload();
			Build(name);
		}

		public static void Reset()
		{
			Unload();
			Errors.Clear();
			toLoad = null; additive.Clear(); Quitting = false;
			Time.timeScale = 1; Time.time = 0;
			Physics2D.ignored.Clear();
		}

		static void Unload()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
		}

		static void Build(string name)
		{
			Action builder;
			if (!Scenes.TryGetValue(name, out builder)) { LogError("Scene '" + name + "' couldn't be loaded: it is not registered."); return; }
			Log("[scene] " + name);
			SceneName = name;
			int first = objects.Count;
			building = true;
			try { builder(); }
			finally { building = false; }
			// Fields are wired: now wake the new objects, in the order they were made.
			foreach (GameObject g in objects.GetRange(first, objects.Count - first).ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) Wake(c);
		}

		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (building || b == null || b.awoken || c.destroyed) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		static void Tree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.children) if (c.gameObject.activeSelf) Tree(c, list);
		}

		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			if (building) return;
			List<GameObject> tree = new List<GameObject>();
			Tree(g.transform, tree);
			foreach (GameObject o in tree)
				foreach (Component c in o.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || c.destroyed) continue;
					if (nowActive) { if (!b.awoken) Wake(b); else if (b.enabled) Call(b, "OnEnable"); }
					else
					{
						if (b.awoken && b.enabled) Call(b, "OnDisable");
						StopAll(b);
					}
				}
		}

		static MethodInfo Find(Type t, string name, int argc)
		{
			string key = t.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type s = t; s != null && s != typeof(MonoBehaviour); s = s.BaseType)
					foreach (MethodInfo m in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name) list.Add(m);
				methods[key] = found = list.ToArray();
			}
			foreach (MethodInfo m in found) if (m.GetParameters().Length == argc) return m;
			foreach (MethodInfo m in found) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		// The method a message of that name and argument count reaches on the component, if any.
		public static MethodInfo Method(Component c, string name, int argc) { return Find(c.GetType(), name, argc); }

		// Calls a message on one component; a coroutine method is started. An exception is logged, as Unity does.
		public static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] a = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) a[i] = Convert(args[i], ps[i].ParameterType);
			object result;
			try { result = m.Invoke(c, a); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (result is IEnumerator && c is MonoBehaviour) return Start((MonoBehaviour)c, (IEnumerator)result, name);
			return result;
		}

		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (v is IConvertible) return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
			return v;
		}

		// SendMessage: every component of an active object that has the method gets it.
		public static bool Send(GameObject g, string name, object[] args, bool requireReceiver = true)
		{
			bool found = false;
			if (g != null && g.activeInHierarchy)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && Find(c.GetType(), name, args.Length) != null) { found = true; Call(c, name, args); }
			if (!found && requireReceiver) LogError("SendMessage " + name + " has no receiver!");
			return found;
		}

		internal static Coroutine StartByName(MonoBehaviour owner, string name, object[] args)
		{
			MethodInfo m = Find(owner.GetType(), name, args.Length);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			return Call(owner, name, args) as Coroutine;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || co.done) { co.done = true; return; }
			object y = co.routine.Current;
			co.frame = frame; co.eof = y is WaitForEndOfFrame;
			co.until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : -1;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner && co.name == name) co.done = true;
		}

		static void StopAll(Behaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
		}

		internal static IEnumerator Repeat(MonoBehaviour owner, string name, float time, float rate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Call(owner, name);
				yield return new WaitForSeconds(rate);
			}
		}

		internal static void Destroy(Object o) { if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o); }

		/// <summary>
		/// No OnDestroy message is sent here, neither for a single destroy nor when a scene is
		/// unloaded, unlike Unity, which sends OnDestroy to scripts whose object had been active.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				if (g.activeInHierarchy) ActivationChanged(g, false);
				foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in g.components) { c.destroyed = true; if (c is Behaviour) StopAll((Behaviour)c); }
				g.destroyed = true;
				objects.Remove(g);
				return;
			}
			Component comp = (Component)o;
			Behaviour b = comp as Behaviour;
			if (b != null && b.awoken && b.enabled && comp.gameObject.activeInHierarchy) Call(b, "OnDisable");
			if (b != null) StopAll(b);
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		static IEnumerable<Behaviour> Live()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
					{
						Behaviour b = c as Behaviour;
						if (b != null && b.awoken && b.enabled && !b.destroyed && g.activeInHierarchy) yield return b;
					}
		}

		// One frame: Start, physics, Update, coroutines, end of frame, destroys, then a pending scene load.
		public static void Frame(float dt)
		{
			// A frame sends only Start and Update; Unity also sends FixedUpdate on its physics
			// steps and LateUpdate after Update, and this loop sends neither.
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (Behaviour b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
			// Bodies move once per frame by the frame's scaled deltaTime, unlike Unity, whose
			// physics runs on a fixed timestep that can step zero or several times in one frame.
			foreach (Behaviour b in Live()) if (b is Rigidbody2D) ((Rigidbody2D)b).Step(Time.deltaTime);
			foreach (Behaviour b in Live()) if (b.started) Call(b, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && !co.eof && co.frame < frame && Time.time >= co.until) Advance(co);
			foreach (Coroutine co in coroutines.ToArray()) if (!co.done && co.eof && co.frame <= frame) Advance(co);
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			coroutines.RemoveAll(c => c.done);
			if (toLoad != null) { string n = toLoad; toLoad = null; additive.Clear(); LoadScene(n); }
			foreach (string n in additive.ToArray()) { additive.Remove(n); Build(n); }
			PlayerPrefs.Flush();
		}

		// Runs the game for that many seconds of real time at a fixed frame rate.
		public static void Run(float seconds, int fps = 30)
		{
			for (int i = 0; i < Math.Round(seconds * fps) && !Quitting; i++) Frame(1f / fps);
		}

		internal static void Load(string name) { toLoad = name; }
		internal static void LoadAdditive(string name) { additive.Add(name); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool done, eof;
		internal int frame;
		internal double until;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
