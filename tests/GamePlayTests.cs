/*
 * Checks the GamePlay scene by calling its controller's handlers directly, then reading back
 * PlayerPrefs, labels and showcase objects. It covers bet and payline costs, the spin charge,
 * swipes, reel contents, wins, tier exchange, navigation and screen scaling. Every test but the
 * last starts from Load, so 500 bronze chips and 100 spins are stored and the opening bet of 10
 * has already been taken, leaving 490.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	// The showcase cells of lines 1..5: the index into line1ShowCase, line2ShowCase, line3ShowCase.
	static readonly int[][] cells = { new[] { 0, 0, 0 }, new[] { 0, 1, 2 }, new[] { 2, 1, 0 }, new[] { 0, 1, 0 }, new[] { 2, 1, 2 } };

	/// <summary>
	/// Bronze chips as stored now; tests compare it before and after an action to see what the
	/// action cost or paid.
	/// </summary>
	static float Bronze {
		get { return PlayerPrefs.GetFloat ("BronzeChips"); }
	}

	// GamePlay as a first run of Login leaves it, with Start run.
	static Contoller Load ()
	{
		Play.Start ("GamePlay", () => {
			PlayerPrefs.SetInt ("IsSet", 1);
			PlayerPrefs.SetFloat ("BronzeChips", 500);
			PlayerPrefs.SetInt ("RemainingSpin", 100);
			PlayerPrefs.SetInt ("IsMultiPlayer", 0);
		});
		// One short frame runs Start, which takes the opening bet.
		Play.Run (0.1f);
		return Contoller.Instance;
	}

	/// <summary>
	/// The outer array is new on each call, but its three entries are the controller's own showcase
	/// arrays, so writing Showcases (c) [reel] [i] changes what the controller sees.
	/// </summary>
	static GameObject[][] Showcases (Contoller c)
	{
		return new[] { c.line1ShowCase, c.line2ShowCase, c.line3ShowCase };
	}

	[Fact]
	public void PayLinesGoOnAndOffWithTheirChips ()
	{
		Contoller c = Load ();
		Assert.Equal (new[] { "1", "2", "3", "4", "5" }, c.chackBoxPayLine);
		Assert.Equal (10, c.betAmount);
		Assert.Equal (490, Bronze);
		Assert.Equal ("10", Play.Text ("lblBet"));
		Assert.Null (Play.Find ("GamePlayScreen/ChackBoxes/1"));
		c.BtnAdd ();
		c.BtnAdd ();
		c.ChackBoxControll ("2", false);
		Assert.Equal (476, Bronze);
		Assert.Equal (24, c.betAmount);
		Assert.DoesNotContain ("2", c.chackBoxPayLine);
		c.ChackBoxControll ("2", true);
		Assert.Equal (474, Bronze);
		Assert.Equal ("26", Play.Text ("lblBet"));
	}

	/// <summary>
	/// Each raise or lowering moves 10 chips between the bet and bronze; the bet stops at 10, so
	/// the second BtnDeduct changes nothing (480, 490, 490).
	/// </summary>
	[Fact]
	public void BetGoesUpAndDownWithinItsLimits ()
	{
		Contoller c = Load ();
		c.BtnAdd ();
		Assert.Equal (480, Bronze);
		Assert.Equal ("20", Play.Text ("lblBet"));
		c.BtnDeduct ();
		c.BtnDeduct ();
		Assert.Equal (490, Bronze);
		Assert.Equal (10, c.betAmount);
		// A raise with 9 chips, or with 5001, is expected to move neither the chips nor the bet.
		foreach (float chips in new float[] { 9, 5001 }) {
			PlayerPrefs.SetFloat ("BronzeChips", chips);
			c.BtnAdd ();
			Assert.Equal (chips, Bronze);
			Assert.Equal (10, c.betAmount);
		}
		// The first spin runs out in full so the next, charged one can be measured: a raise and a
		// lowering cancel, and the spin takes 10.
		PlayerPrefs.SetFloat ("BronzeChips", 500);
		c.SpinRile ();
		Play.Run (20);
		float before = Bronze;
		c.BtnAdd ();
		c.BtnDeduct ();
		c.SpinRile ();
		Play.Run (1);
		Assert.Equal (before - 10, Bronze);
	}

	[Fact]
	public void SpinByButtonStopsTheReelsAndChargesFromTheSecondSpin ()
	{
		Contoller c = Load ();
		// The first spin takes nothing beyond the opening bet; the spin count drops at once and
		// the restrict panel stays up until Run has covered 20 in all.
		c.SpinRile ();
		Assert.True (c.ristrictPanle.activeSelf);
		Assert.Equal ("99", Play.Text ("lblSpin"));
		Play.Run (1);
		Assert.Equal (490, Bronze);
		Play.Run (19);
		Assert.False (c.ristrictPanle.activeSelf);
		// col_3 must match the tags of the icons left on line3ShowCase.
		for (int i = 0; i < 3; i++)
			Assert.Equal (c.line3ShowCase [i].tag, c.col_3 [i]);
		Assert.Contains ("5 & 100", Play.Logged ());
		// The second spin charges 10 chips and a second spin (98 left).
		float before = Bronze;
		c.SpinRile ();
		Play.Run (1);
		Assert.Equal (before - 10, Bronze);
		Assert.Equal (98, PlayerPrefs.GetInt ("RemainingSpin"));
		// Chips that do not cover the next spin start none: no panel left up, no spin used, no debt.
		Play.Run (20);
		PlayerPrefs.SetFloat ("BronzeChips", 5);
		c.SpinRile ();
		Assert.False (c.ristrictPanle.activeSelf);
		// The raise takes 10 of the 12 (bet 20, 2 left); 2 do not cover 20, so no spin starts and
		// RemainingSpin stays 98.
		PlayerPrefs.SetFloat ("BronzeChips", 12);
		c.BtnAdd ();
		c.SpinRile ();
		Play.Run (1);
		Assert.Equal (2, Bronze);
		Assert.False (c.ristrictPanle.activeSelf);
		Assert.Equal (98, PlayerPrefs.GetInt ("RemainingSpin"));
	}

	[Fact]
	public void DownwardSwipeOverTheHandleSpins ()
	{
		Contoller c = Load ();
		// The stub raycast tests a point against this rectangle, so the centre hits the handle and
		// (10, 10) misses it.
		Rect r = c.handle.GetComponent<Collider> ().screenRect;
		var centre = new Vector2 (r.x + r.width / 2, r.y + r.height / 2);
		FingerGestures.RaiseFingerSwipe (centre, FingerGestures.SwipeDirection.Up);
		FingerGestures.RaiseFingerSwipe (new Vector2 (10, 10), FingerGestures.SwipeDirection.Down);
		Assert.Equal (100, PlayerPrefs.GetInt ("RemainingSpin"));
		FingerGestures.RaiseFingerSwipe (centre, FingerGestures.SwipeDirection.Down);
		Assert.Equal (99, PlayerPrefs.GetInt ("RemainingSpin"));
		Assert.True (c.ristrictPanle.activeSelf);
	}

	[Fact]
	public void ResetFillsTheReelsAndTheForcedWinPutsThreeEqualIconsOnItsLine ()
	{
		Contoller c = Load ();
		// After a reset each reel's icons are named 0 up to its size less one, for sizes 150, 250
		// and 350.
		c.BtnReset ();
		Play.Run (0.1f);
		int[] sizes = { 150, 250, 350 };
		for (int reel = 0; reel < 3; reel++) {
			int n = 0;
			foreach (Transform icon in c.lineParent [reel].transform)
				Assert.Equal ((n++).ToString (), icon.name);
			Assert.Equal (sizes [reel], n);
		}
		MethodInfo win = typeof(Contoller).GetMethod ("CustomWinLogic", BindingFlags.NonPublic | BindingFlags.Instance);
		for (int line = 0; line < 5; line++) {
			win.Invoke (c, new object[] { line + 1, line });
			Play.Run (0.1f);
			for (int reel = 0; reel < 3; reel++)
				Assert.Equal ((line + 1).ToString (), Showcases (c) [reel] [cells [line] [reel]].tag);
		}
		// With 10 as the second argument, each reel's first cell is expected to be its last icon:
		// 149, 249, 349.
		win.Invoke (c, new object[] { 1, 10 });
		Play.Run (0.1f);
		Assert.Equal (new[] { "149", "249", "349" }, new[] { c.line1ShowCase [0].name, c.line2ShowCase [0].name, c.line3ShowCase [0].name });
		c.CustomLogicMultiplayer_1 ("1,2,3");
		c.CustomLogicMultiplayer_2 ("1,2,3");
		c.CustomLogicMultiplayer_3 ("1,2,3");
		Assert.Equal ("1", c.line3ShowCase [0].tag);
	}

	[Fact]
	public void EachSelectedWinningLinePaysItsRateTimesItsStep ()
	{
		Contoller c = Load ();
		c.ChackBoxControll ("3", false);
		c.BtnAdd ();
		float[] pays = { 60, 40, 0, 40, 70 };
		for (int line = 0; line < 5; line++) {
			// Nine different icons fill the nine cells, then icon 10 goes on the tested line's
			// three cells, so only that line shows three equal icons.
			for (int reel = 0; reel < 3; reel++)
				for (int i = 0; i < 3; i++)
					Showcases (c) [reel] [i] = c.iconesNew [3 * reel + i];
			for (int reel = 0; reel < 3; reel++)
				Showcases (c) [reel] [cells [line] [reel]] = c.iconesNew [10];
			float before = Bronze;
			c.Result ();
			Play.Run (1);
			Assert.Equal (pays [line], Bronze - before);
			Assert.Equal (pays [line] > 0, c.payLine [line].activeSelf);
			// lblWin is compared as a number to three decimals.
			if (pays [line] > 0)
				Assert.Equal (pays [line], float.Parse (Play.Text ("lblWin")), 3);
		}
	}

	[Fact]
	public void ChipsMoveBetweenTiersBothWays ()
	{
		Contoller c = Load ();
		// The expected numbers fit 100000 bronze per silver and 100 silver per gold: 250000 gives
		// 150000 and silver 226, whose 100 become 1 gold, leaving 126.
		PlayerPrefs.SetFloat ("BronzeChips", 250000);
		PlayerPrefs.SetFloat ("SilverChips", 225);
		c.BtnDeduct ();
		Assert.Equal (150000, Bronze);
		Assert.Equal (126, PlayerPrefs.GetFloat ("SilverChips"));
		Assert.Equal (1, PlayerPrefs.GetFloat ("GoldChips"));
		Assert.Equal ("001", Play.Text ("lblGold"));
		// Going down from bronze 1000 and one gold, two presses end with 99 silver and 101000
		// bronze.
		PlayerPrefs.SetFloat ("BronzeChips", 1000);
		PlayerPrefs.SetFloat ("SilverChips", 0);
		c.BtnDeduct ();
		c.BtnDeduct ();
		Assert.Equal (101000, Bronze);
		Assert.Equal (99, PlayerPrefs.GetFloat ("SilverChips"));
		Assert.Equal (0, PlayerPrefs.GetFloat ("GoldChips"));
	}

	[Fact]
	public void BackRefundsOnlyBeforeTheFirstSpinAndEscapeLeaves ()
	{
		// Before any spin Back refunds the whole bet (480 + 20 = 500); Login shows only after a
		// frame, as the load waits for the frame's end.
		Load ().BtnAdd ();
		Contoller.Instance.BtnBack ();
		Assert.Equal (500, Bronze);
		Play.Run (0.1f);
		Assert.Equal ("Login", Application.loadedLevelName);
		// After a spin Back refunds nothing.
		Load ().SpinRile ();
		Play.Run (1);
		Contoller.Instance.BtnBack ();
		Assert.Equal (490, Bronze);
		Load ();
		Host.PressKey (KeyCode.Escape);
		Play.Run (0.1f);
		Assert.Equal ("Login", Application.loadedLevelName);
	}

	[Fact]
	public void HelpPagesPageAndSettingsOpen ()
	{
		Contoller c = Load ();
		// Opening help hides the game screen at once; a frame runs before the help screen is read.
		c.BtnHelp ();
		Assert.False (c.UIGamePlayScreen.activeSelf);
		Play.Run (0.1f);
		HelpScreenMgr help = c.UIHelp.GetComponent<HelpScreenMgr> ();
		// Next three times, then Prev three times: paging stops at Help3 and Help1, where Next
		// gives way to btnBackNext and Prev to btnBackPrev.
		string[] steps = { "", "N", "N", "N", "P", "P", "P" };
		string[] pages = { "Help1", "Help2", "Help3", "Help3", "Help2", "Help1", "Help1" };
		for (int i = 0; i < steps.Length; i++) {
			if (steps [i] == "N")
				help.btnNextPress ();
			else if (steps [i] == "P")
				help.btnPrevPress ();
			Assert.Equal (pages [i], help.spriteObj.sprite2D.name);
			bool last = pages [i] == "Help3", first = pages [i] == "Help1";
			Assert.Equal (new[] { !last, last, !first, first }, new[] { help.btnNext.activeSelf, help.btnBackNext.activeSelf, help.btnPrev.activeSelf, help.btnBackPrev.activeSelf });
		}
		help.backPress ();
		Assert.True (c.UIGamePlayScreen.activeSelf);
		Assert.False (c.UIHelp.activeSelf);
		c.BtnSetting ();
		Assert.True (c.UISettings.activeSelf);
		Assert.False (c.UIGamePlayScreen.activeSelf);
	}

	[Fact]
	public void ScaledRectFitsTheScreen ()
	{
		// Screen sizes are static and shared, so finally restores them whatever the assertion
		// does.
		int w = Screen.width, h = Screen.height;
		Screen.width = 2048;
		Screen.height = 384;
		try {
			// The expected values fit a 1024 by 768 reference: x scales by 2048 / 1024 = 2 and y
			// by 384 / 768 = 0.5, so (512, 384, 100, 200) becomes (1024, 192, 200, 100).
			Rect r = ScaleRect.scaledRect (512, 384, 100, 200);
			Assert.Equal (new[] { 1024f, 192, 200, 100 }, new[] { r.x, r.y, r.width, r.height });
		} finally {
			Screen.width = w;
			Screen.height = h;
		}
	}
}
