/*
 * Keeps an App42 scoreboard in sync with the player's chip count and loads the top scores into the
 * Login screen. Start initializes App42 with keys from Constant, requests the top scores when the
 * loaded scene is "Login", and submits the stored BronzeChips value if it is above the last value
 * sent. The top-score request is answered through LeaderBoardCallBack, which appends entries to
 * Login.sharedInstance.leaderboardDetails and then calls fillLeaderBoard.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.game;
using AssemblyCSharp;

public class LeaderBoard : MonoBehaviour
{

    GameService gameService;
    ScoreBoardService scoreBoardService;

    /// <summary>
    /// Set in Awake, so other scripts can reach this component; if several instances exist, the
    /// last one to wake wins.
    /// </summary>
    public static LeaderBoard sharedLeaderBoard;
    Constant cons=new Constant();

    string debugstring="MARine";

    void Awake(){
        sharedLeaderBoard=this;
    }
    void Start ()
    {
        App42API.Initialize (cons.apiKey, cons.secretKey);
        gameService = App42API.BuildGameService ();
        scoreBoardService = App42API.BuildScoreBoardService ();

        float bronchips=PlayerPrefs.GetFloat("BronzeChips");
        float lastSubmittedScore=PlayerPrefs.GetFloat("lastSubmitted");
        if(Application.loadedLevelName=="Login"){
            FetchLeaderBoardData();
        }
     
        debugstring+="After fetching leaderboard";

        // PlayerPrefs.GetFloat returns 0 for a missing key, so any positive chip count is sent
        // once. For example, 150 chips with 120 last sent submits 150 and stores it, and the next
        // Start with 150 chips skips the save.
        if(bronchips>lastSubmittedScore){

            ScoreBoardService scoreBoardService=App42API.BuildScoreBoardService();
            string userNm=PlayerPrefs.GetString("userName");
            Debug.Log(" Game Name "+cons.gameNameForLeaderBoard+" "+userNm+" "+bronchips);

            double xVal;
            // The float is converted through its string form, so 150.5f becomes "150.5" and then
            // 150.5. If parsing fails, xVal is 0.
            double.TryParse(bronchips.ToString(),out xVal);
            debugstring+="  after double conversion";

            scoreBoardService.SaveUserScore(cons.gameNameForLeaderBoard,userNm,xVal);
            debugstring+="  after ScoreSave";

            // This runs only after SaveUserScore returns, so a call that throws leaves
            // lastSubmitted unchanged and the next Start tries again.
            PlayerPrefs.SetFloat("lastSubmitted",bronchips);


            debugstring+="  AA Game Name "+cons.gameNameForLeaderBoard+" "+userNm+" "+bronchips;
        }
         debugstring=" Game Name "+cons.gameNameForLeaderBoard+" "+bronchips;
       


    }

	public void FetchLeaderBoardData()
	{
        // Requests at most ten entries.
        int max=10;
    
       App42Log.SetDebug(true);

        scoreBoardService = App42API.BuildScoreBoardService();
        Login.sharedInstance.clearLeaderBoard();
        // Results reach LeaderBoardCallBack rather than coming back as a return value.
        scoreBoardService.GetTopNScores(cons.gameNameForLeaderBoard,max,new LeaderBoardCallBack ());

	}

    public void SaveLeaderBoardScore(string userNm,int score)
    {
        scoreBoardService = App42API.BuildScoreBoardService();
        if(FacebookAndroid.isSessionValid())
        {
            scoreBoardService.SaveUserScore(cons.gameNameForLeaderBoard, userNm,score);
        }
        else
        {
            scoreBoardService.SaveUserScore(cons.gameNameForLeaderBoard, userNm,score);
        }

    }
    /// <summary>
    /// Unlike Start, this submits every time and does not read or update lastSubmitted.
    /// </summary>
    public void saveMyScore(float score){
        scoreBoardService = App42API.BuildScoreBoardService();
            string userNm=PlayerPrefs.GetString("userName");
            Debug.Log(" Game Na,e "+cons.gameNameForLeaderBoard+" "+userNm+" "+score);
            double xVal;
            double.TryParse(score.ToString(),out xVal);
            scoreBoardService.SaveUserScore(cons.gameNameForLeaderBoard,userNm , xVal);

    }
   
	
}
namespace AssemblyCSharp
{
	public class LeaderBoardCallBack : App42CallBack
	{
		public void OnSuccess (object response)
		{
            try {
                if (response is Game) {

                    Game game = (Game)response;

                    for(int i=0;i<game.GetScoreList().Count;i++)
                    {
                        LeaderboardData ld=new LeaderboardData();

                        // For each user name, only the first entry is added. Later duplicates are
                        // skipped, including names that were already in the list before this
                        // response.
                        bool isAlreadyIn=false;

                        for(int j=0;j<Login.sharedInstance.leaderboardDetails.Count;j++)
                        {
                            if(Login.sharedInstance.leaderboardDetails[j].NameofUser.Equals(game.GetScoreList()[i].GetUserName()))
                            {
                                isAlreadyIn=true;
                                break;
                            }
                        }
                        if(isAlreadyIn)continue;

                         ld.NameofUser=game.GetScoreList()[i].GetUserName();
                         // The cast truncates toward zero, so 150.9 is stored as 150.
                         ld.scoreOfUser=(int)game.GetScoreList()[i].GetValue();
                         Login.sharedInstance.leaderboardDetails.Add(ld);
                         Debug.Log(ld.NameofUser+"  "+ld.scoreOfUser);
                       
                     }
                     Debug.Log("Count Leaderboard :::: "+Login.sharedInstance.leaderboardDetails.Count);
                     // Only reached when the response is a Game.
                     Login.sharedInstance.fillLeaderBoard();

                 }
             } catch (App42Exception ex) {
                 Debug.Log (ex.ToString ());
             }
		}

		public void OnException (System.Exception e)
		{
            // Redraws even on failure, using whatever the list already holds.
            Login.sharedInstance.fillLeaderBoard();
			Debug.Log (e.ToString ());
			App42Log.Console ("Exception : " + e);
		}
	}
}
