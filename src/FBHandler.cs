/*
 * Runs a Facebook session for the multiplayer scene. It requests the player's profile and friend
 * list, shows and saves the first name, and loads profile pictures. Friends go into
 * MultiPlayerController's name, id and picture lists in matching order. When PlayNow is 0, the
 * loading popup stays up until friend pictures finish. When it is 1, the player is connected
 * through appwarp instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class FBHandler : MonoBehaviour {
	public static FBHandler Instance;
	//user name
	public string fbUserId;
	public string fbUserName;
	public string fbUserFirstName;
	//user pic
	public Texture2D fbUserPic;
	List<string> picURL = new List<string>();
	string test = string.Empty;
	void Awake ()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		FBLogin ();
		MultiPlayerController.Instance.popUpLoading.SetActive (true);
	}

	public  void FBLogin(){
		FacebookAndroid.init(true);
		Facebook.instance.graphRequest("me",MeCallBack);
		Facebook.instance.getFriends(FriendCallBack);
	}
	
	/// <summary>
	/// On error the popup is hidden and nothing else runs, so no name, picture, connection or push
	/// registration happens.
	/// </summary>
	void MeCallBack(string error, object result){
		if (error != null) {
			Debug.Log (error);
			MultiPlayerController.Instance.popUpLoading.SetActive (false);
			return;
		}
		JSONNode jsonObject = JSON.Parse(result.ToString ());
		fbUserName = jsonObject ["name"];
		fbUserId = jsonObject ["id"];
		fbUserFirstName = jsonObject ["first_name"];
		Contoller.Instance.lblCurrentPlayerName.text = fbUserFirstName;
		PlayerPrefs.SetString ("userName", fbUserFirstName);
		//load user pic
		StartCoroutine (LoadFBUserImage ("http://graph.facebook.com/" + (string)jsonObject ["id"] + "/picture?type=large"));
		// PlayNow is set to 1 by Login.BtnMultiPlayer and to 0 by BtnPrivateTable; at 1 the player
		// connects as soon as the profile arrives.
		if(PlayerPrefs.GetInt ("PlayNow")==1)
		{
			appwarp.Instance.ConnectUser (Instance.fbUserFirstName,Instance.fbUserId);
		}


		// The flag persists in PlayerPrefs, so push registration runs only once.
		if (PlayerPrefs.GetInt ("IsDeviceTokenStored") == 0) {
			PushSample.Instance.RegisterForPush ();
			PlayerPrefs.SetInt ("IsDeviceTokenStored", 1);
		}
	}
	IEnumerator LoadFBUserImage(string url)
	{
		WWW www =  new WWW(url);
		yield return www;
		fbUserPic = www.texture;
	}
	
	void FriendCallBack(string error, object result){
		//a failed request lists no friends, and the rest goes on
		if (error != null)
			Debug.Log (error);
		JSONNode  jsonObject = error == null ? JSON.Parse (result.ToString()) : new JSONClass ();
		for(int i=0;i< jsonObject["data"].Count;i++)
		{
			var obj = jsonObject["data"][i];
			// Names, ids and URLs are appended together, so index i refers to the same friend in
			// each list.
			MultiPlayerController.Instance.FBUserName.Add (obj["name"]);
			MultiPlayerController.Instance.FBUserID.Add (obj["id"]);
			picURL.Add("http://graph.facebook.com/"+ (string)obj["id"] +"/picture?type=large");
		}
		StartCoroutine(LoadFBFriendsImage());
		// Runs right away, without waiting for the pictures to load.
		StorageTest.Instance.FetchDataFromDB();
	}
	IEnumerator LoadFBFriendsImage()
	{
		// Pictures load one after another, and each texture is appended in friend order, keeping
		// it index-aligned with FBUserName.
		for(int i=0;i<picURL.Count;i++)
		{
			WWW www =  new WWW(picURL[i]);
			yield return www;
			MultiPlayerController.Instance.FBProfilePic.Add (www.texture);
		}
		if(PlayerPrefs.GetInt ("PlayNow")==0)
		{
			MultiPlayerController.Instance.optionScreen.SetActive (true);
			MultiPlayerController.Instance.popUpLoading.SetActive (false);
		}
		else
		{
			MultiPlayerController.Instance.optionScreen.SetActive (false);
		}
	}
	private void OnGUI() {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		GUI.color = Color.red;
		
	}
}
