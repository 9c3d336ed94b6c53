/*
 * Checks the Login scene through its handlers, labels, PlayerPrefs and what Play records. It
 * covers first-run grants, the daily spin bonus, guest and Facebook login, both leaderboards,
 * redeeming gold, bought packs, ads, sound, back and Escape on each screen, and the menu's scene
 * changes. Open loads the scene, with optional prefs, and runs one short frame before anything is
 * read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class LoginTests
{
	static Login L {
		get { return Login.sharedInstance; }
	}

	static void Open (Action prefs = null, bool newData = true)
	{
		Play.Start ("Login", prefs, newData);
		Play.Run (0.1f);
	}

	static void Type (string input, string text)
	{
		Play.Find (input).GetComponent<UIInput> ().value = text;
	}

	static void Escape ()
	{
		Host.PressKey (KeyCode.Escape);
		// The press counts only in this frame, since the host clears keys at the end of every
		// frame.
		Play.Run (0.1f);
	}

	static string[] Cells ()
	{
		var cells = new List<string> ();
		// One string per grid row, name trimmed and score as shown, e.g. "bob 3400", in the grid's
		// order.
		foreach (Transform c in L.LeaderBoardScroll.transform.FindChild ("Grid"))
			cells.Add (c.FindChild ("lblName").GetComponent<UILabel> ().text.Trim () + " " + c.FindChild ("lblScore").GetComponent<UILabel> ().text);
		return cells.ToArray ();
	}

	static string Scores ()
	{
		// All saved score files for the game, joined; an empty string when none was saved.
		return string.Concat (Directory.GetFiles (Path.Combine (Play.App42, "scores", "SlotMachine")).Select (File.ReadAllText));
	}

	[Fact]
	public void FirstRunGivesChipsAndSpinsAndShowsThem ()
	{
		// A first run gives 500 bronze, no silver or gold and 100 spins, shown in that label
		// order.
		Open ();
		Assert.Equal (500, PlayerPrefs.GetFloat ("BronzeChips"));
		Assert.Equal (100, PlayerPrefs.GetInt ("RemainingSpin"));
		Assert.Equal (new[] { "500", "0", "0", "100" }, L.lblInGame.Select (l => l.text));
	}

	[Fact]
	public void DailyBonusGivesSpinsOnlyAfter22Hours ()
	{
		// A claim 23 hours old is past 22 hours: spins refill to 100 and a new time is stored. At
		// 21 hours the 7 spins and the stored time stay. The time is kept as DateTime.ToBinary
		// text.
		foreach (int hours in new[] { 23, 21 }) {
			string old = DateTime.Now.AddHours (-hours).ToBinary ().ToString ();
			Open (() => {
				PlayerPrefs.SetInt ("IsSet", 1);
				PlayerPrefs.SetInt ("RemainingSpin", 7);
				PlayerPrefs.SetString ("sysString", old);
			});
			Assert.Equal (hours > 22 ? "100" : "7", Play.Text ("lblSpin"));
			Assert.Equal (hours > 22, PlayerPrefs.GetString ("sysString") != old);
		}
	}

	[Fact]
	public void GuestNameUnderThreeLettersWarnsElseOpensMenu ()
	{
		Open ();
		L.BtnGuestLogin ();
		// Al is refused and Zed accepted, so three letters are the fewest that open the menu.
		Type ("txtName", "Al");
		L.BtnSubmit ();
		Assert.Equal ("GuestLoginScreen", L.currentScreen);
		Assert.Equal ("Enter Name having more than 3 characters", Play.Text ("lblWarning"));
		Type ("txtName", "Zed");
		L.BtnSubmit ();
		Assert.Equal ("FBLoginScreen", L.currentScreen);
		Assert.True (Play.Find ("FBLoginScreen").activeSelf);
		Assert.Equal ("Zed", Play.Text ("lblPlayerName"));
		Play.Until (() => Play.Logged ().Contains ("3"));
		Assert.Equal ("FBLoginScreen", L.currentScreen);
	}

	[Fact]
	public void FacebookLoginShowsFirstNameAndIsStored ()
	{
		Open ();
		// With FACEBOOK_USER_FILE unset, login must stay on LoginParent and log no
		// NullReferenceException; the variable is then restored for the real login and for later
		// tests.
		string file = Environment.GetEnvironmentVariable ("FACEBOOK_USER_FILE");
		Environment.SetEnvironmentVariable ("FACEBOOK_USER_FILE", null);
		L.BtnFBLogin ();
		Play.Run (0.1f);
		Assert.Equal ("LoginParent", L.currentScreen);
		Assert.DoesNotContain (Play.Logged (), l => l.StartsWith ("NullReferenceException"));
		Environment.SetEnvironmentVariable ("FACEBOOK_USER_FILE", file);
		L.BtnFBLogin ();
		Play.Run (0.1f);
		Assert.Equal ("Alice", Play.Text ("lblPlayerName"));
		Assert.Equal ("FBLoginScreen", L.currentScreen);
		Assert.Equal ("fblogin", PlayerPrefs.GetString ("LastLogin"));
	}

	[Fact]
	public void WebLeaderboardListsUsersHighestFirst ()
	{
		Open ();
		// The web rows arrive later, so the test waits for all three; they are sorted highest
		// first.
		Play.Until (() => Cells ().Length == 3);
		Assert.Equal (new[] { "bob 3400", "alice 1200", "carol 800" }, Cells ());
	}

	[Fact]
	public void App42ScoresFillTheListOnceANameHighestFirst ()
	{
		// Two scores are saved under two names; the second Open passes false for newData, and both
		// are expected first, 900 then 700, ahead of the three web rows.
		Open (() => PlayerPrefs.SetString ("userName", "ann"));
		LeaderBoard.sharedLeaderBoard.saveMyScore (900);
		PlayerPrefs.SetString ("userName", "ben");
		LeaderBoard.sharedLeaderBoard.saveMyScore (700);
		Open (null, false);
		Play.Until (() => Cells ().Length >= 5);
		Assert.Equal (new[] { "ann 900", "ben 700", "bob 3400", "alice 1200", "carol 800" }, Cells ());
	}

	[Fact]
	public void App42SavesOnlyWhenChipsRoseAndRefreshesWithNoScores ()
	{
		// At 500, below lastSubmitted (600), nothing is saved and 600 stays. At 800 one file holds
		// user cy and value 800, and lastSubmitted becomes 800.
		foreach (float chips in new float[] { 500, 800 }) {
			Open (() => {
				PlayerPrefs.SetInt ("IsSet", 1);
				PlayerPrefs.SetFloat ("BronzeChips", chips);
				PlayerPrefs.SetFloat ("lastSubmitted", 600);
				PlayerPrefs.SetString ("userName", "cy");
			}, chips < 600);
			Assert.Equal (chips < 600 ? "" : "{\"user\":\"cy\",\"value\":800}", Scores ());
			Assert.Equal (Math.Max (chips, 600), PlayerPrefs.GetFloat ("lastSubmitted"));
			if (chips < 600) {
				// Once the web rows are in, fetching again with no saved scores must empty the
				// list.
				Play.Until (() => Cells ().Length == 3);
				LeaderBoard.sharedLeaderBoard.FetchLeaderBoardData ();
				Play.Run (0.1f);
				Assert.Empty (Cells ());
			}
		}
	}

	[Fact]
	public void RedeemRefusesBadInputElseLowersGoldAndSends ()
	{
		Open (() => {
			PlayerPrefs.SetFloat ("GoldChips", 50);
			PlayerPrefs.SetString ("id", "4");
			PlayerPrefs.SetString ("userName", "dee");
		});
		L.btnReedemPressed ();
		RedeemChips redeem = Play.Find ("Redeem").GetComponent<RedeemChips> ();
		// Each bad pair (coins over the 50 gold, the mail dee@mail, coins of -5) gives its own
		// warning and leaves the gold at 50.
		foreach (var (mail, coins, warning) in new[] {
			("dee@mail.example", "60", "The Gold Coins should be less than 50"),
			("dee@mail", "10", "Please Eneter Proper Email."),
			("dee@mail.example", "-5", "Please Eneter Coins more than 0")
		}) {
			Type ("txtEmailId", mail);
			Type ("txtCoins", coins);
			redeem.btnRedeemSubmitPressed ();
			Assert.Equal (warning, Play.Text ("lblRedeemWarning"));
			Assert.Equal (50, PlayerPrefs.GetFloat ("GoldChips"));
		}
		// The mail field still holds the valid address from the last case, so only the coins
		// change: 20 of 50 leaves 30, the menu returns, and the request must reach the web side
		// with id, mail, name and coins.
		Type ("txtCoins", "20");
		redeem.btnRedeemSubmitPressed ();
		Assert.Equal (30, PlayerPrefs.GetFloat ("GoldChips"));
		Assert.Equal ("FBLoginScreen", L.currentScreen);
		Play.Until (() => {
			lock (Play.Web.Redeems)
				return Play.Web.Redeems.Contains ("redeem: user_id=4 email=dee@mail.example uname=dee coins=20");
		});
	}

	[Fact]
	public void PacksAnswerUnpaidAndARaisedPurchaseAddsItsChipsAndSpins ()
	{
		Open ();
		L.btnSettingsPressed ();
		// Asking to buy changes nothing until a purchase is reported.
		Play.Find ("IAP Settings").GetComponent<IAPMgr> ().Buy200and500 ();
		Play.Run (0.1f);
		Assert.Equal (500, PlayerPrefs.GetFloat ("BronzeChips"));
		Assert.Equal (100, PlayerPrefs.GetInt ("RemainingSpin"));
		float chips = 500;
		int spins = 100;
		// Purchases add up: 700 chips and 200 spins, then 1200 and 400, then 2200 and 900.
		foreach (var (pack, c, s) in new[] { ("200coins100spins", 200, 100), ("500coins200spins", 500, 200), ("1000coins500spins", 1000, 500) }) {
			IABAndroidManager.RaisePurchaseSucceeded ("com.meldeto.jackpotgame." + pack);
			Assert.Equal (chips += c, PlayerPrefs.GetFloat ("BronzeChips"));
			Assert.Equal (spins += s, PlayerPrefs.GetInt ("RemainingSpin"));
		}
	}

	[Fact]
	public void AdsLogTheirCalls ()
	{
		Open ();
		// Opening logs init, a cache, a show and another cache, in that order; showAdvt adds two
		// calls, six in all.
		Assert.Equal (new[] { "ads: init YOUR_CHARTBOOST_APP_ID", "ads: cacheInterstitial ", "ads: showInterstitial ", "ads: cacheInterstitial " }, Play.Logged ().Where (l => l.StartsWith ("ads:")));
		AdsHolder.sharedInstance.showAdvt ();
		Assert.Equal (6, Play.Logged ().Count (l => l.StartsWith ("ads:")));
	}

	[Fact]
	public void SoundTurnsOffAndOn ()
	{
		Open ();
		MusicManagers music = MusicManagers.sharedInstance;
		// The first toggle turns sound off (volume 0, SoundOff, Sounds 1); the second turns it on
		// (volume 1, SoundOn, Sounds 0).
		foreach (int off in new[] { 1, 0 }) {
			music.soundsOnOff ();
			Assert.Equal (1 - off, AudioListener.volume);
			Assert.Equal (off == 1 ? "SoundOff" : "SoundOn", music.spSound.spriteName);
			Assert.Equal (off, PlayerPrefs.GetInt ("Sounds"));
		}
	}

	[Fact]
	public void BackAndEscapeOnEachScreen ()
	{
		Open ();
		// Escape leads from the guest screen to LoginParent, and from settings or redeem back to
		// the menu with its scroll view shown; only on the menu itself does it request quit.
		L.BtnGuestLogin ();
		Escape ();
		Assert.Equal ("LoginParent", L.currentScreen);
		L.btnSettingsPressed ();
		Escape ();
		Assert.Equal ("FBLoginScreen", L.currentScreen);
		Assert.True (L.ScrollViewPrefab.activeSelf);
		L.btnReedemPressed ();
		Escape ();
		Assert.Equal ("FBLoginScreen", L.currentScreen);
		L.btnReedemPressed ();
		L.btnRedeemBackPressed ();
		Assert.Equal ("FBLoginScreen", L.currentScreen);
		Assert.False (Host.QuitRequested);
		Escape ();
		Assert.True (Host.QuitRequested);
		L.BtnBack ();
		Assert.Equal ("LoginParent", L.currentScreen);
	}

	[Fact]
	public void MenuButtonsChangeScene ()
	{
		// Single player opens GamePlay with IsMultiPlayer 0; multiplayer and private table open
		// MultiPlayer with IsMultiPlayer 1, and only multiplayer sets PlayNow to 1.
		foreach (var (button, scene, playNow) in new (Action, string, int)[] {
			(() => L.BtnSinglePlayer (), "GamePlay", 0),
			(() => L.BtnMultiPlayer (), "MultiPlayer", 1),
			(() => L.BtnPrivateTable (), "MultiPlayer", 0)
		}) {
			Open ();
			button ();
			// A requested level loads at the end of the frame, so one frame must run first.
			Play.Run (0.1f);
			Assert.Equal (scene, Application.loadedLevelName);
			Assert.Equal (scene == "GamePlay" ? 0 : 1, PlayerPrefs.GetInt ("IsMultiPlayer"));
			Assert.Equal (playNow, PlayerPrefs.GetInt ("PlayNow"));
		}
	}
}
