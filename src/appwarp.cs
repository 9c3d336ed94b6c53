/*
 * Connects a Unity scene to AppWarp multiplayer and drives a turn-based table game through it.
 * Awake initializes the client and registers one Listener for every event kind, and FixedUpdate
 * keeps the client running. The public methods connect the player, find, join or create rooms, and
 * send state as JSON chat messages. A 15-step countdown, started once or on resume, broadcasts the
 * remaining wait each second. At zero it starts the game and sends the three showcase columns.
 */
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client.message;
using com.shephertz.app42.gaming.multiplayer.client.constants;
using com.shephertz.app42.gaming.multiplayer.client.SimpleJSON;
using AssemblyCSharp;

public class appwarp : MonoBehaviour
{	
	/// <summary>
	/// Set in Awake so other scripts can reach the running component.
	/// </summary>
	public static appwarp Instance;
	private static string apiKey = "YOUR_API_KEY";
	private static string secretKey = "YOUR_SECRET_KEY";
	public float m_fVelocityY;
	
	
	public string username=string.Empty;
	public string roomOwner=string.Empty;
	public string roomIdForInvite;
	public string subscribedRoomID;
	public string receivedMsg;
	public string invitationSender;
	public string invitationMsg=string.Empty;
	public string[] userList=new string[5];
	public string[] lobbyUserList=new string[5];
	public string[] roomNameList=new string[5];
	public string[] roomIdList=new string[5];
	public int[] roomMaxUserList=new int[5];
	/// <summary>
	/// The single Listener that receives connection, chat, lobby, notification, room, update and
	/// zone events.
	/// </summary>
	Listener listen=new Listener();
	
	public int waitTime;
	public int noOfJoinedUser;
	public UILabel lableWaitIndicator;
	public bool isGameStartedFirstTime=false;

	bool isCountStarted = false;
	public List<string> roomList=new List<string>();
    void Awake()
    {
		// The listener registrations come after initialize because they go through GetInstance.
		Instance=this;
		WarpClient.initialize (apiKey, secretKey);
		WarpClient.GetInstance().AddConnectionRequestListener(listen);
		WarpClient.GetInstance().AddChatRequestListener(listen);
		WarpClient.GetInstance().AddLobbyRequestListener(listen);
		WarpClient.GetInstance().AddNotificationListener(listen);
		WarpClient.GetInstance().AddRoomRequestListener(listen);
		WarpClient.GetInstance().AddUpdateRequestListener(listen);
		WarpClient.GetInstance().AddZoneRequestListener(listen);

	}
	
	
	
	void Start() {
	}

	public void ConnectUser(string name,string id){
		// Names longer than seven characters keep only their first six; for example a ten-letter
		// name keeps six letters, while a seven-letter name is kept whole.
		if (name.Length >7) name=name.Substring(0,6);
		// The AppWarp user name is the possibly shortened name, "@", then the id.
		username = name + "@" + id;
		WarpClient.GetInstance().Connect (username);
	}
	
	public void Disconnect(){
		WarpClient.GetInstance ().Disconnect ();
	}
	
	public void CreateTurnBasedRoom(){
		Dictionary<string,object>properties=new Dictionary<string, object>();
		properties.Add("TableMode","Private");
		properties.Add("TableState","Empty");
		// Uses the user name as both room name and owner, allows 5 users, and sets a 15 second
		// turn time, with the table marked private and empty.
		WarpClient.GetInstance().CreateTurnRoom(username,username,5,properties,15);
	}

	public void GetRoomWthProperty(){
		Debug.Log ("1");
		MultiPlayerController.Instance.popUpLoading.SetActive(true);

		Dictionary<string,object>properties=new Dictionary<string, object>();
		properties.Add("TableMode","Public");
		properties.Add("TableState","Empty");
		// Asks for rooms whose properties match a public, empty table.
		WarpClient.GetInstance().GetRoomWithProperties(properties);
	}

	public void JoinRandomRoom(){
		Debug.Log ("6");
		if (roomList.Count>0) {
			Debug.Log ("7");
			// Random.Range with int bounds excludes the upper bound, so any index from 0 to
			// Count-1 can be picked.
			string idToJoin=roomList[Random.Range(0,roomList.Count)];
			JoinRoom(idToJoin);
			MultiPlayerController.Instance.isJoinSelf=true;
			MultiPlayerController.Instance.isPreJoin=true;
			MultiPlayerController.Instance.roomIdToJoin=idToJoin;
		}
		else {
				// With no room to join, the player is seated alone at index 0 of a new public,
				// empty room that it owns.
				MultiPlayerController.Instance.popUpLoading.SetActive(false);
				MultiPlayerController.Instance.gamePlayScreen.SetActive(true);
				Debug.Log ("8");
				MultiPlayerController.Instance.joinedTableNo= "0";
				MultiPlayerController.Instance.AssignPlayer(0,FBHandler.Instance.fbUserPic,FBHandler.Instance.fbUserFirstName,PlayerPrefs.GetFloat("BronzeChips").ToString());

				Dictionary<string,object>properties=new Dictionary<string, object>();
				properties.Add("TableMode","Public");
				properties.Add("TableState","Empty");
				WarpClient.GetInstance().CreateTurnRoom(username,username,5,properties,15);
		}

	}
	
