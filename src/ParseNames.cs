/*
 * Talks to the game's web service through WWW requests run as coroutines and parses the JSON
 * replies with SimpleJSON. It loads the leaderboard into Login at start, registers a guest user
 * and stores the returned id and name in PlayerPrefs, checks the entered name, and sends redeemed
 * coin amounts. String values are read by turning quote characters into spaces and trimming.
 * Network failures mostly either log the error or show Login's screen[4]. Other scripts reach it
 * through sharedInstance, which is set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.Text.RegularExpressions;
public class ParseNames : MonoBehaviour {

	public static ParseNames sharedInstance = null;
	public const string 	URL 		=	"http://game-api.example/pbox/login.php?nameORemail=mTestData";
	public const string 	insertURL 	=	"http://game-api.example/pbox/insertuserinfo.php?";

	public const string 	leaderboardURL =	"http://game-api.example/pbox/leader_board.php";
	public const string		redeemURL	=	"http://game-api.example/pbox/redeem.php";

	public GameObject lblWarning;
	public UIInput txtName, txtPhone,txtemail;
	public string 			scoreURL;
	private string 			strInsert;

	private LoginDetailHolder	loginDetails;
	private ScoreHolder			scoreDetails;

	private string				strRedeemURLfinal,lastUserNamelist;

	// Use this for initialization
	void Awake()
	{
		sharedInstance = this;
	}

	void Start () 
	{
		fetchingLeaderboard();
	}
	public void fetchingLeaderboard()
	{
		// Login is cleared first because the coroutine only appends to leaderboardDetails.
		Login.sharedInstance.clearLeaderBoard();
		StartCoroutine(FetchLeaderboardFromWebService());
	}

	IEnumerator FetchLeaderboardFromWebService()
	{
		WWW request		=	new WWW(leaderboardURL);
		
		yield return request;
		
		// A successful WWW request leaves error null or empty, so both are accepted.
		if(request.error	==	null || request.error	==	string.Empty)
		{
			var results =  JSON.Parse(request.text);
			for(int i=0;i<results.Count;i++)
			{
				LeaderboardData temp =	new LeaderboardData();
				// SimpleJSON's ToString keeps the surrounding quotes, so "\"abc\"" becomes " abc "
				// and then "abc".
				temp.NameofUser	=	results[i]["uname"].ToString().Replace("\"", " ").Trim();
				// A score that fails to parse stays 0, because TryParse sets the out value to 0.
				int.TryParse(results[i]["user_score"].ToString().Replace("\"", " "),out temp.scoreOfUser);
				Login.sharedInstance.leaderboardDetails.Add(temp);
			}
			
			Login.sharedInstance.fillLeaderBoard();
		}
		else
			Debug.Log("WWW error: "+request.error);
	}

	IEnumerator gettingUserList()
	{
		string strUserListURL = "http://game-api.example/pbox/userlist.php";
		
		WWW request		=	new WWW(strUserListURL);
		
		yield return request;
		
		if(request.error	==	null || request.error	==	string.Empty)
		{
			var results =  JSON.Parse(request.text);
			Debug.Log(results.Count);
		}
		else
			Login.sharedInstance.makeUIVisible(Login.sharedInstance.screen[4]);
	}


	void insertLoginData()
	{
		strInsert	=	insertURL;
		
		strInsert		+=	"uname=mTestData&email=testuser@mail.example&contact=5550100000";
		
		Debug.Log(strInsert);
		
		StartCoroutine(insertData());
	}
	
	IEnumerator insertData()
	{
		WWW request		=	new WWW(strInsert);
		
		yield return request;
		
		if(request.error	==	null || request.error	==	string.Empty)
		{
			var results =  JSON.Parse(request.text);
			string strStatus	=	results[0]["status"].ToString();
			strStatus	=	strStatus.Replace("\"",	" ");
			strStatus	=	strStatus.Trim();
			
			Debug.Log(strStatus);
			
			// The service reports a duplicate user with status FALSE. Any other status counts as
			// success, and its id is saved for RedeemForWebService to send later.
			if(strStatus.Equals	("FALSE"))
			{
				makeWarningVisible("USER ALREADY EXISTS.");
			}
			else
			{
				PlayerPrefs.SetString("LastLogin","guestLogin");
				string strId		=	results[0]["id"].ToString();
				strId		=	strId.Replace("\"",	" ");
				strId			=	strId.Trim();
				PlayerPrefs.SetString("id",strId);
				PlayerPrefs.SetString("userName",txtName.value);
				Login.sharedInstance.BtnGuestLogin();
			}
		}
		else
			Login.sharedInstance.makeUIVisible(Login.sharedInstance.screen[4]);
	}

	IEnumerator	SendRequest()
	{
		WWW request		=	new WWW(URL);
		
		yield return request;
		
		if(request.error	==	null || request.error	==	string.Empty)
		{
			var results =  JSON.Parse(request.text);
			// Passing the node directly uses SimpleJSON's implicit string conversion, which yields
			// the bare value, so the id needs no quote stripping.
			int.TryParse(results[0]["id"],out loginDetails.Id);
			loginDetails.UName			=	results[0]["uname"].ToString();
			loginDetails.UName			=	loginDetails.UName.Replace("\"", " ");
			loginDetails.UName			=	loginDetails.UName.Trim();
			
			Debug.Log(loginDetails.Id+" Name : "+loginDetails.UName);
			PlayerPrefs.SetString("userName",loginDetails.UName);
			GetScores();
		}
		else
			Debug.Log("WWW error: "+request.error);
	}
	
	void GetScores()
	{
		// Appends the numeric id to the scoreURL text set on the component, e.g. a base ending in
		// "id=" plus 12 gives "...id=12".
		scoreURL	+=	loginDetails.Id.ToString();
		StartCoroutine(GetScoresRequest());
	}
	
	IEnumerator GetScoresRequest()
	{
		WWW request		=	new WWW(scoreURL);
		
		yield return request;
		
		if(request.error	==	null || request.error	==	string.Empty)
		{
			var results 	=	JSON.Parse(request.text);
			Debug.Log(results);
			int.TryParse(results[0]["user_score"],out scoreDetails.score);
			Debug.Log("Score for Id : "+loginDetails.Id+" Score :"+scoreDetails.score);
		}
		else
			Debug.Log("WWW error: "+request.error);
	}

	public bool IsValidEmailAddress(string s)
	{
		if (string.IsNullOrEmpty(s))
			return false;
		Regex regex = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
		return regex.IsMatch(s) && !s.EndsWith(".");
	}

	public bool checkForData()
	{
		// Names shorter than three characters are rejected; exactly three passes.
		if(txtName.value.Length	<	3)
		{
			makeWarningVisible("Enter Name having more than 3 characters");
			return false;
		}

		// The user-list request runs on its own, so true is returned before it finishes.
		StartCoroutine(gettingUserList());

			Login.sharedInstance.lblPlayerName.text	=	txtName.value;
		return true;
	}

	public void makeWarningVisible(string Msg)
	{
		// Scales the label in over 0.3 s; hideWarning then shrinks it to zero over 1 s after a 1.3
		// s wait.
		TweenScale.Begin(lblWarning,0.3f,new Vector3(1,1,1));
		lblWarning.SetActive(true);
		lblWarning.GetComponent<UILabel>().text	=	Msg;

		StartCoroutine(hideWarning());
		
	}

	IEnumerator hideWarning()
	{
		yield return new WaitForSeconds(1.3f);
		TweenScale.Begin(lblWarning,1f,Vector3.zero);
		
	}

	public void RedeemForWebService(string emailOfPlayer, float coinsRedeemed)
	{
		// A null or empty email is added as it is, because EscapeURL is applied only to non-empty
		// text. The id and name come from the PlayerPrefs that insertData saved.
		strRedeemURLfinal=redeemURL+"?user_id="+PlayerPrefs.GetString("id")+"&email="+(string.IsNullOrEmpty(emailOfPlayer) ? emailOfPlayer : WWW.EscapeURL(emailOfPlayer))+"&uname="+WWW.EscapeURL(PlayerPrefs.GetString("userName"))+"&coins="+coinsRedeemed;
		StartCoroutine(redeemRequest());
	}

	IEnumerator	redeemRequest()
	{
		WWW request		=	new WWW(strRedeemURLfinal);
		Debug.Log("Final Redeem "+strRedeemURLfinal);
		yield return request;
		
		if(request.error	==	null || request.error	==	string.Empty)
		{
			var results 	=	JSON.Parse(request.text);

		}
	}
}
