// Stand-in for the Unity engine (UnityEngine): the player loop that calls the scripts' messages, runs
// their coroutines, destroys objects and loads scenes. Not Unity; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Stand-in only: the host calls Frame once a frame.</summary>
	public static class Engine
	{
		internal const float frameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static int frame;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Pending> destroys = new List<Pending>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; public int frame; }
		class Pending { public Object target; public float delay; }

		/// <summary>Start, FixedUpdate and the physics step (not while time stands), Update, the host's UI
		/// action, coroutines, LateUpdate, pending destroys, then a pending scene load.</summary>
		public static void Frame(Action duringUpdate = null)
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			StartAll();
			if (Time.deltaTime != 0)
			{
				Each("FixedUpdate");
				Physics2D.Step();
			}
			Each("Update");
			if (duringUpdate != null)
				try { duringUpdate(); } catch (Exception e) { Report(e); }
			RunRoutines();
			Each("LateUpdate");
			foreach (var p in destroys.ToArray())
			{
				if (p.delay > 0) { p.delay -= Time.deltaTime; continue; }
				destroys.Remove(p);
				if (p.target is GameObject) Kill((GameObject)p.target);
				else p.target.destroyed = true;
			}
			Sweep();
			SceneManager.LoadPending();
		}

		internal static void Reset()
		{
			objects.Clear();
			routines.Clear();
			destroys.Clear();
			Physics2D.Forget();
			PlayerPrefs.Forget();
			Input.SetFrame(new string[0], new Dictionary<string, float>());
			Time.timeScale = 1;
			Application.quitRequested = false;
		}

		internal static List<GameObject> Live() { return objects.FindAll(o => o.live); }

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var o in objects.ToArray())
				foreach (var c in o.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.live; }

		static void StartAll()
		{
			List<MonoBehaviour> due;
			while ((due = Behaviours().FindAll(b => !b.started && Running(b))).Count > 0)
				foreach (var b in due)
					if (!b.started && Running(b))
					{
						b.started = true;
						Send(b, "Start", null);
					}
		}

		static void Each(string message)
		{
			foreach (var b in Behaviours())
				if (b.started && Running(b)) Send(b, message, null);
		}

		/// <summary>OnEnable and OnDisable for behaviours that became live or stopped being live.</summary>
		internal static void Changed()
		{
			if (building) return;
			foreach (var b in Behaviours())
			{
				bool now = Running(b);
				if (now == b.wasLive) continue;
				b.wasLive = now;
				Send(b, now ? "OnEnable" : "OnDisable", null);
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue(type.FullName + "." + name, out found)) return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name) { found = m; break; }
			return methods[type.FullName + "." + name] = found;
		}

		/// <summary>Calls the message if the behaviour has it; its exception goes to the caller.</summary>
		internal static void Invoke(MonoBehaviour b, string name, object parameter)
		{
			var m = Method(b.GetType(), name);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { parameter }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		/// <summary>Calls the message; an exception is printed and the frame goes on.</summary>
		internal static void Send(MonoBehaviour b, string name, object parameter)
		{
			try { Invoke(b, name, parameter); } catch (Exception e) { Report(e); }
		}

		/// <summary>Sends the message to every MonoBehaviour of the object, disabled ones too.</summary>
		internal static void Send(GameObject o, string name, object parameter)
		{
			foreach (var c in o.components.ToArray())
				if (c is MonoBehaviour) Send((MonoBehaviour)c, name, parameter);
		}

		/// <summary>Printed as Unity's console shows it: the type, the message and the script method it
		/// was thrown in.</summary>
		public static void Report(Exception e)
		{
			string at = "";
			foreach (var f in new StackTrace(e).GetFrames())
			{
				var type = f.GetMethod().DeclaringType;
				if (type == null || type.Namespace != null) continue;
				at = "\n  at " + type + "." + f.GetMethod().Name + " ()";
				break;
			}
			Console.WriteLine(e.GetType().Name + ": " + e.Message + at);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			if (Step(routine)) routines.Add(routine);
		}

		static bool Step(Routine r)
		{
			try { if (!r.body.MoveNext()) return false; }
			catch (Exception e) { Report(e); return false; }
			var wait = r.body.Current as WaitForSeconds;
			r.wait = wait == null ? 0 : wait.seconds;
			r.frame = frame;
			return true;
		}

		/// <summary>A routine waits from the frame after its yield: a null for one frame, WaitForSeconds for
		/// that much scaled time. Routines of destroyed or inactive objects stop.</summary>
		static void RunRoutines()
		{
			foreach (var r in routines.ToArray())
			{
				if (r.frame == frame) continue;
				if (r.owner.destroyed || !r.owner.gameObject.live) { routines.Remove(r); continue; }
				r.wait -= Time.deltaTime;
				if (r.wait <= 0 && !Step(r)) routines.Remove(r);
			}
		}

		internal static void Destroy(Object target, float delay)
		{
			if (target != null) destroys.Add(new Pending { target = target, delay = delay });
		}

		internal static void Kill(GameObject o)
		{
			o.destroyed = true;
			foreach (var c in o.components) c.destroyed = true;
			foreach (var child in o.transform.children) Kill(child.gameObject);
		}

		/// <summary>Destroyed behaviours get OnDisable, then leave the scene.</summary>
		internal static void Sweep()
		{
			Changed();
			foreach (var o in objects)
			{
				o.components.RemoveAll(c => c.destroyed);
				if (o.destroyed && o.transform.parentT != null) o.transform.parentT.children.Remove(o.transform);
			}
			objects.RemoveAll(o => o.destroyed);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Stand-in only: the build's scenes, which the host gives by name and builds by index.</summary>
	public static class SceneManager
	{
		static string[] names = new string[0];
		static Action<int> build;
		internal static int loaded = -1, pending = -1;

		/// <summary>Starts afresh: no objects, prefs read again from their file, then scene 0 is loaded.</summary>
		public static void Run(string[] sceneNames, Action<int> buildScene)
		{
			Engine.Reset();
			names = sceneNames;
			build = buildScene;
			pending = 0;
			LoadPending();
		}

		internal static int IndexOf(string name) { return System.Array.IndexOf(names, name); }

		/// <summary>Every object not kept by DontDestroyOnLoad goes, then the host builds the scene.</summary>
		internal static void LoadPending()
		{
			if (pending < 0) return;
			loaded = pending;
			pending = -1;
			foreach (var o in Engine.objects.ToArray())
				if (!o.root.keep && !o.root.isPrefab) Engine.Kill(o);
			Engine.Sweep();
			Time.timeSinceLevelLoad = 0;
			Engine.building = true;
			try { build(loaded); }
			finally { Engine.building = false; }
			Engine.Changed();
		}
	}
}
