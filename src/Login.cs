/*
 * Runs the title scene: first-run chip and spin setup, Facebook or guest login, screen switching,
 * the leaderboard list and scene loads for single or multiplayer. makeUIVisible swaps the screens
 * in the screen list and records the shown one's GameObject name in currentScreen, which Update
 * reads to decide what Escape does. The login choice and player name persist in PlayerPrefs, so
 * the next start reopens the same path.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


public class Login : MonoBehaviour {
	
	public 	List<GameObject> screen;//0:LoginParent,1:FBLoginScreen,2:GuestLoginScreen,3:IAP Settings,4:LeaderboardPrefab,5:Reedem Screen
	public List<UILabel>	lblInGame; //0:Bronze,1:Silver,2:Gold,3:Spin
	public static Login sharedInstance;
	public GameObject multiPlayerOption;
	public UILabel lblPlayerName;
			public string fbUserId;
			public string fbUserName;
			public string fbUserFirstName;
	public List<LeaderboardData> leaderboardDetails = new List<LeaderboardData>();

	public GameObject LeaderBoardScroll;
	public GameObject leaderboardcell;
	public GameObject ScrollViewPrefab;

	public float minGoldCoinstoRedeem;
	public GameObject btnRedeem;

	void Awake()
	{

		sharedInstance = this;
		}

	// Use this for initialization
	void Start () 
	{


		leaderboardDetails.Clear();
			// IsSet is 0 only before the first setup, so the 500 chips and 100 spins are granted
			// once.
			if(PlayerPrefs.GetInt ("IsSet")==0)
			{
				PlayerPrefs.SetFloat("BronzeChips",500);
				PlayerPrefs.SetInt("RemainingSpin",100);
				PlayerPrefs.SetInt("IsSet",1);
			}
			lblInGame[0].text = PlayerPrefs.GetFloat("BronzeChips").ToString();
			lblInGame[1].text = PlayerPrefs.GetFloat("SilverChips").ToString();
			lblInGame[2].text = PlayerPrefs.GetFloat("GoldChips").ToString();
			lblInGame[3].text = PlayerPrefs.GetInt("RemainingSpin").ToString();
			// With no saved choice, "default" matches neither branch and the scene's starting
			// screens stay as they are.
			if(PlayerPrefs.GetString("LastLogin","default").Equals("fblogin"))
			{
				BtnFBLogin();
				lblPlayerName.text=PlayerPrefs.GetString("userName");
			}
			else if(PlayerPrefs.GetString("LastLogin","default").Equals("guestLogin"))
			{
				lblPlayerName.text=PlayerPrefs.GetString("userName");
				multiPlayerOption.SetActive(false);
				makeUIVisible(screen[2]);
			}
		float GoldCoins = PlayerPrefs.GetFloat("GoldChips");
		// The comparison is strict: with a minimum of 100, exactly 100 gold keeps the button
		// hidden.
		if(minGoldCoinstoRedeem<GoldCoins){
						btnRedeem.SetActive (true);
				}
		else{
			btnRedeem.SetActive(false);
		}
	}

	public void BtnFBLogin(){
		FBLogin ();
	}
	
	/// <summary>
	/// Only the "me" callback switches to the Facebook screen, so a failed request leaves the
	/// current screen shown.
	/// </summary>
	public  void FBLogin(){
		FacebookAndroid.init(true);
		FacebookAndroid.loginWithReadPermissions (new string[]{"email"});
		Facebook.instance.graphRequest("me",MeCallBack);
	}
	void MeCallBack(string error, object result){
			Debug.Log("Me Call Back");
			if (error != null) {
				Debug.Log (error);
				return;
			}
			JSONNode jsonObject = JSON.Parse(result.ToString ());
			Debug.Log("Email id :: "+(string)jsonObject ["email"]);
			PlayerPrefs.SetString ("kEmail", jsonObject ["email"]);
			fbUserName = jsonObject ["name"];
			fbUserId = jsonObject ["id"];
			fbUserFirstName = jsonObject ["first_name"];
			// Saving "fblogin" makes the next Start run this login again.
			PlayerPrefs.SetString("LastLogin","fblogin");
			PlayerPrefs.SetString("userName",fbUserFirstName);
			lblPlayerName.text = fbUserFirstName;
			Debug.Log("Player Name === "+lblPlayerName.text );
		// makeUIVisible hides ScrollViewPrefab, so it is shown again after the call; the other
		// handlers follow the same order.
		makeUIVisible(screen[1]);
		ScrollViewPrefab.SetActive (true);
		isFB = true;
	}
	
	private bool isFB;
	public void BtnGuestLogin(){
		lblPlayerName.text = PlayerPrefs.GetString("userName");
		makeUIVisible (screen [2]);
		ScrollViewPrefab.SetActive (false);
	}
	
	public void BtnSinglePlayer(){
		PlayerPrefs.SetInt ("IsMultiPlayer", 0);
		Application.LoadLevel ("GamePlay");
		
	}
	
	public void BtnSubmit(){
		//Check if user submitted the name then only show the next screen
		if (ParseNames.sharedInstance.checkForData ()) {
			makeUIVisible (screen [1]);
			ScrollViewPrefab.SetActive (true);
		}
	}

	
	public void BtnMultiPlayer(){
		// PlayNow 1 makes FBHandler connect right after the profile loads in the MultiPlayer
		// scene.
		PlayerPrefs.SetInt ("IsPrivateTable", 0);
		PlayerPrefs.SetInt ("IsMultiPlayer", 1);
		PlayerPrefs.SetInt ("PlayNow", 1);
		Application.LoadLevel ("MultiPlayer");
	}

	public void BtnPrivateTable()
	{
		PlayerPrefs.SetInt ("IsMultiPlayer", 1);
		PlayerPrefs.SetInt ("PlayNow", 0);
		Application.LoadLevel ("MultiPlayer");
	}

	public void BtnBack(){
		makeUIVisible (screen [0]);
		
	}
	
	public string currentScreen;
	/// <summary>
	/// Turns every screen off first so that only g ends up active.
	/// </summary>
	public void makeUIVisible(GameObject g){
		for (int i = 0; i < screen.Count; i++) {
			screen[i].SetActive(false);		
		}
		currentScreen = g.name;
		g.SetActive (true);
		ScrollViewPrefab.SetActive (false);
	}
	public void btnSettingsPressed(){
		makeUIVisible (screen [3]);
	}
	public void fillLeaderBoard(){
		Debug.Log ("Count Leaderboar : : "+leaderboardDetails.Count);
		Transform grid = LeaderBoardScroll.transform.FindChild ("Grid");
		UIGrid gridC = grid.gameObject.GetComponent<UIGrid> ();
		// The grid stays hidden while old cells are destroyed and new ones added. It is then shown
		// again and repositioned, and the scroll view is reset.
		grid.gameObject.SetActive (false);
		foreach (Transform child in grid.transform) {
						Destroy (child.gameObject);
				}
		for (int i = 0; i < leaderboardDetails.Count; i++) {
			Debug.Log("NM "+i+"  :: "+leaderboardDetails[i].NameofUser);
			// Each cell prefab needs children named lblName and lblScore.
			GameObject tempCell = NGUITools.AddChild(grid.gameObject,leaderboardcell);
			tempCell.transform.FindChild("lblName").GetComponent<UILabel>().text = leaderboardDetails[i].NameofUser;
			tempCell.transform.FindChild("lblScore").GetComponent<UILabel>().text = leaderboardDetails[i].scoreOfUser.ToString();
				}
		grid.gameObject.SetActive (true);
		gridC.Reposition ();
		LeaderBoardScroll.GetComponent<UIScrollView> ().ResetPosition ();
	}
	/// <summary>
	/// Only empties the data list; the cells stay until fillLeaderBoard runs.
	/// </summary>
	public void clearLeaderBoard(){
		leaderboardDetails.Clear ();
	}
	public void btnReedemPressed(){
		makeUIVisible (screen [5]);
	}
	public void btnRedeemBackPressed(){
		makeUIVisible (screen [1]);
		ScrollViewPrefab.SetActive (true);
	}
	void Update(){
		// && binds before ||, so Escape quits on either LoginParent or FBLoginScreen; on the other
		// named screens it steps back a screen.
		if(Input.GetKeyDown(KeyCode.Escape)&&currentScreen=="LoginParent"||Input.GetKeyDown(KeyCode.Escape)&&currentScreen=="FBLoginScreen")
		{
			Debug.Log ("Back Pressed");
			Application.Quit ();
		}
		else if(Input.GetKeyDown(KeyCode.Escape)&&currentScreen=="GuestLoginScreen")
		{
			makeUIVisible (screen [0]);
		}
		else if(Input.GetKeyDown(KeyCode.Escape)&&currentScreen=="IAP Settings")
		{
			makeUIVisible (screen [1]);
			ScrollViewPrefab.SetActive (true);
		}
		else if(Input.GetKeyDown(KeyCode.Escape)&&currentScreen=="RedeemScreen")
		{
			makeUIVisible (screen [1]);
			ScrollViewPrefab.SetActive (true);
		}

	}
}
