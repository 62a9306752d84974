// A stand-in for the Unity engine, not Unity: the player loop that the host program drives a frame
// at a time, scripts, timers, level loading and the small services the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The host's side: what builds level 0, and whether Application.Quit was called.
		public static Action scene;
		public static bool quit;
		internal static bool loadLevel;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(Object obj, float at)> removals = new List<(Object, float)> ();
		internal static List<(MonoBehaviour owner, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();
		static int frames;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		// Removes every object and builds level 0 again.
		public static void Load ()
		{
			objects.ToList ().ForEach (Remove);
			removals.Clear ();
			invokes.Clear ();
			routines.Clear ();
			scene ();
		}

		public static void Frame ()
		{
			List<MonoBehaviour> fresh = Behaviours ().FindAll (b => !b.started);
			fresh.ForEach (b => Call (b, "Awake"));
			fresh.ForEach (b => {
				b.started = true;
				Call (b, "Start");
			});
			Behaviours ().ForEach (b => Call (b, "FixedUpdate"));
			Behaviours ().ForEach (b => Call (b, "Update"));
			for (int i = 0; i < invokes.Count; i++) {
				var invoke = invokes [i];
				if (invoke.owner && Time.time >= invoke.at) {
					invokes [i] = (invoke.owner, invoke.method, invoke.at + invoke.rate, invoke.rate);
					Call (invoke.owner, invoke.method);
				}
			}
			foreach (var routine in routines.ToArray ())
				if (Time.time >= routine.at) {
					routines.Remove (routine);
					Step (routine.owner, routine.routine);
				}
			GUI.Frame (Behaviours ());
			foreach (var removal in removals.FindAll (r => r.at <= Time.time)) {
				removals.Remove (removal);
				Remove (removal.obj);
			}
			if (loadLevel) {
				loadLevel = false;
				Load ();
			}
			Input.EndFrame ();
			Time.time = ++frames * Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		static void Remove (Object obj)
		{
			obj.removed = true;
			if (obj is GameObject o) {
				objects.Remove (o);
				o.components.ForEach (c => c.removed = true);
			} else if (obj is Component c)
				c.gameObject.components.Remove (c);
		}

		// Calls a script's method by name, private ones too; a missing method is not called.
		internal static object Call (object target, string name, params object[] args)
		{
			var key = (target.GetType (), name);
			if (!methods.TryGetValue (key, out MethodInfo method))
				methods [key] = method = target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs a coroutine to its next yield and schedules the rest.
		internal static void Step (MonoBehaviour owner, IEnumerator routine)
		{
			if (owner && routine.MoveNext ())
				routines.Add ((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.invokes.Add ((this, methodName, Time.time + time, repeatRate));

		public void StartCoroutine (string methodName, object value) => Engine.Step (this, (IEnumerator)Engine.Call (this, methodName, value));
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
	}

	public static class Application
	{
		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) => Engine.loadLevel = true;

		public static void Quit () => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Resources
	{
		// Resources/<path>.mat beside the program gives a material of that name.
		public static Object Load (string path, Type systemTypeInstance) =>
			File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".mat")) ? new Material (path) : null;
	}
}