	void FixedUpdate(){
	// Runs the client each physics step so that its queued responses and events reach the
	// registered listener.
	WarpClient.GetInstance().Update ();
	}
	public void OnSetCustomData(){
	
	}
	
	public void GetLiveRoomInfo(string roomID){
		WarpClient.GetInstance ().GetLiveRoomInfo (roomID);	
	}
	
	public void JoinRoom(string id){
		WarpClient.GetInstance ().JoinRoom (id);
	}

	public void SubscribeRoom(string roomID){
	
		WarpClient.GetInstance ().SubscribeRoom (roomID);

	}

	public void UpdateAmount(){
		JSONClass amount=new JSONClass();
		// Both values are sent as strings: the locally stored chip balance and the current bet.
		amount["BronzeChips"]=PlayerPrefs.GetFloat("BronzeChips").ToString();
		amount["BetAmount"]=Contoller.Instance.betAmount.ToString();
		WarpClient.GetInstance().SendChat(amount.ToString());
	}

	public void SendAmountUpdateRequest(){
		JSONClass amount=new JSONClass();
		amount["AmountUpdateRequest"]="1";
		WarpClient.GetInstance().SendChat(amount.ToString());
	}

	public void StartCountDown(){
		// Decrements before sending, so starting from 15 the values 14 down to 0 are broadcast.
		waitTime--;
		JSONClass timer=new JSONClass();
		timer["WaitTimer"]=""+waitTime;
		WarpClient.GetInstance().SendChat(timer.ToString());
		// With InvokeRepeating at no delay and one second spacing, this branch runs on the 15th
		// call, about 14 seconds after the first.
		if (waitTime <= 0) {
			WarpClient.GetInstance().startGame();
			lableWaitIndicator.text=string.Empty;
			JSONClass colums = new JSONClass();
			// Each column value joins the tags of the first three showcase objects of one line
			// with commas.
			colums["Collum_1"]=Contoller.Instance.line1ShowCase[0].tag+","+Contoller.Instance.line1ShowCase[1].tag+","+Contoller.Instance.line1ShowCase[2].tag;
			colums["Collum_2"]=Contoller.Instance.line2ShowCase[0].tag+","+Contoller.Instance.line2ShowCase[1].tag+","+Contoller.Instance.line2ShowCase[2].tag;
			colums["Collum_3"]=Contoller.Instance.line3ShowCase[0].tag+","+Contoller.Instance.line3ShowCase[1].tag+","+Contoller.Instance.line3ShowCase[2].tag;
			WarpClient.GetInstance().SendChat(colums.ToString());
			// Stops the repeating calls so the game is started only once per countdown.
			CancelInvoke("StartCountDown");
		}
	}

	public void StartCountDownOnce(){
		// Once the flag is set, later calls do nothing, so a second repeating timer is never added
		// here.
		if (!isCountStarted) {
			waitTime = 15;
			InvokeRepeating ("StartCountDown", 0, 1);

			print ("start count down");
			isCountStarted = true;
		}
	}

	public void StopGame()
	{
		WarpClient.GetInstance().stopGame();
	}
	
	void OnGUI(){
	}

	public void StartSpin(){
		JSONClass startSpin=new JSONClass();
		startSpin["StartSpin"]="Yes";
		WarpClient.GetInstance().SendChat(startSpin.ToString());
	}

	/// <summary>
	/// Resume Game and start the countdown if this user moves next
	/// </summary>
	public void ResumeGame(){
		MultiPlayerController.Instance.moveCount=0;
		// Clients whose name differs from the next mover reset the move count but start no timer.
		if(MultiPlayerController.Instance.nextMoveToStart.Equals(username)){
			waitTime = 15;
			InvokeRepeating ("StartCountDownForResume", 0, 1);
		}
	}

	/// <summary>
	/// when game has been resumed by the game owner then countdown will start
	/// </summary>
	public void StartCountDownForResume(){
		// Same steps as StartCountDown, but cancels its own repeating invoke.
		waitTime--;
		JSONClass timer=new JSONClass();
		timer["WaitTimer"]=""+waitTime;
		WarpClient.GetInstance().SendChat(timer.ToString());
		if (waitTime <= 0) {
			lableWaitIndicator.text=string.Empty;
			WarpClient.GetInstance().startGame();
			JSONClass colums = new JSONClass();
			colums["Collum_1"]=Contoller.Instance.line1ShowCase[0].tag+","+Contoller.Instance.line1ShowCase[1].tag+","+Contoller.Instance.line1ShowCase[2].tag;
			colums["Collum_2"]=Contoller.Instance.line2ShowCase[0].tag+","+Contoller.Instance.line2ShowCase[1].tag+","+Contoller.Instance.line2ShowCase[2].tag;
			colums["Collum_3"]=Contoller.Instance.line3ShowCase[0].tag+","+Contoller.Instance.line3ShowCase[1].tag+","+Contoller.Instance.line3ShowCase[2].tag;
			WarpClient.GetInstance().SendChat(colums.ToString());
			CancelInvoke("StartCountDownForResume");
		}
	}

	void OnApplicationQuit(){
		// Disconnects from AppWarp when the application exits.
		WarpClient.GetInstance().Disconnect();
	}

	
}
