// The scenes that the engine would load from its scene files, built in code: only the objects,
// components and field values that the game's scripts look up or use, named as they look them up.
// Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Pairs each scene index with a name and the method that builds its objects. Program loads
	/// index 0, so Loading is the first scene built.
	/// </summary>
	public static void Register ()
	{
		Host.Register (0, "Loading", Loading);
		Host.Register (1, "Login", Login);
		Host.Register (2, "GamePlay", GamePlay);
		Host.Register (3, "MultiPlayer", MultiPlayer);
	}

	/// <summary>
	/// Sets the object's own active flag. An object made with active false, or placed under an
	/// inactive parent, is left out by Program's Find and Show, which both go by active objects.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj (name, parent, active).AddComponent<T> ();
	}

	static UILabel Label (string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel> (name, parent);
		label.text = text;
		return label;
	}

	// A button with its caption, which shows while the button is active.
	static GameObject Button (string name, GameObject parent, string caption)
	{
		// The UIButton shares the label's object, so the name Show prints is the name the button
		// is found by.
		GameObject go = Label (name, parent, caption).gameObject;
		go.AddComponent<UIButton> ();
		return go;
	}

	/// <summary>
	/// Names run from 1 to count while the list starts at 0: Sprites ("Help", 3) gives Help1, Help2
	/// and Help3 at indices 0, 1 and 2.
	/// </summary>
	static List<Sprite> Sprites (string name, int count)
	{
		var sprites = new List<Sprite> ();
		for (int i = 1; i <= count; i++)
			sprites.Add (new Sprite { name = name + i });
		return sprites;
	}

	static AudioSource Sound (string name, GameObject parent)
	{
		return Add<AudioSource> (name, parent);
	}

	static void Loading ()
	{
		LoadingScree splash = Add<LoadingScree> ("LoadingScreen");
		splash.bgs = Sprites ("Splash", 3);
		splash.bg = Add<UI2DSprite> ("Background", splash.gameObject);
		// The background starts on the first splash sprite, Splash1.
		splash.bg.sprite2D = splash.bgs [0];
	}

	// Sound on and off: the toggle's sprite and its two states sit on the screen given.
	static void Music (GameObject screen)
	{
		// Each call builds its own SoundManager at the top level, with the four sounds as
		// children; only the toggle sprite and its two labels go on the screen passed in.
		MusicManagers music = Add<MusicManagers> ("SoundManager");
		music.MenuSound = Sound ("MenuSound", music.gameObject);
		music.GameSound = Sound ("GameSound", music.gameObject);
		music.CorrectFlick = Sound ("CorrectFlick", music.gameObject);
		music.WrongFlick = Sound ("WrongFlick", music.gameObject);
		music.spSound = Add<UISprite> ("btnSound", screen);
		music.SoundOn = Label ("SoundOn", screen, "Sound On").gameObject;
		music.SoundOff = Label ("SoundOff", screen, "Sound Off").gameObject;
	}

	static void Login ()
	{
		Add<DailyBonus> ("DailyBonus");
		GameObject root = Obj ("UI Root");
		var screens = new List<GameObject> ();
		// Only LoginParent starts active. Each screen gets a Title label holding its own name, so
		// Show reveals which screen is up.
		foreach (string name in new[] { "LoginParent", "FBLoginScreen", "GuestLoginScreen", "IAP Settings", "LeaderboardPrefab", "RedeemScreen" }) {
			screens.Add (Obj (name, root, name == "LoginParent"));
			Label ("Title", screens [screens.Count - 1], name);
		}
		Login login = Add<Login> ("LoginManager");
		// The list keeps the loop's order, so below, screens [1] is FBLoginScreen, [2]
		// GuestLoginScreen, [3] IAP Settings, [4] LeaderboardPrefab and [5] RedeemScreen.
		login.screen = screens;
		login.currentScreen = "LoginParent";
		GameObject bar = Obj ("TopBar", root);
		login.lblInGame = new List<UILabel> { Label ("lblBronze", bar), Label ("lblSilver", bar), Label ("lblGold", bar), Label ("lblSpin", bar) };
		login.lblPlayerName = Label ("lblPlayerName", bar);
		login.multiPlayerOption = Button ("btnMultiPlayer", screens [1], "Multi Player");
		login.btnRedeem = Button ("btnRedeem", screens [1], "Redeem");
		// The leaderboard panel starts inactive. The cell is built as a scene object with lblName
		// and lblScore children, then handed to Host.Prefab, and login keeps what it returns.
		login.ScrollViewPrefab = Obj ("LeaderboardPanel", root, false);
		login.LeaderBoardScroll = Add<UIScrollView> ("LeaderBoardScroll", login.ScrollViewPrefab).gameObject;
		Add<UIGrid> ("Grid", login.LeaderBoardScroll);
		GameObject cell = Obj ("LeaderboardCell");
		Label ("lblName", cell);
		Label ("lblScore", cell);
		login.leaderboardcell = Host.Prefab (cell);
		Label ("lblError", screens [4], "No connection");

		ParseNames web = Add<ParseNames> ("WebService");
		// The warning is hidden right after it is made, because Label always builds an active
		// object.
		web.lblWarning = Label ("lblWarning", root).gameObject;
		web.lblWarning.SetActive (false);
		web.txtName = Add<UIInput> ("txtName", screens [2]);
		web.txtPhone = Add<UIInput> ("txtPhone", screens [2]);
		web.txtemail = Add<UIInput> ("txtemail", screens [2]);
		web.scoreURL = string.Empty;

		// The redeem script and its inputs sit on RedeemScreen, which starts inactive like every
		// screen but LoginParent.
		RedeemChips redeem = Add<RedeemChips> ("Redeem", screens [5]);
		redeem.txtEmailId = Add<UIInput> ("txtEmailId", screens [5]);
		redeem.txtCoins = Add<UIInput> ("txtCoins", screens [5]);
		redeem.lblWarning = Label ("lblRedeemWarning", screens [5]).gameObject;
		redeem.lblWarning.SetActive (false);

		// IAPMgr sits on the IAP Settings screen and points at FBLoginScreen; the sound toggle
		// goes on the same settings screen.
		screens [3].AddComponent<IAPMgr> ().mainParent = screens [1];
		Music (screens [3]);
		Add<AdsHolder> ("Ads");
		Add<LeaderBoard> ("LeaderBoard");
	}

	// The slot machine that GamePlay and MultiPlayer share: reels, lines, labels, handle and screens.
	static Contoller Slot (GameObject screen, List<GameObject> chackBoxes)
	{
		Add<Camera> ("Main Camera").gameObject.tag = "MainCamera";
		Contoller slot = Add<Contoller> ("Script");
		slot.UIGamePlayScreen = screen;
		GameObject reels = Obj ("Reels", screen);
		slot.lineParent = new List<GameObject> { Obj ("Reel1", reels), Obj ("Reel2", reels), Obj ("Reel3", reels) };
		// The third reel stops last: its tween ends the spin.
		TweenPosition stop = slot.lineParent [2].AddComponent<TweenPosition> ();
		// Disabled so the stopping tween does not play as the scene loads.
		stop.enabled = false;
		stop.onFinished = slot.SpinFinish;
		slot.chackBox = chackBoxes;
		slot.icones = new List<GameObject> ();
		slot.iconesNew = new List<GameObject> ();
		// Builds eleven icons, Icon1 to Icon11, each tagged with its number as text, so the fourth
		// gets the tag "4". They are built as scene objects, and iconesNew keeps what Host.Prefab
		// returns for each.
		for (int i = 1; i <= 11; i++) {
			UISprite icon = Add<UISprite> ("Icon" + i);
			icon.spriteName = "Icon" + i;
			icon.gameObject.tag = i.ToString ();
			slot.iconesNew.Add (Host.Prefab (icon.gameObject));
		}
		slot.col_1 = new List<string> { "", "", "" };
		slot.col_2 = new List<string> { "", "", "" };
		slot.col_3 = new List<string> { "", "", "" };
		slot.payLine = new List<GameObject> ();
		for (int i = 1; i <= 5; i++)
			slot.payLine.Add (Label ("PayLine" + i, screen, "Line " + i + " wins").gameObject);
		slot.lblResult = Label ("lblResult", screen);
		slot.lblCurrentPlayerName = Label ("lblCurrentPlayerName", screen);
		slot.lblInGame = new List<UILabel> ();
		// lblInGame runs from index 0, lblInGame0, to index 7, lblWin, which gets the TweenAlpha
		// below; lblBet is index 6.
		foreach (string name in new[] { "lblInGame0", "lblInGame1", "lblSpin", "lblBronze", "lblSilver", "lblGold", "lblBet", "lblWin" })
			slot.lblInGame.Add (Label (name, screen));
		slot.lblInGame [7].gameObject.AddComponent<TweenAlpha> ().enabled = false;
		// The panel that blocks the screen during a spin shows as a label while it is up.
		slot.ristrictPanle = Label ("RistrictPanel", screen, "Blocked").gameObject;
		slot.ristrictPanle.SetActive (false);
		slot.handle = Obj ("Handle", screen);
		slot.handle.AddComponent<Animation> ();
		// The collider's rectangle spans x 900 to 1000 and y 300 to 600, so Program's swipe on
		// Handle starts at its centre, (950, 450).
		slot.handle.AddComponent<Collider> ().screenRect = new Rect (900, 300, 100, 300);
		slot.handle.AddComponent<SampleUI> ();
		slot.handle.AddComponent<Swipper> ();
		Add<Patern> ("PayLineTrigger", screen);

		// Help starts inactive at the top level. Its children are the pages Help1 to Help3, four
		// buttons and the page sprite, and Parent points back to the game screen.
		HelpScreenMgr help = Add<HelpScreenMgr> ("UIHelp", null, false);
		slot.UIHelp = help.gameObject;
		help.HelpScreenContents = Sprites ("Help", 3);
		help.btnNext = Button ("btnNext", help.gameObject, "Next");
		help.btnPrev = Button ("btnPrev", help.gameObject, "Prev");
		help.btnBackNext = Button ("btnBackNext", help.gameObject, "Back");
		help.btnBackPrev = Button ("btnBackPrev", help.gameObject, "Back");
		help.spriteObj = Add<UI2DSprite> ("HelpPage", help.gameObject);
		help.Parent = screen;
		slot.UISettings = Obj ("UISettings", null, false);
		Music (slot.UISettings);
		return slot;
	}

	static List<GameObject> ChackBoxes (GameObject parent)
	{
		var boxes = new List<GameObject> ();
		for (int i = 1; i <= 5; i++)
			boxes.Add (Add<UIToggle> (i.ToString (), parent).gameObject);
		return boxes;
	}

	static void GamePlay ()
	{
		GameObject screen = Obj ("GamePlayScreen");
		Slot (screen, ChackBoxes (Obj ("ChackBoxes", screen)));
		Add<backBtnScript> ("BackButton");
	}

	static void MultiPlayer ()
	{
		MultiPlayerController mp = Add<MultiPlayerController> ("MultiPlayerManager");
		mp.gamePlayScreen = Obj ("GamePlayScreen");
		GameObject tables = Obj ("Tables", mp.gamePlayScreen);
		List<GameObject> firstSeat = null;
		// Builds five seats, 0 to 4, set 200 units apart on x, so seat 3 sits at 600. Each seat's
		// own children carry the seat number in front, as in 2btnJoin, while ChackBoxes and its
		// toggles keep the same names in every seat.
		for (int i = 0; i < 5; i++) {
			GameObject seat = Obj (i.ToString (), tables);
			seat.transform.localPosition = new Vector3 (200 * i, 0, 0);
			Button (i + "btnInvite", seat, "Invite");
			Button (i + "btnJoin", seat, "Join");
			Add<UITexture> (i + "ProfilePic", seat);
			Label (i + "lblAmount", seat);
			Label (i + "lblName", seat);
			// An outer ProfileBGForTurn in each seat holds an inner one named with the seat
			// number, as in 0ProfileBGForTurn.
			Add<UISprite> (i + "ProfileBGForTurn", Add<UISprite> ("ProfileBGForTurn", seat).gameObject);
			List<GameObject> boxes = ChackBoxes (Obj ("ChackBoxes", seat));
			// Only seat 0's toggles reach the slot machine as its chackBox list.
			if (firstSeat == null)
				firstSeat = boxes;
		}
		Slot (mp.gamePlayScreen, firstSeat);

		appwarp warp = Add<appwarp> ("AppWarp");
		warp.lableWaitIndicator = Label ("lblWaitIndicator", mp.gamePlayScreen);
		Add<FBHandler> ("FBHandler");
		Add<StorageTest> ("Storage");
		Add<PushSample> ("Push");

		mp.optionScreen = Obj ("OptionScreen", null, false);
		Label ("lblOptions", mp.optionScreen, "New Game / Join Game");
		mp.popUpLoading = Obj ("PopUpLoading", null, false);
		Label ("lblLoading", mp.popUpLoading, "Loading...");
		mp.scrollFBFriends = Add<UIScrollView> ("FBFriendsScroll", null, false).gameObject;
		mp.gridInviteFb = Add<UIGrid> ("FBFriendsGrid", mp.scrollFBFriends).gameObject;
		// The friend and invitation rows are built as scene objects and handed to Host.Prefab; the
		// controller keeps what it returns.
		GameObject friend = Obj ("FBFriendRow");
		Add<UIToggle> ("Toggle", friend);
		Label ("UserName", friend);
		Add<UITexture> ("Picture", friend);
		mp.prfbInviteFb = Host.Prefab (friend);
		mp.scrollInvitation = Add<UIScrollView> ("InvitationScroll", null, false).gameObject;
		mp.gridRInvitation = Add<UIGrid> ("InvitationGrid", mp.scrollInvitation).gameObject;
		GameObject invitation = Obj ("InvitationRow");
		Label ("UserName", invitation);
		Label ("RoomId", invitation);
		Label ("SenderId", invitation);
		Add<UITexture> ("Picture", invitation);
		Button ("btnAccept", invitation, "Accept");
		Button ("btnDecline", invitation, "Decline");
		mp.prfbRInvitation = Host.Prefab (invitation);
		mp.btnRInvitationAccept = new List<UIButton> ();
		mp.btnRInvitationDecline = new List<UIButton> ();
	}
}
