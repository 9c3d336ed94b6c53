// The host: does the engine's part for the game's scripts. It loads scene 0 and runs frames in real
// time while it reads a user's taps as lines from standard input:
//   Class.Method [args]    a public method of the game's component in the scene, or a static one
//   type OBJECT TEXT       sets a UIInput          click OBJECT        raises its onClick
//   swipe OBJECT DIRECTION swipes from over it     key KEYCODE         presses a key for one frame
//   wait SECONDS           lets time pass          show                prints the labels
// After each line it prints the scene and every active label. End of input quits.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	static readonly Assembly game = typeof(Contoller).Assembly;

	public static void Main ()
	{
		var lines = new BlockingCollection<string> ();
		new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null)
				lines.Add (line);
			lines.CompleteAdding ();
		}) { IsBackground = true }.Start ();

		Scenes.Register ();
		Host.Load (0);
		var clock = Stopwatch.StartNew ();
		double last = 0, waitUntil = 0;
		bool waiting = false;
		while (true) {
			double now = clock.Elapsed.TotalSeconds;
			string scene = Application.loadedLevelName;
			Host.Frame ((float)(now - last));
			last = now;
			// A scene that has just loaded shows after its first frame, when Start has run.
			if (scene != Application.loadedLevelName)
				continue;
			if (waiting && now >= waitUntil) {
				waiting = false;
				Show ();
			}
			if (Host.QuitRequested)
				break;
			if (!waiting && lines.TryTake (out string command)) {
				Console.WriteLine ("> " + command);
				// What the line did shows after the next frame, or after the wait.
				waitUntil = now + Run (command.Trim ());
				waiting = true;
			} else if (!waiting && lines.IsCompleted)
				break;
			Thread.Sleep (15);
		}
		Host.Quit ();
	}

	// Runs one line; returns the seconds to wait before the next.
	static double Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return 0;
		try {
			switch (words [0]) {
			case "wait":
				return double.Parse (words [1]);
			case "show":
				return 0;
			case "key":
				Host.PressKey (Enum.Parse<KeyCode> (words [1]));
				return 0;
			case "type":
				Find (words [1]).GetComponent<UIInput> ().value = string.Join (" ", words.Skip (2));
				return 0;
			case "click":
				GameObject button = Find (words [1]);
				button.GetComponent<UIEventListener> ().onClick (button);
				return 0;
			case "swipe":
				Rect area = Find (words [1]).GetComponent<Collider> ().screenRect;
				FingerGestures.RaiseFingerSwipe (new Vector2 (area.x + area.width / 2, area.y + area.height / 2), Enum.Parse<FingerGestures.SwipeDirection> (words [2], true));
				return 0;
			}
			Call (words);
		} catch (TargetInvocationException e) {
			Host.LogException (e.InnerException);
		} catch (Exception e) {
			Console.WriteLine ("cannot run \"" + line + "\": " + e.Message);
		}
		return 0;
	}

	static GameObject Find (string name)
	{
		GameObject go = GameObject.Find (name);
		if (go == null)
			throw new ArgumentException ("no active object " + name);
		return go;
	}

	// Class.Method args: the game's classes only, never a stand-in.
	static void Call (string[] words)
	{
		string[] name = words [0].Split ('.');
		Type type = game.GetType (name [0]) ?? game.GetTypes ().First (t => t.Name == name [0]);
		MethodInfo method = type.GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.First (m => m.Name == name [1] && m.GetParameters ().Length == words.Length - 1);
		object target = null;
		if (!method.IsStatic) {
			MethodInfo get = typeof(GameObject).GetMethod ("GetComponent").MakeGenericMethod (type);
			target = Host.Objects.Where (go => go.activeInHierarchy).Select (go => get.Invoke (go, null)).FirstOrDefault (c => c != null);
			if (target == null)
				throw new ArgumentException ("no active " + type.Name + " in the scene");
		}
		object[] args = method.GetParameters ().Select ((p, i) => Convert.ChangeType (words [i + 1], p.ParameterType)).ToArray ();
		object result = method.Invoke (target, args);
		if (method.ReturnType != typeof(void))
			Console.WriteLine ("= " + result);
	}

	static void Show ()
	{
		Console.WriteLine ("[scene " + Application.loadedLevelName + "]");
		foreach (GameObject go in Host.Objects)
			if (go.activeInHierarchy && go.transform.localScale.x != 0 && go.GetComponent<UILabel> () != null)
				Console.WriteLine ("  " + go.name + ": " + go.GetComponent<UILabel> ().text);
	}
}
