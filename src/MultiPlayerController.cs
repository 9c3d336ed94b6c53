/*
 * Drives a five-seat multiplayer table screen and the invitation flow around it. Awake looks up
 * each seat's objects by names built from the seat index and caches them in parallel per-seat
 * lists. Invitations to ticked friends are stored through StorageTest and announced by push.
 * Received invitations live in PlayerPrefs under numbered keys plus a counter; they are rebuilt
 * into a grid and removed on accept or decline by shifting later keys down. Seating methods fill
 * seats from "name@id" strings and rotate table positions around the local seat, and TurnManager
 * steps turns with a tweened countdown bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class MultiPlayerController : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so other scripts reach the last awakened controller through this field.
	/// </summary>
	public static MultiPlayerController Instance;

	/// <summary>
	/// Set once friend rows exist, so later calls to FillFBFriendsGrids untick the existing toggles
	/// instead of adding duplicate rows.
	/// </summary>
	private bool isFBListFachedToInvite = false;

	/// <summary>
	/// Parallel lists indexed by friend position. Each invite toggle is named with that index,
	/// which UpdateChackBoxListForInvitation parses back to look up the id and name.
	/// </summary>
	public List<string> FBUserName = new List<string> ();
	public List<string> FBUserID = new List<string> ();
	public List<Texture2D> FBProfilePic = new List<Texture2D> ();

	//UI Components
	public GameObject prfbInviteFb;
	public GameObject gridInviteFb;
	public GameObject prfbRInvitation;
	public GameObject gridRInvitation;

	public GameObject optionScreen;
	public GameObject gamePlayScreen;
	public GameObject scrollFBFriends;
	public GameObject scrollInvitation;
	public GameObject popUpLoading;

	/// <summary>
	/// Rebuilt by DisplyReceivedInvitation, where the row with storage index i sits at list
	/// position i-1.
	/// </summary>
	public List<UIButton> btnRInvitationAccept;
	public List<UIButton> btnRInvitationDecline;
	int receivedInvitationCount;

	// chack button of friends for invitation
	public Dictionary<string ,int> dictionaryPlayerTable=new Dictionary<string, int>();
	List<UIToggle> chackBoxInvitation = new List<UIToggle> ();
	/// <summary>
	/// Maps friend id to name for every ticked toggle. BtnSendInvitation sends one invitation per
	/// entry, and FillFBFriendsGrids clears it each time the list opens.
	/// </summary>
	public Dictionary<string,string> dictionaryFBListToInvite=new Dictionary<string, string>();

	//UI For Table

	List<UIButton>  btnInviteT=new List<UIButton>();
	/// <summary>
	/// Per-seat lists, indexes 0 to 4, filled in seat order by Awake; seat numbers from the other
	/// methods index straight into them.
	/// </summary>
	List<UIButton>  btnJoinT=new List<UIButton> ();
	List<UITexture> profilePicT = new List<UITexture> ();
	List<UILabel> lblUserNameT=new List<UILabel>();
	List<UILabel> lblAmountT=new List<UILabel>();

	/// <summary>
	/// Turn countdown sprite per seat; its fillAmount runs from 1 down to 0 during a turn.
	/// </summary>
	List<UISprite> spritesLoading = new List<UISprite> ();
	/// <summary>
	/// Set when an invitation is accepted and used by JoinTable when a join button is pressed.
	/// </summary>
	public string roomIdToJoin;
	public bool isPreJoin =false;
	public bool isJoinSelf=false;
	/// <summary>
	/// Local seat index as a string: "0" for a new game, or the seat chosen by JoinTable or
	/// JoinTableInOrder.
	/// </summary>
	public string joinedTableNo;


	/// <summary>
	/// Original local position of each seat, captured once in Awake; the rotation code only
	/// reassigns these positions among tableParent.
	/// </summary>
	List<Vector3> tablePos=new List<Vector3>();
	List<GameObject> tableParent=new List<GameObject>();
	List<GameObject> chackBoxParent=new List<GameObject>();

	UISprite spriteForLoading;

	List<string> imageUrlInvitation=new List<string>();
	List<UITexture> imageTextureInvitation = new List<UITexture>();

	/// <summary>
	/// Graph user id to seat texture, filled by FillTable and read by LazzyLoading. Entries are
	/// kept across calls.
	/// </summary>
	Dictionary<string,UITexture> imageLoading=new Dictionary<string, UITexture>();

	/// <summary>
	/// Turns started so far; TurnManager ends the game once this reaches the joined user count.
	/// </summary>
	public int moveCount= 0;
	public string nextMoveToStart=string.Empty;


	void Awake ()
	{
		Instance = this;

		// Seat objects are found by fixed names, e.g. seat 2 uses "Tables/2", "2btnInvite",
		// "2lblAmount" and "2ProfileBGForTurn". A missing object makes the chained call throw
		// NullReferenceException.
		for (int i=0; i<5; i++) {

			tablePos.Add (GameObject.Find ("Tables/"+i).transform.localPosition);
			tableParent.Add (GameObject.Find ("Tables/"+i));

			btnInviteT.Add (GameObject.Find (i.ToString () + "btnInvite").GetComponent<UIButton> ());
		
			btnJoinT.Add (GameObject.Find (i.ToString () + "btnJoin").GetComponent<UIButton> ());

			profilePicT.Add (GameObject.Find (i.ToString () + "ProfilePic").GetComponent<UITexture> ());
		
			lblAmountT.Add (GameObject.Find (i.ToString () + "lblAmount").GetComponent<UILabel> ()); 

			lblUserNameT.Add (GameObject.Find (i.ToString () + "lblName").GetComponent<UILabel> ());

			spritesLoading.Add (GameObject.Find (i.ToString () + "ProfileBGForTurn").GetComponent<UISprite> ());

			spritesLoading [i].fillAmount = 0;

			// JoinTable reads the seat number from the pressed button's parent name.
			UIEventListener.Get (btnJoinT [i].gameObject).onClick = JoinTable;

			chackBoxParent.Add (GameObject.Find ("Tables/"+i+"/ChackBoxes"));

			// Checkboxes stay hidden until TurnManager gives the local player a turn.
			chackBoxParent [i].SetActive (false);

		}

		gamePlayScreen.SetActive (false);

	}

	// Use this for initialization
	void Start ()
	{
	}

/////////////////////////////Invitation section/////////////////////
	#region Invitation Section

	public void FillFBFriendsGrids ()
	{
		gamePlayScreen.SetActive (false);
		dictionaryFBListToInvite.Clear ();
		scrollFBFriends.SetActive (true);
		// The first call builds one row per FBUserName entry, so FBProfilePic must hold at least
		// as many entries.
		if (!isFBListFachedToInvite) {
			for (int i=0; i<FBUserName.Count; i++) {
				GameObject instance = NGUITools.AddChild (gridInviteFb, prfbInviteFb);

				chackBoxInvitation.Add (instance.GetComponentInChildren<UIToggle> ());

				foreach (UILabel label in instance.GetComponentsInChildren<UILabel>()) {
					if (label.transform.name == "UserName") {
						label.text = string.Empty + FBUserName [i];
					}
							
				}
						
				instance.gameObject.GetComponentInChildren<UITexture> ().mainTexture = FBProfilePic [i];
				// The toggle name carries the friend index that is parsed back when the toggle
				// changes.
				instance.GetComponentInChildren<UIToggle> ().transform.name = i.ToString ();

				// Set inside the loop, so with zero friends it stays false and the grid is built
				// again on the next call.
				isFBListFachedToInvite = true;
	
			}
			// Reposition lays the new rows out, and ResetPosition returns the scroll view to its
			// start.
			gridInviteFb.GetComponent<UIGrid> ().Reposition ();
			gridInviteFb.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		} else {
			// Reused rows are only unticked; the selection dictionary was already emptied above.
			foreach (UIToggle check in chackBoxInvitation) {
				check.value = false;
			}
		}
		

	}

	public void BtnSendInvitation ()
	{
		// For each ticked friend, builds JSON with the room id from appwarp, sender id and name,
		// receiver id (the dictionary key) and the sender's Graph picture URL, then stores it and
		// sends a push message.
		foreach (KeyValuePair<string,string> item in dictionaryFBListToInvite) {
			print (item.Key);
			string profilePathTosend = "http://graph.facebook.com/" + FBHandler.Instance.fbUserId + "/picture?type=large";
			JSONClass invitationJsonString = new JSONClass ();
			invitationJsonString ["RoomId"] = appwarp.Instance.roomIdForInvite;
			invitationJsonString ["SenderId"] = FBHandler.Instance.fbUserId;
			invitationJsonString ["ReceiverId"] = item.Key;
			invitationJsonString ["UserName"] = FBHandler.Instance.fbUserName;
			invitationJsonString ["ComponentName"] = "Invitation";
			invitationJsonString ["ProfilePic"] = profilePathTosend;
			// Local time packed by DateTime.ToBinary and written as a decimal string.
			invitationJsonString ["CreateTime"] = System.DateTime.Now.ToBinary ().ToString ();

			StorageTest.Instance.StorSingleChallengeToDB (invitationJsonString.ToString ());



			string msgText = "Hey, " + PlayerPrefs.GetString ("userName") + " sent you invitation for JackPot!";
			PushSample.Instance.sendPushToUser (item.Key, msgText);

			// The screen switch is inside the loop, so with nothing ticked the friend list stays
			// open.
			gamePlayScreen.SetActive (true);
			scrollFBFriends.SetActive (false);
		


		}

	}
	public void StoreReceivedInvitationInPlayerPref (string jsonString)
	{
		// Invitations are stored 1-based, with a counter of 0 meaning none. With the counter at 2,
		// this writes "Invitation3" and sets the counter to 3.
		this.receivedInvitationCount =PlayerPrefs.GetInt("InvitationCounter");

		receivedInvitationCount += 1;
		PlayerPrefs.SetString("Invitation"+receivedInvitationCount, jsonString);
		PlayerPrefs.SetInt("InvitationCounter",receivedInvitationCount);
	}
	//disply received invitation(this method is called after those davice download invitation from Database.
	void DisplyReceivedInvitation ()
	{
		gridRInvitation.GetComponent<UIGrid>().Reposition ();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
		//remove Old invitations
		foreach (Transform child in gridRInvitation.transform) {
			// Unity's Destroy removes objects at the end of the frame, so old rows are still
			// children while the calls below run.
			Destroy (child.gameObject);
		}
		btnRInvitationAccept.Clear ();
		btnRInvitationDecline.Clear ();
		imageUrlInvitation.Clear ();
		imageTextureInvitation.Clear ();
		gridRInvitation.GetComponent<UIGrid>().Reposition ();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
		///////////
		this.receivedInvitationCount =PlayerPrefs.GetInt("InvitationCounter");
		
		// Reads keys 1 through the counter, so the row for key i matches button list position i-1.
		for (int i=1; i<=receivedInvitationCount; i++) {
			
			string jsonString = PlayerPrefs.GetString("Invitation"+i);
			// Parsed with the AppWarp client's bundled SimpleJSON.
			var jData = com.shephertz.app42.gaming.multiplayer.client.SimpleJSON.JSON.Parse (jsonString);
			
			GameObject instance = NGUITools.AddChild (gridRInvitation, prfbRInvitation);
			// Row name is the 1-based storage index, read back by accept and decline to shift
			// later entries down; the shift renames the later rows to match.
			instance.name=i.ToString();
			// URL and texture lists stay in step so LoadImageForInvitation can pair them by index.
			imageUrlInvitation.Add(jData["ProfilePic"]);
			imageTextureInvitation.Add(instance.gameObject.GetComponentInChildren<UITexture> ());

			btnRInvitationAccept.Add(instance.transform.FindChild("btnAccept").GetComponent<UIButton>());
			btnRInvitationDecline.Add(instance.transform.FindChild("btnDecline").GetComponent<UIButton>());
			UIEventListener.Get (btnRInvitationAccept [i-1].gameObject).onClick = BtnAcceptInvitation;
			UIEventListener.Get (btnRInvitationDecline [i-1].gameObject).onClick = BtnDeclineInvitation;
			
			foreach (UILabel label in instance.GetComponentsInChildren<UILabel>()) {
				if (label.transform.name == "UserName") {
					label.text = string.Empty + (string)jData["UserName"];
				}
				// BtnAcceptInvitation later reads this label's text to pick the room to join.
				if (label.transform.name == "RoomId") {
					label.text = string.Empty + (string)jData["RoomId"];
				}


				if (label.transform.name == "SenderId") {
					label.text = string.Empty + (string)jData["SenderId"];
				}
			}
	
		}
		StartCoroutine (LoadImageForInvitation ());

		//reorganice the grid
		gridRInvitation.GetComponent<UIGrid>().Reposition ();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition ();

	}
	IEnumerator LoadImageForInvitation ()
	{
		int runningCase = 0;

		// Downloads one picture at a time, waiting for each WWW before assigning its texture to
		// the matching row.
		while (runningCase < imageTextureInvitation.Count) {
			WWW www = new WWW (imageUrlInvitation [runningCase]);
			yield return www;
			imageTextureInvitation [runningCase].mainTexture = www.texture;
			runningCase += 1;
		}

	}
	/// <summary>
	/// g is the pressed button, and its parent is the invitation row.
	/// </summary>
	private void BtnAcceptInvitation (GameObject g)
	{
		isJoinSelf = true;
		isPreJoin = true;
		popUpLoading.SetActive (true);

		GameObject go = g.transform.parent.gameObject;
		string roomIdForJoin = go.transform.FindChild ("RoomId").GetComponent<UILabel> ().text;
		roomIdToJoin = roomIdForJoin;
		// Joins the room named on the row's RoomId label.
		appwarp.Instance.JoinRoom (roomIdForJoin);
		// The destroy is deferred, so the row's name is still readable just below.
		Destroy (g.transform.parent.gameObject);

		//remove button and textdata
					
		int accpted=int.Parse(g.transform.parent.name);
		int maxRoomCount = PlayerPrefs.GetInt ("InvitationCounter");
		// Shifts later keys down over the accepted one. With the counter at 3 and row 1 accepted,
		// Invitation1 takes Invitation2, Invitation2 takes Invitation3, rows "2" and "3" become
		// "1" and "2", and the counter drops to 2.
		for ( int i= accpted; i<maxRoomCount;i++) {
						
			PlayerPrefs.SetString ("Invitation" + i, PlayerPrefs.GetString ("Invitation" + (i + 1)));
			gridRInvitation.transform.FindChild (string.Empty + (i + 1)).name = string.Empty + i;
		}
		PlayerPrefs.SetInt ("InvitationCounter", PlayerPrefs.GetInt ("InvitationCounter") - 1);
		// The grid is re-laid out after a short wait, once the destroyed row is gone.
		StartCoroutine (ResetScrollView ());
		scrollInvitation.SetActive (false);
		

	}
	
	/// <summary>
	/// Removes the row and its stored invitation with the same key shift as accepting, but joins no
	/// room and leaves the list open.
	/// </summary>
	private void BtnDeclineInvitation (GameObject g)
	{
		Destroy (g.transform.parent.gameObject);
		int decline=int.Parse(g.transform.parent.name);
		int maxRoomCount = PlayerPrefs.GetInt ("InvitationCounter");
		for ( int i= decline; i<maxRoomCount;i++) {
			
			PlayerPrefs.SetString ("Invitation" + i, PlayerPrefs.GetString ("Invitation" + (i + 1)));
			gridRInvitation.transform.FindChild (string.Empty + (i + 1)).name = string.Empty + i;
		}
		PlayerPrefs.SetInt ("InvitationCounter", PlayerPrefs.GetInt ("InvitationCounter") - 1);
		StartCoroutine (ResetScrollView ());
	}
	private IEnumerator ResetScrollView ()
	{
		// A 0.1 second wait lets the deferred Destroy finish before the grid is laid out again.
		yield return new WaitForSeconds (.1f);
		gridRInvitation.GetComponent<UIGrid>().Reposition ();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
	}

	public void BtnBackFBList ()
	{
		gamePlayScreen.SetActive(true);
		scrollFBFriends.SetActive(false);
	}
	public void BtnBackInvitation ()
	{
		// Disconnects and clears the displayed rows; the invitations stored in PlayerPrefs remain.
		appwarp.Instance.Disconnect();
		scrollInvitation.SetActive (false);
		optionScreen.SetActive (true);
		foreach(Transform child in gridRInvitation.transform)
		{
			Destroy(child.gameObject);
		}

		gridRInvitation.GetComponent<UIGrid>().Reposition ();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
	
	}
	#endregion
/////////////////////////End invitation Section/////////////////////

	public void BtnSearch ()
	{
	
	}
	public void BtnNewGame ()
	{
		optionScreen.SetActive (false);
		gamePlayScreen.SetActive (true);
		// The local player takes seat 0 and connects with their first name and id.
		joinedTableNo = "0";
		//game specific
		appwarp.Instance.ConnectUser (FBHandler.Instance.fbUserFirstName, FBHandler.Instance.fbUserId);

		PlayerPrefs.SetInt ("IsPrivateTable", 1);
		PlayerPrefs.SetInt ("PlayNow",0);

		AssignPlayer (0, FBHandler.Instance.fbUserPic, FBHandler.Instance.fbUserFirstName, PlayerPrefs.GetFloat("BronzeChips").ToString());
	}
	public void BtnJoinGame ()
	{
		popUpLoading.SetActive (true);

		// DisplyReceivedInvitation runs right after this, reading whatever PlayerPrefs holds at
		// that moment.
		StorageTest.Instance.FetchDataFromDB ();//sync invitation to device frome database
		scrollInvitation.SetActive (true);
		optionScreen.SetActive (false);
		DisplyReceivedInvitation ();

		appwarp.Instance.ConnectUser (FBHandler.Instance.fbUserFirstName, FBHandler.Instance.fbUserId);

		PlayerPrefs.SetInt ("IsPrivateTable", 0);
		PlayerPrefs.SetInt ("PlayNow",0);
		
	}

	public void BtnBackOption ()
	{

		// Leaves this screen by loading the Login scene.
		Application.LoadLevel ("Login");

	}
	public void AssignPlayer (int playerNo, Texture2D pic, string name, string amount)
	{
		btnInviteT [playerNo].gameObject.SetActive (false);
		btnJoinT [playerNo].gameObject.SetActive (false);

		profilePicT [playerNo].mainTexture = pic;
		lblUserNameT [playerNo].text = name;

		lblAmountT [playerNo].text = amount;
		// The amount label's object name becomes the appwarp username, which UpdatePlayerAmount
		// and TurnManager use to find this seat with GameObject.Find.
		lblAmountT [playerNo].gameObject.name = appwarp.Instance.username;

		// Seats 1 to 4 are reset to show only the invite button, with blank names and the label
		// name "lblAmount". The empty id queues no picture, and the loop covers these seats
		// whatever playerNo is.
		for (int i=1; i<5; i++) {

			FillTable (i, true, false, string.Empty, "lblAmount", string.Empty);

		}

	}

	public void AssignPlayerInJoinMode (List<string> JoinedUser)
	{
		gamePlayScreen.SetActive (true);
		// Every join button is shown first; FillTable then hides it on each occupied seat.
		for (int i=0; i<btnJoinT.Count; i++) {
			btnJoinT [i].gameObject.SetActive (true);
			btnInviteT [i].gameObject.SetActive (false);
		}


		for (int i=0; i<JoinedUser.Count; i++) {

			string user = JoinedUser [i];
			// Splits at the first '@': "Ann@123" gives name "Ann" and id "123". Without an '@',
			// IndexOf returns -1 and Substring throws.
			string _name = user.Substring (0, user.IndexOf ("@"));
			string _Id = user.Substring (user.IndexOf ("@") + 1, user.Length - (user.IndexOf ("@") + 1));

			// Seat i takes list entry i, and its amount label is renamed to the full user string.
			FillTable (i, false, false, _name, user, _Id);
		}
		popUpLoading.SetActive (false);
		StartCoroutine (LazzyLoading (imageLoading));
		// The local player is placed at the seat of the last joined user, e.g. seat 2 when three
		// users have joined.
		JoinTableInOrder (appwarp.Instance.noOfJoinedUser - 1);

	}
	/// <summary>
	/// Sets a seat's button visibility and name. It renames the amount label so GameObject.Find can
	/// reach the seat by that name, and it queues the picture only when id is non-empty.
	/// </summary>
	private void FillTable (int tableNo, bool isInvite, bool isJoin, string name, string amountLblName, string id)
	{
		btnInviteT [tableNo].gameObject.SetActive (isInvite);
		btnJoinT [tableNo].gameObject.SetActive (isJoin);

		lblUserNameT [tableNo].text = name;
		
		lblAmountT [tableNo].gameObject.name =amountLblName;


		if (!id.Equals (string.Empty)) {
			// Dictionary.Add throws ArgumentException if this id is already a key.
			imageLoading.Add (id, profilePicT [tableNo]);
		}

	}
	/// <summary>
	/// Fills one seat from a "name@id" string, loads only that picture, then asks appwarp to send
	/// an amount update.
	/// </summary>
	public void AssignSingleAvtar (int tableNo, string user)
	{
		string _name = user.Substring (0, user.IndexOf ("@"));
		string _id = user.Substring (user.IndexOf ("@") + 1, user.Length - (user.IndexOf ("@") + 1));

		btnInviteT [tableNo].gameObject.SetActive (false);
		btnJoinT [tableNo].gameObject.SetActive (false);

		lblUserNameT [tableNo].text = _name;
		lblAmountT [tableNo].gameObject.name =user;

		Dictionary<string,UITexture> imageTemp =new Dictionary<string, UITexture>();
		imageTemp.Add (_id, profilePicT [tableNo]);
		StartCoroutine (LazzyLoading (imageTemp));

		appwarp.Instance.SendAmountUpdateRequest ();


	}

	IEnumerator LazzyLoading (Dictionary<string,UITexture> info)
	{
		foreach (KeyValuePair<string,UITexture> item in info) {
			// Each key is used as a Graph user id, and pictures load one after another.
			WWW www = new WWW ("http://graph.facebook.com/" + item.Key + "/picture?type=large");
			yield return www;
			item.Value.mainTexture = www.texture;
		}
	}
	void JoinTable (GameObject g)//by Pressing button
	{
		appwarp.Instance.JoinRoom (roomIdToJoin);

		// The button's parent is the seat object "Tables/i", so its name is the seat index.
		int TableNo = int.Parse (g.transform.parent.name);
		joinedTableNo = TableNo.ToString ();

		btnInviteT [TableNo].gameObject.SetActive (false);
		btnJoinT [TableNo].gameObject.SetActive (false);	
		
		//names
		lblUserNameT [TableNo].text =FBHandler.Instance.fbUserFirstName;

		lblAmountT [TableNo].text =PlayerPrefs.GetFloat ("BronzeChips").ToString ();
		lblAmountT [TableNo].gameObject.name = appwarp.Instance.username;
		//profilePics
		
		profilePicT [TableNo].mainTexture = FBHandler.Instance.fbUserPic;

		/////////
		switch (TableNo) {
		case 1:

			tableParent [0].transform.localPosition = tablePos [4];
			tableParent [1].transform.localPosition = tablePos [0];
			tableParent [2].transform.localPosition = tablePos [1];
			tableParent [3].transform.localPosition = tablePos [2];
			tableParent [4].transform.localPosition = tablePos [3];

			break;
		case 2:
			tableParent [0].transform.localPosition = tablePos [3];

			tableParent [1].transform.localPosition = tablePos [4];
			tableParent [2].transform.localPosition = tablePos [0];
			tableParent [3].transform.localPosition = tablePos [1];
			tableParent [4].transform.localPosition = tablePos [2];

			break;
		case 3:
			tableParent [0].transform.localPosition = tablePos [2];

			tableParent [1].transform.localPosition = tablePos [3];
			tableParent [2].transform.localPosition = tablePos [4];
			tableParent [3].transform.localPosition = tablePos [0];
			tableParent [4].transform.localPosition = tablePos [1];
			break;
		case 4:

			tableParent [0].transform.localPosition = tablePos [1];
			tableParent [1].transform.localPosition = tablePos [2];
			tableParent [2].transform.localPosition = tablePos [3];
			tableParent [3].transform.localPosition = tablePos [4];
			tableParent [4].transform.localPosition = tablePos [0];

			break;
		}



		for (int i=0; i<5; i++) {
			// GameObject.Find returns only active objects, so only seats still showing a join
			// button switch to the invite button.
			if (GameObject.Find (i.ToString () + "btnJoin") != null) {
				btnJoinT [i].gameObject.SetActive (false);
				btnInviteT [i].gameObject.SetActive (true);
			}
		}

	}
	void JoinTableInOrder (int tableNo)//by GenerateList Method
	{
		
		joinedTableNo = tableNo.ToString ();
		// Uses the same rotation as JoinTable, driven by a seat number instead of a pressed
		// button.
		switch (tableNo) {
		case 1:			
			tableParent [0].transform.localPosition = tablePos [4];
			tableParent [1].transform.localPosition = tablePos [0];
			tableParent [2].transform.localPosition = tablePos [1];
			tableParent [3].transform.localPosition = tablePos [2];
			tableParent [4].transform.localPosition = tablePos [3];
			
			break;
		case 2:
			
			tableParent [0].transform.localPosition = tablePos [3];
			
			tableParent [1].transform.localPosition = tablePos [4];
			tableParent [2].transform.localPosition = tablePos [0];
			tableParent [3].transform.localPosition = tablePos [1];
			tableParent [4].transform.localPosition = tablePos [2];
			
			break;
		case 3:
			tableParent [0].transform.localPosition = tablePos [2];
			
			tableParent [1].transform.localPosition = tablePos [3];
			tableParent [2].transform.localPosition = tablePos [4];
			tableParent [3].transform.localPosition = tablePos [0];
			tableParent [4].transform.localPosition = tablePos [1];
			break;
		case 4:
			
			tableParent [0].transform.localPosition = tablePos [1];
			tableParent [1].transform.localPosition = tablePos [2];
			tableParent [2].transform.localPosition = tablePos [3];
			tableParent [3].transform.localPosition = tablePos [4];
			tableParent [4].transform.localPosition = tablePos [0];
			
			break;
		}
		
		
		
		for (int i=0; i<5; i++) {
			if (GameObject.Find (i.ToString () + "btnJoin") != null) {
				btnJoinT [i].gameObject.SetActive (false);
				btnInviteT [i].gameObject.SetActive (true);
			}
		}
		
	}

	public void TurnManager (string moveSentBy, string nextMoveTo,string dataToManage)
	{
		// The restrict panel blocks input and is lifted again only when the next move is the local
		// player's.
		Contoller.Instance.ristrictPanle.SetActive (true);
		nextMoveToStart = nextMoveTo;
		//reset chackbox status for all
		for (int i=0; i<5; i++) {
			chackBoxParent [i].SetActive (false);
			spritesLoading [i].fillAmount = 0;
		}

		//Stop game Logic
		if (moveCount >= appwarp.Instance.noOfJoinedUser && nextMoveTo.Equals(appwarp.Instance.username)) {
			appwarp.Instance.StartSpin();
			appwarp.Instance.StopGame();

			return;
		}else if(moveCount >= appwarp.Instance.noOfJoinedUser && !nextMoveTo.Equals(appwarp.Instance.username))
		{
			return;
		}
		moveCount += 1;
		// nextMoveTo must match an amount label's object name; that label's parent is the seat
		// whose bar and checkboxes are used.
		GameObject go = GameObject.Find (nextMoveTo).transform.parent.gameObject;
		spriteForLoading = go.transform.FindChild ("ProfileBGForTurn").GetComponent<UISprite> ();

		// Tweens a value from 100 to 0 over 15 seconds and calls LoadingBar on each update.
		iTweenForTurn.ValueTo (this.gameObject, iTweenForTurn.Hash ("from",100, "to",0, "time", 15, "onUpdate", "LoadingBar"));
		if (nextMoveTo.Equals (appwarp.Instance.username)) {
			go.transform.FindChild ("ChackBoxes").gameObject.SetActive (true);
			// The seat object's name is its index into chackBoxParent.
			Contoller.Instance.AssignChackBox (chackBoxParent [int.Parse (go.name)]);
			Contoller.Instance.ristrictPanle.SetActive (false);
		}
	}
	void LoadingBar (int newScore)
	{
		// Maps 100 to 0 onto a fill of 1 to 0, e.g. 50 gives 0.5.
		spriteForLoading.fillAmount = (float)newScore / 100;
	}
	public void UpdatePlayerAmount (string lblName, string amount)
	{
		// lblName is the label's object name as set during seating, either a username or a
		// "name@id" string.
		GameObject.Find (lblName).GetComponent<UILabel> ().text = amount;
	}

	#region handle chack box of invitation
	public void UpdateChackBoxListForInvitation (string name, bool isActiveate)
	{
		if (isActiveate) {
			print (name);
			// name is the toggle's friend index. Dictionary.Add throws ArgumentException if that
			// id is already present.
			dictionaryFBListToInvite.Add (FBUserID [int.Parse (name)], FBUserName [int.Parse (name)]);
		}
		if (!isActiveate) {
			dictionaryFBListToInvite.Remove (FBUserID [int.Parse (name)]);
		}
	}

	#endregion

}
