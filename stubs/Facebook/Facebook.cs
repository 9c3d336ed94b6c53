// Stand-in for the sign-in plug-in that Login, FBHandler and LeaderBoard call: the signed-in user and
// friends are read, at each call, from the JSON file that FACEBOOK_USER_FILE names; no user is built in.
// As the plug-in's do, the answers come at the next frame.
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

public static class FacebookAndroid
{
	static bool sessionValid;

	public static void init (bool printDebug)
	{
	}

	public static void loginWithReadPermissions (string[] permissions)
	{
		sessionValid = Facebook.UserFile () != null;
	}

	public static bool isSessionValid ()
	{
		return sessionValid;
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook ();

	internal static string UserFile ()
	{
		string path = Environment.GetEnvironmentVariable ("FACEBOOK_USER_FILE");
		return string.IsNullOrEmpty (path) || !File.Exists (path) ? null : path;
	}

	// Answers with the JSON text of the user's own fields; "me" is the only path the game asks.
	public void graphRequest (string graphPath, Action<string, object> completionHandler)
	{
		string path = UserFile ();
		if (path == null || graphPath != "me") {
			Host.answers.Add (() => completionHandler ("no signed-in user for " + graphPath + ": FACEBOOK_USER_FILE names no file", null));
			return;
		}
		JsonObject user = JsonNode.Parse (File.ReadAllText (path)).AsObject ();
		user.Remove ("friends");
		Host.answers.Add (() => completionHandler (null, user.ToJsonString ()));
	}

	// Answers with {"data":[the friends]} as JSON text.
	public void getFriends (Action<string, object> completionHandler)
	{
		string path = UserFile ();
		if (path == null) {
			Host.answers.Add (() => completionHandler ("no signed-in user: FACEBOOK_USER_FILE names no file", null));
			return;
		}
		JsonNode friends = JsonNode.Parse (File.ReadAllText (path)) ["friends"];
		JsonObject answer = new JsonObject ();
		answer ["data"] = friends == null ? new JsonArray () : friends.DeepClone ();
		Host.answers.Add (() => completionHandler (null, answer.ToJsonString ()));
	}
}
