// Stand-in for the engine's player loop: scenes registered by a host, loaded with their saved field
// values set before Awake, and frames that send Start, FixedUpdate, Update and OnGUI, run invokes
// and coroutines, and destroy at the end of the frame what was destroyed during it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float next, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<GameObject> destroyed = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<Routine> routines = new List<Routine> ();
		// A plug-in's answers, handed over at the next frame, as the engine hands on its messages.
		internal static readonly List<Action> answers = new List<Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)> ();
		internal static bool building;
		internal static object pendingLevel;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		// Where Debug.Log goes; a host or a test may point it elsewhere.
		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }

		public static IReadOnlyList<GameObject> Objects {
			get { return objects; }
		}

		public static void Register (int index, string name, Action build)
		{
			scenes.Add ((index, name, build));
		}

		// Loads a scene now: the old one goes, the builder makes the new one, then Awake and OnEnable run.
		public static void Load (object level)
		{
			var scene = scenes.First (s => level is int i ? s.index == i : s.name == (string)level);
			Unload ();
			Application.loadedLevelName = scene.name;
			building = true;
			scene.build ();
			building = false;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					Activate (go);
		}

		// A prefab is an asset, not a part of the scene: nothing finds it or runs it.
		public static GameObject Prefab (GameObject root)
		{
			var tree = new List<GameObject> ();
			Gather (root, tree);
			objects.RemoveAll (tree.Contains);
			behaviours.RemoveAll (b => tree.Contains (b.gameObject));
			return root;
		}

		public static void PressKey (KeyCode key)
		{
			keys.Add (key);
		}

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (Action answer in answers.ToArray ()) {
				answers.Remove (answer);
				try {
					answer ();
				} catch (Exception e) {
					LogException (e);
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.live && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in behaviours.ToArray ())
					if (b.live && b.started)
						Send (b, message);
			foreach (Invocation i in invokes.ToArray ())
				if (i.next <= Time.time && invokes.Contains (i)) {
					if (i.rate > 0)
						i.next += i.rate;
					else
						invokes.Remove (i);
					Send (i.owner, i.method);
				}
			foreach (Routine r in routines.ToArray ()) {
				routines.Remove (r);
				Resume (r);
			}
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.live && b.started)
					Send (b, "OnGUI");
			EndFrame ();
		}

		static void EndFrame ()
		{
			keys.Clear ();
			var gone = new List<GameObject> ();
			foreach (GameObject go in destroyed)
				if (!go.destroyed) {
					Deactivate (go);
					Gather (go, gone);
					go.transform.parent = null;
				}
			destroyed.Clear ();
			foreach (GameObject go in gone)
				go.destroyed = true;
			objects.RemoveAll (o => o.destroyed);
			behaviours.RemoveAll (b => b.gameObject.destroyed);
			invokes.RemoveAll (i => i.owner.gameObject.destroyed);
			if (pendingLevel != null) {
				object level = pendingLevel;
				pendingLevel = null;
				Load (level);
			}
		}

		// Sends OnApplicationQuit, as the engine does when the player quits.
		public static void Quit ()
		{
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.gameObject.activeInHierarchy)
					Send (b, "OnApplicationQuit");
		}

		// Back to a new start: no scene, time 0, PlayerPrefs read again from their file.
		public static void Reset ()
		{
			Unload ();
			Time.time = 0;
			QuitRequested = false;
			pendingLevel = null;
			keys.Clear ();
			answers.Clear ();
			PlayerPrefs.Reload ();
		}

		static void Unload ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					Deactivate (go);
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear ();
			behaviours.Clear ();
			destroyed.Clear ();
			invokes.Clear ();
			routines.Clear ();
		}

		static void Gather (GameObject go, List<GameObject> into)
		{
			into.Add (go);
			foreach (Transform child in go.transform)
				Gather (child.gameObject, into);
		}

		// Awake on first activation, then OnEnable, for every behaviour that the activation reaches.
		internal static void Activate (GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour b)
					Wake (b);
			foreach (Transform child in go.transform)
				Activate (child.gameObject);
		}

		internal static void Wake (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Send (b, "Awake");
			}
			Refresh (b);
		}

		internal static void Deactivate (GameObject go)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour b && b.live) {
					b.live = false;
					Send (b, "OnDisable");
				}
			foreach (Transform child in go.transform)
				if (child.gameObject.active)
					Deactivate (child.gameObject);
		}

		// OnEnable or OnDisable when a behaviour's enabled state or its object's activity changes.
		internal static void Refresh (MonoBehaviour b)
		{
			bool live = b.enabled && b.gameObject.activeInHierarchy;
			if (live == b.live)
				return;
			b.live = live;
			Send (b, live ? "OnEnable" : "OnDisable");
		}

		// Calls a method by name, public or not, as the engine sends its messages; an exception is
		// logged and the frame goes on.
		internal static object Send (MonoBehaviour b, string message, params object[] args)
		{
			var key = (b.GetType (), message);
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				for (Type t = b.GetType (); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == message && x.GetParameters ().Length == args.Length);
				methods [key] = m;
			}
			if (m == null)
				return null;
			try {
				return m.Invoke (b, args);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
				return null;
			}
		}

		public static void LogException (Exception e)
		{
			string frame = (e.StackTrace ?? string.Empty).Split ('\n') [0].Trim ();
			Debug.Log (e.GetType ().Name + ": " + e.Message + " " + frame);
		}

		internal static void Resume (Routine r)
		{
			if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy)
				return;
			object wait = r.body.Current;
			if (wait is WaitForSeconds && Time.time < r.until || wait is WWW www && !www.isDone) {
				routines.Add (r);
				return;
			}
			try {
				if (!r.body.MoveNext ())
					return;
			} catch (Exception e) {
				LogException (e);
				return;
			}
			if (r.body.Current is WaitForSeconds w)
				r.until = Time.time + w.seconds;
			routines.Add (r);
		}
	}
}
