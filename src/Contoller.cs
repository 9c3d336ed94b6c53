/*
 * Runs a three-reel, five-line slot machine built from NGUI sprites, in single-player or networked
 * multiplayer mode as chosen by the "IsMultiPlayer" player preference. Chips are kept in
 * PlayerPrefs, where selecting lines and raising or lowering bets moves chips at once, and each
 * spin then settles the rest of betAmount using addDuplicate. A spin runs SpinRile, then
 * SpinRileAfterHandle, which rebuilds the reels through BtnReset and InitializeSlote (the latter
 * may force a winning line) and starts the stop tweens. SpinFinish and Result then read the tags
 * of the nine visible icons and pay per line. In multiplayer, the CustomLogicMultiplayer methods
 * overwrite the visible icons with columns from the network, and Resume rebuilds the reels five
 * seconds after each result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Scene singleton for the slot screen, reached through Instance. Most state is shared between the
/// button handlers and the coroutines, so the order of calls matters: the reels must be rebuilt
/// before the showcase arrays are read, and the showcase arrays must be filled before Result runs.
/// </summary>
public class Contoller : MonoBehaviour
{
		//For Img Spin
		public static Contoller  Instance;
		/// <summary>
		/// Three reel containers, one per column; moving each one down with a tween is what makes
		/// its reel spin.
		/// </summary>
		public List<GameObject> lineParent;	
		/// <summary>
		/// Five line checkbox objects, one per pay line; AssignChackBox fills them by child name
		/// "1" to "5".
		/// </summary>
		public List<GameObject> chackBox;
		public List<GameObject> icones;	
		/// <summary>
		/// Icon prefabs for the reels; InitializeSlote draws indices 0 to 10, so at least 11
		/// entries are needed. Network columns use 1-based numbers into this list.
		/// </summary>
		public List<GameObject> iconesNew;	
	
		// For Spin Amount
		float posLine1;
		/// <summary>
		/// posLine1 to posLine3 hold the local y of the next icon added to each reel; they must be
		/// reset to -120 before each InitializeSlote or the new reels would start where the old
		/// ones ended.
		/// </summary>
		float posLine2;
		float posLine3;
	
		//For Result
		public UILabel lblResult;
		/// <summary>
		/// Tags of the three visible cells of each reel, index 0 upper, 1 middle, 2 lower; each
		/// list needs three entries because Result and BtnReset write indices 0 to 2.
		/// </summary>
		public List<string> col_1;
		public List<string> col_2;
		public List<string> col_3;
		/// <summary>
		/// Selected pay lines as the strings "1" to "5"; the result checks and the bet buttons test
		/// membership by these strings.
		/// </summary>
		public List<string> chackBoxPayLine = new List<string> ();
		/// <summary>
		/// Set by SpinFinish and cleared when a result coroutine begins scoring.
		/// </summary>
		public bool isSpinFinish;
		/// <summary>
		/// False until the first SpinRileAfterHandle passes its check, so the first spin charges
		/// nothing extra beyond the chips already taken when lines were selected.
		/// </summary>
		bool isStart;
		/// <summary>
		/// Becomes true after the first spin; until then BtnBack refunds betAmount.
		/// </summary>
		bool isSpinFirst;
		/// <summary>
		/// Five highlight objects, one per pay line, turned on for each winning line and off on
		/// reset.
		/// </summary>
		public List<GameObject> payLine;
		
		public GameObject ristrictPanle;
		public GameObject handle;
		/// <summary>
		/// Labels addressed by index: 2 remaining spins, 3 bronze, 4 silver, 5 gold, 6 bet, 7 win
		/// amount; at least eight are needed.
		/// </summary>
		public List<UILabel> lblInGame;
		/// <summary>
		/// Multiplier per pay line, starting at 1; each line costs 2 chips per step and pays its
		/// line value times this.
		/// </summary>
		List<int> betPerPayLine = new List<int> ();
		/// <summary>
		/// Only DeselectLine changes this; it grows by the chips each deselection returns.
		/// </summary>
		public float balance;	
		/// <summary>
		/// Total bet over selected lines, in chips; it rises and falls by the same amounts taken
		/// from or returned to BronzeChips.
		/// </summary>
		public float betAmount;
		/// <summary>
		/// Counts the chips taken by BtnAdd and by selecting lines since the last spin, less those
		/// that BtnDeduct and deselecting gave back. SpinRileAfterHandle adds them back after
		/// deducting the full betAmount, so those chips are charged once.
		/// </summary>
		public float addDuplicate;
		/// <summary>
		/// Spins since the last forced win; SpinRile raises it and InitializeSlote resets it when
		/// it forces one.
		/// </summary>
		int spinNo;
		
		//For Spin Rille
		int reel1Elements = 150;
		/// <summary>
		/// Reel lengths 150, 250 and 350; the tween end points in BtnReset and SpinRileAfterHandle
		/// depend on them, so changing a length means changing its target too.
		/// </summary>
		int reel2Elements = 250;
		int reel3Elements = 350;	

		// Set Value show case
		public GameObject[] line1ShowCase;
		/// <summary>
		/// The icons that end up visible after a stop: index 0 is the last child of the reel (local
		/// y 120 once stopped), 1 the next-to-last (y 0), 2 the one before (y -120).
		/// </summary>
		public GameObject[] line2ShowCase;
		public GameObject[] line3ShowCase;	
		
		//For Multiple Scree
		public GameObject UIHelp;
		public GameObject UIGamePlayScreen;
		public GameObject UISettings;
		//For Logged User Name
		public UILabel lblCurrentPlayerName;

	/// <summary>
	/// Set by BtnAdd and cleared when a spin starts; it relaxes the balance test in SpinRile and
	/// SpinRileAfterHandle from greater-than to greater-or-equal.
	/// </summary>
	bool isAbleToSpin;
		/// <summary>
		/// Keeps the device screen on and publishes this instance for other scripts.
		/// </summary>
		void Awake ()
		{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				Instance = this;
		}

		/// <summary>
		/// Reads the stored player name, prepares the chip totals, sets up lines and bets, then
		/// builds the first reels.
		/// </summary>
		void Start ()
		{
			lblCurrentPlayerName.text = PlayerPrefs.GetString("userName");
				// Each showcase holds the three visible icons of one reel; InitializeSlote fills
				// them.
				line1ShowCase = new GameObject[3];
				line2ShowCase = new GameObject[3];
				line3ShowCase = new GameObject[3];
				// Done before any chip is taken, so a first run starts from the 500 bronze chips
				// set by UpdateChipes.
				UpdateChipes ();
				// In single player all five lines are selected at once, charging 2 chips each (10
				// in total) and raising betAmount and addDuplicate by 10, and the checkboxes are
				// hidden so the selection can't change.
				if(PlayerPrefs.GetInt("IsMultiPlayer") == 0)
				{
					for (int j = 0; j < 5; j++)
					{
						ChackBoxControll(""+(j+1),true);
						chackBox[j].SetActive(false);
					}
				}

				// Overwritten with the "000" format by UpdateChipes or UpdateLable calls made
				// later.
				lblInGame [3].text = PlayerPrefs.GetFloat ("BronzeChips").ToString ();
				lblInGame [6].text = betAmount.ToString ();
				// betPerPayLine is filled here, after the line selection above; selecting doesn't
				// read it, but deselecting and the result code do.
				for (int i = 0; i < 5; i++) {
						payLine [i].SetActive (false);
						betPerPayLine.Add (1);
				}
				// Start icons one slot below the reel origin, so with the reel at 0 the first
				// three icons sit at y -120, 0 and 120.
				posLine1 = -120f;
				posLine2 = -120f;
				posLine3 = -120f;
				InitializeSlote ();
		}
	
		//Slote Initialize
		void InitializeSlote ()
		{
				
				// Builds reel 1 bottom to top, 120 apart: icon i sits at y -120 + 120 * i, so icon
				// 149 is at 17760 and lands at 120 once the reel is tweened to -17640.
				for (int i = 0; i < reel1Elements; i++) {
						// Random.Range with int bounds excludes the upper bound, so this draws
						// icon indices 0 to 10.
						GameObject goLine1 = NGUITools.AddChild (lineParent [0], iconesNew [Random.Range (0, 11)]);
						goLine1.transform.localPosition = new Vector3 (-150f, posLine1, 0);
						posLine1 += 120f;
						goLine1.name = i + "";
						// The last three icons are the ones visible after the stop; they are
						// stored top-first (149 in slot 0), the same way the result code reads
						// them.
						if (i == reel1Elements - 3) {
								line1ShowCase [2] = goLine1;
						} else if (i == reel1Elements - 2) {
								line1ShowCase [1] = goLine1;
						} else if (i == reel1Elements - 1) {
								line1ShowCase [0] = goLine1;
						}
				}	

				for (int j = 0; j < reel2Elements; j++) {
						GameObject goLine2 = NGUITools.AddChild (lineParent [1], iconesNew [Random.Range (0, 11)]);

						goLine2.transform.localPosition = new Vector3 (0, posLine2, 0);
						posLine2 += 120f;
						goLine2.name = j + "";
						if (j == reel2Elements - 3) {
								line2ShowCase [2] = goLine2;

						} else if (j == reel2Elements - 2) {
								line2ShowCase [1] = goLine2;

						} else if (j == reel2Elements - 1) {
								line2ShowCase [0] = goLine2;

						}
				}			

				for (int k = 0; k < reel3Elements; k++) {
						GameObject goLine3 = NGUITools.AddChild (lineParent [2], iconesNew [Random.Range (0, 11)]);
						goLine3.transform.localPosition = new Vector3 (150f, posLine3, 0);
						posLine3 += 120f;
						goLine3.name = k + "";
	
						if (k == reel3Elements - 3) {
								line3ShowCase [2] = goLine3;
						} else if (k == reel3Elements - 2) {
								line3ShowCase [1] = goLine3;
						} else if (k == reel3Elements - 1) {
								line3ShowCase [0] = goLine3;
						}
				}
				// The same icon is used for every line forced on this spin.
				int randinHero = Random.Range (0, 11);
				// The threshold is drawn anew each time from 2, 3 or 4: with spinNo 2 a win is
				// forced one time in three, with 3 two times in three, and with 4 always.
				if (spinNo >= Random.Range (2, 5)) {
					spinNo = 0;
						switch (Random.Range (0, 2)) {
						case 0:
								CustomWinLogic (Random.Range (1, 6), randinHero);	
								break;

						case 1:
								CustomWinLogic (Random.Range (1, 3), randinHero);
								CustomWinLogic (Random.Range (3, 6), randinHero);	
								break;

						}
				}


		}

		
		//Check for Win line
		void Line1 (int winIcone)
		{
				Vector3 [] lastPos = new Vector3[3];

				lastPos [0] = lineParent [0].transform.FindChild ((reel1Elements - 1) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 1) + "").gameObject);
		
				lastPos [1] = lineParent [1].transform.FindChild ((reel2Elements - 1) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 1) + "").gameObject);


				lastPos [2] = lineParent [2].transform.FindChild ((reel3Elements - 1) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 1) + "").gameObject);

				// Replacement icons reuse the index name, which is how FindChild locates cells in
				// this and the CustomLogicMultiplayer methods.
				GameObject goLine1 = NGUITools.AddChild (lineParent [0], iconesNew [winIcone]);
				goLine1.name = (reel1Elements - 1) + "";
				goLine1.transform.localPosition = lastPos [0];
				line1ShowCase [0] = goLine1;

				GameObject goLine2 = NGUITools.AddChild (lineParent [1], iconesNew [winIcone]);
				goLine2.name = (reel2Elements - 1) + "";
				goLine2.transform.localPosition = lastPos [1];
				line2ShowCase [0] = goLine2;

				GameObject goLine3 = NGUITools.AddChild (lineParent [2], iconesNew [winIcone]);
				goLine3.name = (reel3Elements - 1) + "";
				goLine3.transform.localPosition = lastPos [2];
				line3ShowCase [0] = goLine3;

		}	

		void Line2 (int winIcone)
		{
				Vector3 [] lastPos = new Vector3[3];
		
				lastPos [0] = lineParent [0].transform.FindChild ((reel1Elements - 1) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 1) + "").gameObject);
		
				lastPos [1] = lineParent [1].transform.FindChild ((reel2Elements - 2) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 2) + "").gameObject);
		
				lastPos [2] = lineParent [2].transform.FindChild ((reel3Elements - 3) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 3) + "").gameObject);

				GameObject goLine1 = NGUITools.AddChild (lineParent [0], iconesNew [winIcone]);
				goLine1.name = (reel1Elements - 1) + "";
				goLine1.transform.localPosition = lastPos [0];
				line1ShowCase [0] = goLine1;

				GameObject goLine2 = NGUITools.AddChild (lineParent [1], iconesNew [winIcone]);
				goLine2.name = (reel2Elements - 2) + "";
				goLine2.transform.localPosition = lastPos [1];
				line2ShowCase [1] = goLine2;

				GameObject goLine3 = NGUITools.AddChild (lineParent [2], iconesNew [winIcone]);
				goLine3.name = (reel3Elements - 3) + "";
				goLine3.transform.localPosition = lastPos [2];
				line3ShowCase [2] = goLine3;
		}

		void Line3 (int winIcone)
		{
				Vector3 [] lastPos = new Vector3[3];
		
				lastPos [0] = lineParent [0].transform.FindChild ((reel1Elements - 3) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 3) + "").gameObject);
		
				lastPos [1] = lineParent [1].transform.FindChild ((reel2Elements - 2) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 2) + "").gameObject);
		
				lastPos [2] = lineParent [2].transform.FindChild ((reel3Elements - 1) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 1) + "").gameObject);

		
				GameObject goLine1 = NGUITools.AddChild (lineParent [0], iconesNew [winIcone]);
				goLine1.name = (reel1Elements - 3) + "";
				goLine1.transform.localPosition = lastPos [0];
				line1ShowCase [2] = goLine1;

				GameObject goLine2 = NGUITools.AddChild (lineParent [1], iconesNew [winIcone]);
				goLine2.name = (reel2Elements - 2) + "";
				goLine2.transform.localPosition = lastPos [1];
				line2ShowCase [1] = goLine2;

				GameObject goLine3 = NGUITools.AddChild (lineParent [2], iconesNew [winIcone]);
				goLine3.name = (reel3Elements - 1) + "";
				goLine3.transform.localPosition = lastPos [2];
				line3ShowCase [0] = goLine3;
		}

		void Line4 (int winIcone)
		{
				Vector3 [] lastPos = new Vector3[3];
		
				lastPos [0] = lineParent [0].transform.FindChild ((reel1Elements - 1) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 1) + "").gameObject);
		
				lastPos [1] = lineParent [1].transform.FindChild ((reel2Elements - 2) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 2) + "").gameObject);
		
				lastPos [2] = lineParent [2].transform.FindChild ((reel3Elements - 1) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 1) + "").gameObject);

				GameObject goLine1 = NGUITools.AddChild (lineParent [0], iconesNew [winIcone]);
				goLine1.name = (reel1Elements - 1) + "";
				goLine1.transform.localPosition = lastPos [0];
				line1ShowCase [0] = goLine1;

				GameObject goLine2 = NGUITools.AddChild (lineParent [1], iconesNew [winIcone]);
				goLine2.name = (reel2Elements - 2) + "";
				goLine2.transform.localPosition = lastPos [1];
				line2ShowCase [1] = goLine2;

				GameObject goLine3 = NGUITools.AddChild (lineParent [2], iconesNew [winIcone]);
				goLine3.name = (reel3Elements - 1) + "";
				goLine3.transform.localPosition = lastPos [2];
				line3ShowCase [0] = goLine3;
		}

		void Line5 (int winIcone)
		{
				Vector3 [] lastPos = new Vector3[3];
		
				lastPos [0] = lineParent [0].transform.FindChild ((reel1Elements - 3) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 3) + "").gameObject);
		
				lastPos [1] = lineParent [1].transform.FindChild ((reel2Elements - 2) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 2) + "").gameObject);
		
				lastPos [2] = lineParent [2].transform.FindChild ((reel3Elements - 3) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 3) + "").gameObject);

				GameObject goLine1 = NGUITools.AddChild (lineParent [0], iconesNew [winIcone]);
				goLine1.name = (reel1Elements - 3) + "";
				goLine1.transform.localPosition = lastPos [0];
				line1ShowCase [2] = goLine1;

				GameObject goLine2 = NGUITools.AddChild (lineParent [1], iconesNew [winIcone]);
				goLine2.name = (reel2Elements - 2) + "";
				goLine2.transform.localPosition = lastPos [1];
				line2ShowCase [1] = goLine2;

				GameObject goLine3 = NGUITools.AddChild (lineParent [2], iconesNew [winIcone]);
				goLine3.name = (reel3Elements - 3) + "";
				goLine3.transform.localPosition = lastPos [2];
				line3ShowCase [2] = goLine3;
		}
	
	
		//All publick Btn
		public void BtnSetting ()
		{
				// The settings screen replaces the game screen; neither the reels nor the bets
				// change.
				UISettings.SetActive (true);
				UIGamePlayScreen.SetActive (false);

		}

		public void BtnHelp ()
		{
				UIHelp.SetActive (true);
				UIGamePlayScreen.SetActive (false);
		}

		/// <summary>
		/// Leaves for the "Login" scene; before the first spin the chips held by betAmount are
		/// handed back, and in multiplayer the network session is closed first.
		/// </summary>
		public void BtnBack ()
		{

				// Example: after the single-player start took 10 chips for five lines, leaving at
				// once adds those 10 back.
				if (!isSpinFirst) {
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + betAmount);
				}
				if (PlayerPrefs.GetInt ("IsMultiPlayer") == 1) {
			appwarp.Instance.Disconnect();
				}
				Application.LoadLevel ("Login");
		}


		/// <summary>
		/// Raises the bet by one step on every selected line, taking 2 chips per line at once and
		/// counting them in addDuplicate so the next spin doesn't charge them again.
		/// </summary>
		public void BtnAdd ()
		{
				UpdateChipes ();
				// The range is checked once, before any line is charged; with five lines and 10
				// chips the loop below can bring the balance to 0.
				if(PlayerPrefs.GetFloat("BronzeChips") > 9 && PlayerPrefs.GetFloat("BronzeChips") <= 5000)
				{
					if (chackBoxPayLine.Contains ("1")) {
						addDuplicate += 2;
						betPerPayLine [0]++;
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - 2);
						betAmount += 2;
					}
					if (chackBoxPayLine.Contains ("2")) {
						addDuplicate += 2;
						betPerPayLine [1]++;
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - 2);
						betAmount += 2;
					}
					if (chackBoxPayLine.Contains ("3")) {
						addDuplicate += 2;
						betPerPayLine [2]++;
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - 2);
						betAmount += 2;
					}
					if (chackBoxPayLine.Contains ("4")) {
						addDuplicate += 2;
						betPerPayLine [3]++;
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - 2);
						betAmount += 2;
					}
					if (chackBoxPayLine.Contains ("5")) {
						addDuplicate += 2;
						betPerPayLine [4]++;
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - 2);
						betAmount += 2;
					}
					// Allows SpinRile to start even if the balance is now 0, as long as the balance
					// covers what the spin still charges.
					isAbleToSpin = true;
					UpdateLable ();
				}

		}

		/// <summary>
		/// Lowers the bet by one step on each selected line whose multiplier is above 1, returning
		/// 2 chips per line; lines already at 1 stay there.
		/// </summary>
		public void BtnDeduct ()
		{
			UpdateChipes ();

				if (chackBoxPayLine.Contains ("1") && betPerPayLine [0] > 1) {

								betPerPayLine [0]--;
								addDuplicate -= 2;
								PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2);
								betAmount -= 2;

				}
				if (chackBoxPayLine.Contains ("2") && betPerPayLine [1] > 1) {

								betPerPayLine [1]--;
								addDuplicate -= 2;
								PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2);
								betAmount -= 2;
						
				}
				if (chackBoxPayLine.Contains ("3") && betPerPayLine [2] > 1) {

								betPerPayLine [2]--;
								addDuplicate -= 2;
								PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2);
								betAmount -= 2;
						
				}
				if (chackBoxPayLine.Contains ("4") && betPerPayLine [3] > 1) {

								betPerPayLine [3]--;
								addDuplicate -= 2;
								PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2);
								betAmount -= 2;
						
				}
				if (chackBoxPayLine.Contains ("5") && betPerPayLine [4] > 1) {

								betPerPayLine [4]--;
								addDuplicate -= 2;
								PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2);
								betAmount -= 2;
						
				}
				UpdateLable ();
		}

		/// <summary>
		/// Maps a line number to the method that forces it; values outside 1 to 5 do nothing.
		/// </summary>
		void CustomWinLogic (int winLines,int winIcone)
		{
				switch (winLines) {
		
				case  1:
						Line1 (winIcone);
						break;
		
				case  2:
						Line2 (winIcone);
						break;
		
				case  3:
						Line3 (winIcone);
						break;
		
				case  4:
						Line4 (winIcone);
						break;
		
				case  5:
						Line5 (winIcone);
						break;
		
				}

		}

		/// <summary>
		/// Clears win markers and result text, rebuilds all reels from scratch at origin 0, and in
		/// single player starts the stop tweens. The tween targets are -(reel length - 3) * 120 and
		/// match the ends computed in InitializeSlote: -17640, -29640 and -41640,
		/// with durations of 8, 14 and 18 seconds.
		/// </summary>
		public void BtnReset ()
		{
			// The chip conversion runs before each rebuild, so the tier labels stay current.
			UpdateChipes ();
				for (int i = 0; i < 5; i++) {
						payLine [i].SetActive (false);
				}
				lblResult.text = "";
				lineParent [0].transform.localPosition = new Vector3 (0, 0, 0);
				lineParent [1].transform.localPosition = new Vector3 (0, 0, 0);
				lineParent [2].transform.localPosition = new Vector3 (0, 0, 0);


				// Each icon carries a UISprite, so this removes every reel icon before the new
				// ones are added.
				foreach (UISprite child in lineParent [0].GetComponentsInChildren<UISprite>()) {
						Destroy (child.gameObject);
				}
				foreach (UISprite child in lineParent [1].GetComponentsInChildren<UISprite>()) {
						Destroy (child.gameObject);
				}
				foreach (UISprite child in lineParent [2].GetComponentsInChildren<UISprite>()) {
						Destroy (child.gameObject);
				}
				// Clears the last result so no old tags remain before Result fills them again.
				for (int i = 0; i < 3; i++) {

						col_1 [i] = "";
						col_2 [i] = "";
						col_3 [i] = "";
			
				}
				// Reset needed so the rebuilt reel starts at y -120 again and the tween end points
				// still land on the last three icons.
				posLine1 = -120f;
				posLine2 = -120f;
				posLine3 = -120f;
				InitializeSlote ();
				// In multiplayer, BtnReset only rebuilds the reels. SpinRileAfterHandle starts the
				// tweens, after the network columns arrive.
				if(PlayerPrefs.GetInt("IsMultiPlayer") == 0)
				{
					TweenPosition.Begin(lineParent[0],8, new Vector3(0,-17640f,0));
					TweenPosition.Begin(lineParent[1],14, new Vector3(0,-29640f,0));
					TweenPosition.Begin(lineParent[2],18, new Vector3(0,-41640f,0));
				}

		

		}

		/// <summary>
		/// A spin needs at least one selected line or a remaining free spin, plus the chips that
		/// SpinRileAfterHandle checks. ristrictPanle is shown to block input until the result is
		/// shown.
		/// </summary>
		public void SpinRile ()
		{
				UnityEngine.Debug.Log (chackBoxPayLine.Count + " & " + PlayerPrefs.GetInt ("RemainingSpin"));
				// A free spin is allowed with no lines selected, but the inner check still needs
				// selected lines or isAbleToSpin.
				if (chackBoxPayLine.Count > 0 || PlayerPrefs.GetInt ("RemainingSpin") > 0) {
						if ((chackBoxPayLine.Count > 0 && PlayerPrefs.GetFloat ("BronzeChips") > betAmount - addDuplicate)
								|| (isAbleToSpin && PlayerPrefs.GetFloat ("BronzeChips") >= betAmount - addDuplicate)) {
								ristrictPanle.SetActive (true);
								// Counted here, before SpinRileAfterHandle calls BtnReset, so the
								// forced-win check in InitializeSlote sees this spin.
								spinNo++;
								// One free spin is used up for each spin started while any remain.
								if (PlayerPrefs.GetInt ("RemainingSpin") > 0)
										PlayerPrefs.SetInt ("RemainingSpin", PlayerPrefs.GetInt ("RemainingSpin") - 1);

								StartCoroutine (SpinRileAfterHandle ());
								handle.GetComponent<Animation> ().Play ();
								lblInGame [2].text = PlayerPrefs.GetInt ("RemainingSpin").ToString ();
						}

				}
		
		}

		/// <summary>
		/// Waits 0.45 s after the handle animation starts, then checks chips again, starts the
		/// reels and settles the bet.
		/// </summary>
		public IEnumerator SpinRileAfterHandle ()
		{
				yield return new WaitForSeconds (0.45f);
				isSpinFirst = true;
		
				// The balance must exceed what the spin still charges, betAmount less addDuplicate.
				// Just after BtnAdd it need only cover it. SpinRile checks the same before it starts.
				if ((chackBoxPayLine.Count > 0 && PlayerPrefs.GetFloat ("BronzeChips") > betAmount - addDuplicate)
						|| (isAbleToSpin && PlayerPrefs.GetFloat ("BronzeChips") >= betAmount - addDuplicate)) {
						isAbleToSpin = false;
						if (PlayerPrefs.GetInt ("IsMultiPlayer") == 0) {

								// BtnReset rebuilds the reels and, in single player, starts the
								// tweens.
								BtnReset ();
								
						} else {
								// In multiplayer the reels were already rebuilt (by Resume), so
								// only the tweens start here.
								appwarp.Instance.lableWaitIndicator.text = string.Empty;
								TweenPosition.Begin(lineParent[0],8, new Vector3(0,-17640f,0));
								TweenPosition.Begin(lineParent[1],14, new Vector3(0,-29640f,0));
								TweenPosition.Begin(lineParent[2],18, new Vector3(0,-41640f,0));
				}

						// Net charge is betAmount less addDuplicate. Example: bet 20 after one
						// BtnAdd on five lines (addDuplicate 10): 20 taken, 10 given back, so 10
						// more are charged and the line chips paid 20 in all.
						if (isStart) {
								PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - betAmount);
								PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + addDuplicate);
								addDuplicate = 0;
								UpdateLable ();
				
						}
						isStart = true;
				}
				// Cleared even when the check failed, so chips taken before a refused spin are no
				// longer subtracted from the next charge.
				addDuplicate = 0;
		}

		/// <summary>
		/// Marks the spin as finished and scores it; it must run only after the showcase arrays
		/// hold the final icons.
		/// </summary>
		public void SpinFinish ()
		{
				isSpinFinish = true;
				Result ();
		}

		/// <summary>
		/// Copies the tags of the nine visible icons into the column lists, then scores them; icons
		/// count as equal when their tags match, whatever their prefab.
		/// </summary>
		public void Result ()
		{
		
				for (int i = 0; i < 3; i++) {
						col_1 [i] = line1ShowCase [i].tag;
						col_2 [i] = line2ShowCase [i].tag;
						col_3 [i] = line3ShowCase [i].tag;
				}


				// Single player scores at once at full pay; multiplayer divides winnings by the
				// number of joined users.
				if (PlayerPrefs.GetInt ("IsMultiPlayer") == 0)
						StartCoroutine (ResultSinglePlayer ());
				else
						StartCoroutine (ResultMultiPlayer ());

		}

		/// <summary>
		/// Checks the five pay lines against the tags in col_1 to col_3, pays each selected winning
		/// line into BronzeChips, and unblocks input.
		/// </summary>
		IEnumerator ResultSinglePlayer ()
		{
				 
				int lineNo = 0;
				float winAmount = 0f;
				// Puts the win label at its start point; on a win it is tweened from here toward
				// (-44, 147).
				lblInGame [7].transform.localPosition = new Vector3 (45f, 46f, 0);		
				yield return new WaitForSeconds (0.5f);
				float[] line = { 100 * 0.3f, 100 * 0.2f, 100 * 0.2f, 100 * 0.2f, 100 * 0.35f, 100 * 0.35f };
				isSpinFinish = false;

				if (col_1 [0].Equals (col_2 [0])
						&& (col_1 [0].Equals (col_3 [0]))
						&& chackBoxPayLine.Contains ("1")) {	
						lineNo++;
						// Example: a line-1 win with multiplier 3 adds 30 * 3 = 90 to winAmount
						// and to BronzeChips.
						winAmount += line [0] * betPerPayLine [0];
						payLine [0].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [0] * betPerPayLine [0]);
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}

//				Line 2

				if (col_1 [0].Equals (col_2 [1])
						&& (col_1 [0].Equals (col_3 [2]))
						&& chackBoxPayLine.Contains ("2")) {	
						lineNo++;
						winAmount += line [1] * betPerPayLine [1];
						payLine [1].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [1] * betPerPayLine [1]);	
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}

//				Line 3

				if (col_1 [2].Equals (col_2 [1])
						&& (col_1 [2].Equals (col_3 [0]))
						&& chackBoxPayLine.Contains ("3")) {	
						lineNo++;
						winAmount += line [2] * betPerPayLine [2];
						payLine [2].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [2] * betPerPayLine [2]);	
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}
//				Line 4

				if (col_1 [0].Equals (col_2 [1])
						&& (col_1 [0].Equals (col_3 [0]))
						&& chackBoxPayLine.Contains ("4")) {	
						lineNo++;
						winAmount += line [3] * betPerPayLine [3];
						payLine [3].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [3] * betPerPayLine [3]);	
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}

//				Line5

				if (col_1 [2].Equals (col_2 [1])
						&& (col_1 [2].Equals (col_3 [2]))
						&& chackBoxPayLine.Contains ("5")) {	
						lineNo++;
						winAmount += line [4] * betPerPayLine [4];
						payLine [4].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [4] * betPerPayLine [4]);	
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}
				// Several winning lines are added into one amount shown on the win label; with no
				// win, only the losing sound plays.
				if (lineNo > 0) {

						lblInGame [7].text = winAmount.ToString ();
						lblInGame [7].GetComponent<TweenAlpha> ().value = 1f;
						TweenPosition.Begin (lblInGame [7].gameObject, 1, new Vector3 (-44f, 147f, 0));
			
				} else {
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.WrongSound);
				}

				// Input returns only after scoring, since SpinRile's handler turned this panel on.
				ristrictPanle.SetActive (false);

		}

		/// <summary>
		/// Scores the same five lines as single player, but each win is divided by the joined-user
		/// count, and instead of unblocking input it starts Resume.
		/// </summary>
		IEnumerator ResultMultiPlayer ()
		{
				int lineNo = 0;
				float winAmount = 0f;

				// Read before the wait, so the divisor is the count at the moment scoring began.
				int userInGame = appwarp.Instance.noOfJoinedUser;
				lblInGame [7].transform.localPosition = new Vector3 (45f, 86f, 0);		
				yield return new WaitForSeconds (0.5f);

				float[] line = { 100 * 0.3f, 100 * 0.2f, 100 * 0.2f, 100 * 0.2f, 100 * 0.35f, 100 * 0.35f };
		
		
				isSpinFinish = false;
				// Line 1

				if (col_1 [0].Equals (col_2 [0])
						&& (col_1 [0].Equals (col_3 [0]))
						&& chackBoxPayLine.Contains ("1")) {	
						lineNo++;
						// Example: a line-1 win with multiplier 3 and three users gives 30 * 3 / 3
						// = 30 chips.
						winAmount += line [0] * betPerPayLine [0] / userInGame;
						payLine [0].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [0] * betPerPayLine [0] / userInGame);
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				
				}
//				Line 2

				if (col_1 [0].Equals (col_2 [1])
						&& (col_1 [0].Equals (col_3 [2]))
						&& chackBoxPayLine.Contains ("2")) {	
						lineNo++;
						winAmount += line [1] * betPerPayLine [1] / userInGame;
						payLine [1].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [1] * betPerPayLine [1] / userInGame);
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}

//				Line 3

				if (col_1 [2].Equals (col_2 [1])
						&& (col_1 [2].Equals (col_3 [0]))
						&& chackBoxPayLine.Contains ("3")) {	
						lineNo++;
						winAmount += line [2] * betPerPayLine [2] / userInGame;
						payLine [2].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [2] * betPerPayLine [2] / userInGame);
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}
//				Line 4

				if (col_1 [0].Equals (col_2 [1])
						&& (col_1 [0].Equals (col_3 [0]))
						&& chackBoxPayLine.Contains ("4")) {	
						lineNo++;
						winAmount += line [3] * betPerPayLine [3] / userInGame;
						payLine [3].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [3] * betPerPayLine [3] / userInGame);
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}

//				Line5

				if (col_1 [2].Equals (col_2 [1])
						&& (col_1 [2].Equals (col_3 [2]))
						&& chackBoxPayLine.Contains ("5")) {	
						lineNo++;						
						winAmount += line [4] * betPerPayLine [4] / userInGame;
						payLine [4].SetActive (true);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + line [4] * betPerPayLine [4] / userInGame);
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.correctSound);
				}
				if (lineNo > 0) {
				
						lblInGame [7].text = winAmount.ToString ();
						lblInGame [7].GetComponent<TweenAlpha> ().value = 1f;
						TweenPosition.Begin (lblInGame [7].gameObject, 1, new Vector3 (-270f, 150f, 0));
			
				} else {
						MusicManagers.sharedInstance.playSoundEffects(SoundEffects.WrongSound);
				}

				// The result stays on screen for five seconds before Resume rebuilds the reels.
				StartCoroutine(Resume());
		}
		/// <summary>
		/// After five seconds, rebuilds the reels (without tweens in multiplayer) and tells the
		/// network layer to continue.
		/// </summary>
		IEnumerator Resume ()
		{
			yield return new WaitForSeconds(5);
			BtnReset ();
			appwarp.Instance.ResumeGame();

	}


		/// <summary>
		/// Handles a line checkbox: name is "1" to "5". Selecting takes 2 chips and counts them in
		/// addDuplicate; deselecting calls DeselectLine to return the line's whole stake.
		/// </summary>
		public void ChackBoxControll (string name, bool state)
		{

				
				// int.Parse throws on a name that isn't a number; names outside 1 to 5 remove the
				// string but return no chips.
				if (!state) {
						chackBoxPayLine.Remove (name);
					DeselectLine (int.Parse (name));
						
				} else {
					
						
						// Only the base cost of 2 is charged, because the line's multiplier is 1
						// when it is not selected.
						chackBoxPayLine.Add (name);
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - 2);
						betAmount += 2;
						addDuplicate += 2;
						UpdateLable ();
				}
		}

		/// <summary>
		/// Returns everything staked on one line, 2 chips per multiplier step, and sets the line
		/// back to multiplier 1.
		/// </summary>
		void DeselectLine (int noChack)
		{
				switch (noChack) {
				case 1:

						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2 * betPerPayLine [0]);
						balance += 2 * betPerPayLine [0];
						betAmount -= 2 * betPerPayLine [0];
						addDuplicate -= 2 * betPerPayLine [0];
						betPerPayLine [0] = 1;
						break;

				case 2:

						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2 * betPerPayLine [1]);
						balance += 2 * betPerPayLine [1];
						betAmount -= 2 * betPerPayLine [1];
						addDuplicate -= 2 * betPerPayLine [1];
						betPerPayLine [1] = 1;
						break;
			
				case 3:

						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2 * betPerPayLine [2]);
						balance += 2 * betPerPayLine [2];
						betAmount -= 2 * betPerPayLine [2];
						addDuplicate -= 2 * betPerPayLine [2];
						betPerPayLine [2] = 1;
						break;
			
				case 4:

						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2 * betPerPayLine [3]);
						balance += 2 * betPerPayLine [3];
						betAmount -= 2 * betPerPayLine [3];
						addDuplicate -= 2 * betPerPayLine [3];
						betPerPayLine [3] = 1;

						break;
			
				case 5:
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 2 * betPerPayLine [4]);
						balance += 2 * betPerPayLine [4];
						betAmount -= 2 * betPerPayLine [4];
						addDuplicate -= 2 * betPerPayLine [4];
						betPerPayLine [4] = 1;

						break;
			
				}
				UpdateLable ();
	

		}

		/// <summary>
		/// Refreshes the bronze, free-spin and bet labels from PlayerPrefs and fades out the win
		/// label; in multiplayer it also sends the amounts through the network layer.
		/// </summary>
		public void UpdateLable ()
		{
				// Format "000" pads to at least three digits, so 5 chips read "005".
				lblInGame [3].text = PlayerPrefs.GetFloat ("BronzeChips").ToString ("000");
				lblInGame [2].text = PlayerPrefs.GetInt ("RemainingSpin").ToString ();
				lblInGame [6].text = betAmount.ToString ();
				// Fades the win amount to invisible over 0.2 s; the result coroutines set its
				// alpha back to 1 on a win.
				TweenAlpha.Begin (lblInGame [7].gameObject, 0.2f, 0);
				if (PlayerPrefs.GetInt ("IsMultiPlayer") == 1) {
						appwarp.Instance.UpdateAmount ();
				}
		}

		/// <summary>
		/// Sets up 500 bronze chips on first run, converts chips between the bronze, silver and
		/// gold tiers, and refreshes the three tier labels.
		/// </summary>
		void UpdateChipes ()
		{
			// IsSet defaults to 0 when absent, so the 500-chip start happens only once per device.
			if(PlayerPrefs.GetInt("IsSet") == 0)
			{
				PlayerPrefs.SetFloat("BronzeChips",500);
				PlayerPrefs.SetInt("IsSet",1);

			}
				// Each of the four conversions runs at most once per call, in this order: bronze
				// above 130000 becomes one silver (100000 each), silver above 125 becomes one gold
				// (100 each), then the reverse trades when bronze is under 120000 or silver under
				// 120.
				if (PlayerPrefs.GetFloat ("BronzeChips") > 130000) {
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") - 100000);
						PlayerPrefs.SetFloat ("SilverChips", PlayerPrefs.GetFloat ("SilverChips") + 1);
				}
				if (PlayerPrefs.GetFloat ("SilverChips") > 125) {
						PlayerPrefs.SetFloat ("SilverChips", PlayerPrefs.GetFloat ("SilverChips") - 100);
						PlayerPrefs.SetFloat ("GoldChips", PlayerPrefs.GetFloat ("GoldChips") + 1);
				}
				// Example: bronze 100, silver 2, gold 0: the first two checks fail, this one gives
				// bronze 100100 and silver 1, and the last fails because gold is 0.
				if (PlayerPrefs.GetFloat ("BronzeChips") < 120000 && PlayerPrefs.GetFloat ("SilverChips") > 0) {
						PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 100000);
						PlayerPrefs.SetFloat ("SilverChips", PlayerPrefs.GetFloat ("SilverChips") - 1);
				}
				if (PlayerPrefs.GetFloat ("SilverChips") < 120 && PlayerPrefs.GetFloat ("GoldChips") > 0) {
						PlayerPrefs.SetFloat ("SilverChips", PlayerPrefs.GetFloat ("SilverChips") + 100);
						PlayerPrefs.SetFloat ("GoldChips", PlayerPrefs.GetFloat ("GoldChips") - 1);
				}
				lblInGame [3].text = PlayerPrefs.GetFloat ("BronzeChips").ToString ("000");
				lblInGame [4].text = PlayerPrefs.GetFloat ("SilverChips").ToString ("000");
				lblInGame [5].text = PlayerPrefs.GetFloat ("GoldChips").ToString ("000");
				
				float check1, check2, check3;
				float.TryParse (lblInGame [5].text, out check3);
				float.TryParse (lblInGame [4].text, out check2);
				float.TryParse (lblInGame [3].text, out check1);
				check3 *= 100;
				check2 += check3;
				check2 *= 100000;
				check1 += check2;

		}

		/// <summary>
		/// Fills chackBox from the children named "1" to "5" of the given object; chackBox must
		/// already hold five entries, because the list is written by index.
		/// </summary>
		public void AssignChackBox (GameObject chackbox)
		{
				for (int i=0; i<5; i++) {
						chackBox [i] = chackbox.transform.FindChild ("" + (i + 1)).gameObject;

				}
		}

		/// <summary>
		/// Replaces the three visible cells of reel 1 with icons from a network string of three
		/// comma-separated 1-based icon numbers, upper cell first.
		/// </summary>
		public void CustomLogicMultiplayer_1 (string collum_1)
		{
	
		
		
				Vector3 [] lastPos = new Vector3[3];
				// Example: "3,7,1" puts icons 2, 6 and 0 into the upper, middle and lower cells.
				// Fewer than three fields or a non-number throws.
				string[] collumValue_1 = collum_1.Split (',');	
		
				int[] col_1_Number = new int[3];
		
				col_1_Number [0] = int.Parse (collumValue_1 [0]);
				col_1_Number [1] = int.Parse (collumValue_1 [1]);
				col_1_Number [2] = int.Parse (collumValue_1 [2]);
		
				// The cells are found by index name, so this must run after InitializeSlote has
				// rebuilt the reel and before Result reads line1ShowCase.
				lastPos [0] = lineParent [0].transform.FindChild ((reel1Elements - 1) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 1) + "").gameObject);
		
				lastPos [1] = lineParent [0].transform.FindChild ((reel1Elements - 2) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 2) + "").gameObject);
		
				lastPos [2] = lineParent [0].transform.FindChild ((reel1Elements - 3) + "").localPosition;
				Destroy (lineParent [0].transform.FindChild ((reel1Elements - 3) + "").gameObject);

		
				// The new icons keep the old positions and go into the showcase slots that Result
				// reads.
				GameObject goLine1 = NGUITools.AddChild (lineParent [0], iconesNew [col_1_Number [0] - 1]);
				goLine1.transform.localPosition = lastPos [0];
				line1ShowCase [0] = goLine1;
	


				GameObject goLine2 = NGUITools.AddChild (lineParent [0], iconesNew [col_1_Number [1] - 1]);
				goLine2.transform.localPosition = lastPos [1];
				line1ShowCase [1] = goLine2;
	


				GameObject goLine3 = NGUITools.AddChild (lineParent [0], iconesNew [col_1_Number [2] - 1]);
				goLine3.transform.localPosition = lastPos [2];
				line1ShowCase [2] = goLine3;

		}

		/// <summary>
		/// Does the same for reel 2, taking its three icon numbers from collum_2 in upper, middle,
		/// lower order.
		/// </summary>
		public void CustomLogicMultiplayer_2 (string collum_2)
		{
		
		
		
				Vector3 [] lastPos = new Vector3[3];
				string[] collumValue_2 = collum_2.Split (',');
		
				int[] col_2_Number = new int[3];
		
				col_2_Number [0] = int.Parse (collumValue_2 [0]);
				col_2_Number [1] = int.Parse (collumValue_2 [1]);
				col_2_Number [2] = int.Parse (collumValue_2 [2]);
				
				lastPos [0] = lineParent [1].transform.FindChild ((reel2Elements - 1) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 1) + "").gameObject);
		
				lastPos [1] = lineParent [1].transform.FindChild ((reel2Elements - 2) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 2) + "").gameObject);
		
				lastPos [2] = lineParent [1].transform.FindChild ((reel2Elements - 3) + "").localPosition;
				Destroy (lineParent [1].transform.FindChild ((reel2Elements - 3) + "").gameObject);

		
				GameObject goLine1 = NGUITools.AddChild (lineParent [1], iconesNew [col_2_Number [0] - 1]);
				goLine1.transform.localPosition = lastPos [0];
				line2ShowCase [0] = goLine1;

		
				GameObject goLine2 = NGUITools.AddChild (lineParent [1], iconesNew [col_2_Number [1] - 1]);
				goLine2.transform.localPosition = lastPos [1];
				line2ShowCase [1] = goLine2;

				GameObject goLine3 = NGUITools.AddChild (lineParent [1], iconesNew [col_2_Number [2] - 1]);
				goLine3.transform.localPosition = lastPos [2];
				line2ShowCase [2] = goLine3;

		}

		/// <summary>
		/// Does the same for reel 3, taking its three icon numbers from collum_3.
		/// </summary>
		public void CustomLogicMultiplayer_3 (string collum_3)
		{
		
		
		
				Vector3 [] lastPos = new Vector3[3];
				string[] collumValue_3 = collum_3.Split (',');
				int[] col_3_Number = new int[3];
		
				col_3_Number [0] = int.Parse (collumValue_3 [0]);
				col_3_Number [1] = int.Parse (collumValue_3 [1]);
				col_3_Number [2] = int.Parse (collumValue_3 [2]);
		
				lastPos [0] = lineParent [2].transform.FindChild ((reel3Elements - 1) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 1) + "").gameObject);
		
				lastPos [1] = lineParent [2].transform.FindChild ((reel3Elements - 2) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 2) + "").gameObject);
		
				lastPos [2] = lineParent [2].transform.FindChild ((reel3Elements - 3) + "").localPosition;
				Destroy (lineParent [2].transform.FindChild ((reel3Elements - 3) + "").gameObject);

			
		
				GameObject goLine1 = NGUITools.AddChild (lineParent [2], iconesNew [col_3_Number [0] - 1]);
				goLine1.transform.localPosition = lastPos [0];
				line3ShowCase [0] = goLine1;
			

				GameObject goLine2 = NGUITools.AddChild (lineParent [2], iconesNew [col_3_Number [1] - 1]);
				goLine2.transform.localPosition = lastPos [1];
				line3ShowCase [1] = goLine2;
		

				GameObject goLine3 = NGUITools.AddChild (lineParent [2], iconesNew [col_3_Number [2] - 1]);
				goLine3.transform.localPosition = lastPos [2];
				line3ShowCase [2] = goLine3;

		}
	
		/// <summary>
		/// Sets the bet from the multiplayer side and shows it; no chips are moved, and
		/// addDuplicate is left as it is.
		/// </summary>
		public void SetLblValueForMultiPlayer (float betPrice)
		{
				betAmount = betPrice;
				lblInGame [6].text = betPrice.ToString ();
		}
	
}
