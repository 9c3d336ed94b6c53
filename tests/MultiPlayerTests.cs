/*
 * These tests drive the game in this process as the player Alice, against local stub servers, and
 * check multiplayer seating, rounds, invitations and option-screen data. Each test first seeds
 * PlayerPrefs through a callback that Play.Start runs after the host reset and before the scene
 * loads. For two-player cases a second player, Bob, runs as a separate process fed a script of
 * commands, and the tests sync with it by polling its captured output. Starting again with newData
 * false keeps the same files and AppWarp server, so state from an earlier start carries over.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class MultiPlayerTests
{
	/// <summary>
	/// Seeds the prefs the scene reads when it loads; in these tests PlayNow 0 lands on
	/// OptionScreen and 1 seats the player at a table directly.
	/// </summary>
	static void Table (int playNow)
	{
		PlayerPrefs.SetInt ("IsSet", 1);
		PlayerPrefs.SetFloat ("BronzeChips", 500);
		PlayerPrefs.SetInt ("RemainingSpin", 100);
		PlayerPrefs.SetInt ("IsMultiPlayer", 1);
		PlayerPrefs.SetInt ("PlayNow", playNow);
	}

	// Waits for the other player to print text, running this player's frames in real time, or none.
	static void Wait (Process p, string text, bool frames = true)
	{
		// At speed 1, game time matches real time so this player's timers keep pace with Bob's. If
		// the text never appears, Play.Until fails first with this player's log rather than Bob's
		// output.
		if (frames)
			Play.Until (() => Play.Output (p).Contains (text), 60, 1);
		// Polls for up to 600 × 100 ms, about 60 s, without running any frames.
		for (int i = 0; i < 600 && !Play.Output (p).Contains (text); i++)
			Thread.Sleep (100);
		Assert.True (Play.Output (p).Contains (text), text + " not in:\n" + Play.Output (p));
	}

	[Fact]
	public void ProfileAndFriendsFillTheOptionScreen ()
	{
		Play.Start ("MultiPlayer", () => Table (0));
		Play.Until (() => Play.Find ("OptionScreen") != null);
		Assert.Equal ("Alice", Contoller.Instance.lblCurrentPlayerName.text);
		Assert.Equal (new[] { "Bob Doe" }, MultiPlayerController.Instance.FBUserName);
		Assert.Null (Play.Find ("PopUpLoading"));
		Assert.True (Directory.Exists (Path.Combine (Play.App42, "push", "1001", "devices")));
		// Signed out, the profile and friends requests fail: no friends, and the options still show.
		Play.Start ("MultiPlayer", () => {
			Table (0);
			// Runs before the scene loads, so the restarted install finds no user file.
			Environment.SetEnvironmentVariable ("FACEBOOK_USER_FILE", null);
		}, false);
		Play.Until (() => Play.Find ("OptionScreen") != null);
		Assert.Empty (MultiPlayerController.Instance.FBUserName);
		Assert.Null (Play.Find ("PopUpLoading"));
		Assert.DoesNotContain (Play.Logged (), l => l.StartsWith ("NullReferenceException"));
	}

	[Fact]
	public void PlayNowSeatsTwoPlayersWhoPlayARoundAndTheNext ()
	{
		Play.Start ("MultiPlayer", () => Table (1));
		// One joined user means Alice sits alone before Bob arrives.
		Play.Until (() => appwarp.Instance.noOfJoinedUser == 1);
		Assert.Equal ("Alice", Play.Text ("0lblName"));
		// All icons shown are icon 1, so the columns shared at the countdown's end make every line win.
		foreach (GameObject icon in Contoller.Instance.line1ShowCase.Concat (Contoller.Instance.line2ShowCase).Concat (Contoller.Instance.line3ShowCase))
			icon.tag = "1";
		Process bob = Play.Spawn ("wait 7.5\nLogin.BtnMultiPlayer\nwait 2\nContoller.ChackBoxControll 1 true\n" + string.Concat (Enumerable.Repeat ("wait 2\n", 50)));
		try {
			Wait (bob, "lblWaitIndicator: 1");
			Assert.Contains ("0lblName: Alice", Play.Output (bob));
			Assert.Equal ("Bob", Play.Text ("1lblName"));
			// Uses real-time frames because the result depends on Bob's process.
			Play.Until (() => Play.Text ("Bob@1002") == "498", 20, 1);
			Play.Until (() => Play.Find ("Tables/0/ChackBoxes") != null, 20, 1);
			// Alice checks all five lines.
			for (int line = 1; line <= 5; line++)
				Contoller.Instance.ChackBoxControll (line.ToString (), true);
			Wait (bob, "Alice@1001: 490");
			Play.Until (() => MultiPlayerController.Instance.nextMoveToStart == "Bob@1002", 20, 1);
			Assert.Null (Play.Find ("Tables/0/ChackBoxes"));
			Play.Until (() => Play.Find ("PayLine5") != null, 40);
			// 490 + (30 + 20 + 20 + 20 + 35) / 2 = 490 + 62.5 = 552.5, the same 62.5 the win label
			// shows.
			Assert.Equal (490 + (30 + 20 + 20 + 20 + 35) / 2f, PlayerPrefs.GetFloat ("BronzeChips"));
			Assert.Equal ("62.5", Play.Text ("lblWin"));
			// Frames are off, so Alice's game does not advance while this waits on Bob.
			Wait (bob, "lblBronze: 513", false);
			Play.Until (() => Play.Text ("lblWaitIndicator") == "13");
			Contoller.Instance.BtnBack ();
			Wait (bob, "user left Alice@1001");
			Assert.Equal ("Login", Application.loadedLevelName);
		} finally {
			bob.Kill ();
		}
	}

	[Fact]
	public void PrivateTableInvitesAFriendWhoJoinsIt ()
	{
		Play.Start ("Login");
		// Bob creates a private table and invites his first listed friend, Alice.
		Process bob = Play.Spawn ("wait 7.5\nLogin.BtnPrivateTable\nwait 3\nMultiPlayerController.BtnNewGame\nwait 2\n"
			+ "MultiPlayerController.FillFBFriendsGrids\nMultiPlayerController.UpdateChackBoxListForInvitation 0 true\nMultiPlayerController.BtnSendInvitation\nwait 60\n");
		try {
			string invitations = Path.Combine (Play.App42, "storage", "GAMEDB", "Invitations"), messages = Path.Combine (Play.App42, "push", "1001", "messages");
			// The push lands under Alice's id, 1001.
			Play.Until (() => Directory.Exists (messages) && Directory.GetFiles (messages, "*.json").Length == 1, 30);
			Assert.Single (Directory.GetFiles (invitations, "*.json"));
			string push = File.ReadAllText (Directory.GetFiles (messages, "*.json").Single ());
			Assert.Contains ("Hey, Bob sent you", push);
			Play.Start ("MultiPlayer", () => Table (1), false);
			Play.Until (() => Play.Logged ().Contains ("8"));
			// Restarts the same install, which keeps its prefs and App42 folder, and goes to the
			// options.
			Play.Start ("MultiPlayer", () => Table (0), false);
			Play.Until (() => Play.Find ("OptionScreen") != null);
			MultiPlayerController.Instance.BtnJoinGame ();
			// Called directly to load the stored invitation before the counter check.
			StorageTest.Instance.FetchDataFromDB ();
			Assert.Equal (1, PlayerPrefs.GetInt ("InvitationCounter"));
			Play.Until (() => Play.Find ("PopUpLoading") == null);
			Assert.Equal ("Bob Doe", Play.Text ("1/UserName"));
			Assert.Null (Play.Find ("2/UserName"));
			Play.Click ("1/btnAccept");
			Play.Until (() => appwarp.Instance.noOfJoinedUser == 2);
			// Bob made the room, so he holds seat 0.
			Assert.Equal ("Bob", Play.Text ("0lblName"));
			Assert.Equal (0, PlayerPrefs.GetInt ("InvitationCounter"));
			Wait (bob, "user joined Alice@1001");
		} finally {
			bob.Kill ();
		}
	}

	[Fact]
	public void DecliningAnInvitationShiftsTheRest ()
	{
		Play.Start ("MultiPlayer", () => {
			Table (0);
			// Each invitation carries its index as RoomId, so the shift below can be traced.
			for (int i = 1; i <= 3; i++)
				PlayerPrefs.SetString ("Invitation" + i, "{\"RoomId\":\"" + i + "\",\"UserName\":\"Friend " + i + "\",\"SenderId\":\"7\",\"ProfilePic\":\"http://graph.facebook.com/7/picture\"}");
			PlayerPrefs.SetInt ("InvitationCounter", 3);
		});
		Play.Until (() => Play.Find ("OptionScreen") != null);
		MultiPlayerController.Instance.BtnJoinGame ();
		Play.Click ("1/btnDecline");
		// 0.5 s is five frames of 0.1 s.
		Play.Run (0.5f);
		Assert.Equal (2, PlayerPrefs.GetInt ("InvitationCounter"));
		// After the first decline, Invitation2 moves to slot 1 and Invitation3 to slot 2.
		Assert.Contains ("\"RoomId\":\"2\"", PlayerPrefs.GetString ("Invitation1"));
		Assert.Contains ("\"RoomId\":\"3\"", PlayerPrefs.GetString ("Invitation2"));
		// The rows left take the shifted indexes, so the next decline removes the row declined.
		Assert.Equal ("Friend 2", Play.Text ("1/UserName"));
		Assert.Null (Play.Find ("3/UserName"));
		Play.Click ("1/btnDecline");
		Play.Run (0.5f);
		Assert.Equal (1, PlayerPrefs.GetInt ("InvitationCounter"));
		Assert.Contains ("\"RoomId\":\"3\"", PlayerPrefs.GetString ("Invitation1"));
		// Opened again, the screen loads the pictures of its new rows only.
		UITexture old = Play.Find ("1/Picture").GetComponent<UITexture> ();
		Play.Until (() => old.mainTexture != null);
		// Clearing it lets the last assert show whether reopening reloaded the old row's picture.
		old.mainTexture = null;
		MultiPlayerController.Instance.BtnBackInvitation ();
		MultiPlayerController.Instance.BtnJoinGame ();
		Play.Run (0.1f);
		UITexture row = Play.Find ("1/Picture").GetComponent<UITexture> ();
		Play.Until (() => row.mainTexture != null);
		Assert.Null (old.mainTexture);
	}
}
