using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the game in this process as Player/ does, with its scenes, on frames of simulated time; the
// two servers of stubs/Server run here too, and a second player runs as a Player/ process.
public static class Play
{
	public static readonly List<string> Log = new List<string> ();
	public static readonly Server.WebService Web;
	static Server.WarpServer warp;
	public static string Dir, App42;

	static Play ()
	{
		string users = Path.Combine (Path.GetTempPath (), "slot-tests-users.json");
		File.WriteAllText (users, "[{\"uname\":\"carol\",\"user_score\":\"800\"},{\"uname\":\"bob\",\"user_score\":3400},{\"uname\":\"alice\",\"user_score\":1200}]");
		Web = new Server.WebService (users);
		Environment.SetEnvironmentVariable ("HTTP_PROXY", "http://127.0.0.1:" + Web.Start (0));
		Scenes.Register ();
		Host.Output = line => {
			lock (Log)
				Log.Add (line);
		};
	}

	public static string UserFile (string id, string first, string friendId, string friend)
	{
		string file = Path.Combine (Dir, first + ".json");
		File.WriteAllText (file, "{\"id\":\"" + id + "\",\"name\":\"" + first + " Doe\",\"first_name\":\"" + first + "\",\"email\":\"" + first.ToLower () + "@mail.example\",\"friends\":[{\"id\":\"" + friendId + "\",\"name\":\"" + friend + "\"}]}");
		return file;
	}

	// A new install (newData): its own PlayerPrefs file, a new App42 folder and AppWarp server, and
	// a signed-in user, Alice, friend of Bob; else the same install started again.
	public static void Start (object scene, Action prefs = null, bool newData = true)
	{
		if (newData) {
			Dir = Path.Combine (Path.GetTempPath (), "slot-tests", Guid.NewGuid ().ToString ("N"));
			App42 = Path.Combine (Dir, "app42");
			Directory.CreateDirectory (App42);
			Environment.SetEnvironmentVariable ("APP42_DATA", App42);
			Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Dir, "alice.prefs"));
			Environment.SetEnvironmentVariable ("FACEBOOK_USER_FILE", UserFile ("1001", "Alice", "1002", "Bob Doe"));
			if (warp != null)
				warp.Stop ();
			warp = new Server.WarpServer ();
			Environment.SetEnvironmentVariable ("APPWARP_SERVER", "127.0.0.1:" + warp.Start (0));
		}
		Host.Reset ();
		lock (Log)
			Log.Clear ();
		if (prefs != null)
			prefs ();
		Host.Load (scene);
	}

	// Frames of 0.1 s of game time.
	public static void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f)
			Host.Frame (0.1f);
	}

	// Frames until done, for what waits on a server or another player: game time runs speed times
	// as fast as real time.
	public static void Until (Func<bool> done, float realSeconds = 20, float speed = 10)
	{
		var clock = Stopwatch.StartNew ();
		double last = 0;
		while (!done () && clock.Elapsed.TotalSeconds < realSeconds) {
			Thread.Sleep (10);
			double now = clock.Elapsed.TotalSeconds;
			Host.Frame ((float)((now - last) * speed));
			last = now;
		}
		Assert.True (done (), "timed out; log:\n" + string.Join ("\n", Logged ()));
	}

	public static string[] Logged ()
	{
		lock (Log)
			return Log.ToArray ();
	}

	public static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	public static string Text (string name)
	{
		return Find (name).GetComponent<UILabel> ().text;
	}

	public static void Click (string name)
	{
		GameObject go = Find (name);
		go.GetComponent<UIEventListener> ().onClick (go);
	}

	// Another player: Player/ started with its own files (Bob, friend of Alice) and these lines.
	public static Process Spawn (string lines)
	{
		string player = Path.Combine (Path.GetDirectoryName (typeof(Scenes).Assembly.Location), "Player.dll");
		var info = new ProcessStartInfo ("dotnet", player) { RedirectStandardInput = true, RedirectStandardOutput = true };
		info.Environment ["PLAYERPREFS_FILE"] = Path.Combine (Dir, "bob.prefs");
		info.Environment ["FACEBOOK_USER_FILE"] = UserFile ("1002", "Bob", "1001", "Alice Doe");
		Process p = Process.Start (info);
		var output = new StringBuilder ();
		p.OutputDataReceived += (s, e) => {
			lock (output)
				output.AppendLine (e.Data);
		};
		p.BeginOutputReadLine ();
		p.StandardInput.Write (lines);
		p.StandardInput.Close ();
		outputs [p] = output;
		return p;
	}

	static readonly Dictionary<Process, StringBuilder> outputs = new Dictionary<Process, StringBuilder> ();

	public static string Output (Process p)
	{
		lock (outputs [p])
			return outputs [p].ToString ();
	}
}
