// Stand-in for the Unity engine: the frame loop and the host's part. The host (the example or a
// test) builds the objects a scene would hold, makes prefabs, holds inputs, runs frames and sends
// contacts, visibility and animation events with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		internal static readonly List<string> levels = new List<string>();
		internal static string loading;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		static double now;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double time;
		}

		// Called with the scene's name when a scene loads, to build it.
		public static Action<string> SceneLoaded;

		// An object kept out of the scene, for Instantiate to copy.
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			destroying.Clear();
			routines.Clear();
			levels.Clear();
			loading = null;
			Application.loadedLevelName = "";
			Time.timeScale = 1;
			Input.ReleaseAll();
			Input.NextFrame();
			Input.NextFrame();
		}

		static void Frame()
		{
			frame++;
			Input.NextFrame();
			Time.unscaledDeltaTime = 0.02f;
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			bool running = Time.timeScale != 0;
			// Each phase runs for every behaviour before the next: Start, FixedUpdate (not while
			// time is stopped), Update; one made during a phase starts next frame.
			Phase(mb => { if (!mb.started) { mb.started = true; Call(mb, "Start"); } });
			if (running) Phase(mb => { if (mb.started) Call(mb, "FixedUpdate"); });
			Phase(mb => { if (mb.started) Call(mb, "Update"); });
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || r.owner.gameObject.destroyed) routines.Remove(r);
				else if (frame >= r.frame && now + 1e-6 >= r.time) Step(r);
			}
			foreach (Object o in destroying.ToArray())
			{
				if (o is GameObject go) Kill(go);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			destroying.Clear();
			if (loading != null) Load();
		}

		static void Phase(Action<MonoBehaviour> run)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && Live(go)) run(mb);
		}

		static void Load()
		{
			string name = loading;
			loading = null;
			foreach (GameObject go in objects.ToArray())
				if (!Root(go).prefab) Kill(go);
			if (!levels.Contains(name)) levels.Add(name);
			Application.loadedLevelName = name;
			SceneLoaded?.Invoke(name);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform) Kill(child.gameObject);
			go.destroyed = go.transform.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		static GameObject Root(GameObject go)
		{
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			return go;
		}

		internal static bool InScene(GameObject go) { return !go.destroyed && !Root(go).prefab; }
		internal static bool Live(GameObject go) { return InScene(go) && go.activeInHierarchy; }

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Invoke(m, mb, null);
		}

		// Calls the named method on every component that has it; inactive objects get no messages.
		internal static void Send(GameObject go, string name, bool hasValue, object value)
		{
			if (!Live(go)) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo m = Find(c.GetType(), name);
				if (m == null) continue;
				ParameterInfo[] p = m.GetParameters();
				object arg = hasValue ? value : (p.Length == 1 && p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null);
				Invoke(m, c, p.Length == 0 ? null : new[] { arg });
				received = true;
			}
			if (!received) Debug.Log("SendMessage " + name + " has no receiver!");
		}

		// Runs the coroutine at once up to its first yield.
		internal static void StartCoroutine(MonoBehaviour owner, string name)
		{
			var r = new Routine { owner = owner, steps = (IEnumerator)Invoke(Find(owner.GetType(), name), owner, null) };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.steps.MoveNext()) { routines.Remove(r); return; }
			r.frame = frame + 1;
			r.time = r.steps.Current is WaitForSeconds w ? now + w.seconds : 0;
		}
	}
}
