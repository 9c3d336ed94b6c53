// Stand-in for the cloud service's game and score board client that LeaderBoard calls: scores kept
// as files, one per saved score, under APP42_DATA/scores/GAME/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using com.shephertz.app42.paas.sdk.csharp.upload;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	// Only built by LeaderBoard; it holds nothing.
	public class GameService
	{
	}

	public class ScoreBoardService
	{
		public void SaveUserScore (string gameName, string userName, double score)
		{
			JsonObject record = new JsonObject { ["user"] = userName, ["value"] = score };
			DataFolder.Write (Path.Combine ("scores", gameName), null, record.ToJsonString ());
		}

		// Hands the game's top max scores, highest first, to OnSuccess; a game with no scores, or any
		// failure, goes to OnException, as the service answers.
		public void GetTopNScores (string gameName, int max, App42CallBack callBack)
		{
			Game game;
			try {
				List<Game.Score> scores = DataFolder.Read (Path.Combine ("scores", gameName))
					.Select (r => JsonNode.Parse (r.Value))
					.Select (n => new Game.Score ((string)n ["user"], (double)n ["value"]))
					.ToList ();
				if (scores.Count == 0)
					throw new App42Exception ("No scores found for the game " + gameName);
				game = new Game (scores.OrderByDescending (s => s.GetValue ()).Take (max).ToList ());
			} catch (Exception e) {
				callBack.OnException (e);
				return;
			}
			callBack.OnSuccess (game);
		}
	}

	public class Game
	{
		readonly List<Score> scoreList;

		internal Game (List<Score> scoreList)
		{
			this.scoreList = scoreList;
		}

		public List<Score> GetScoreList ()
		{
			return scoreList;
		}

		public class Score
		{
			readonly string userName;
			readonly double value;

			internal Score (string userName, double value)
			{
				this.userName = userName;
				this.value = value;
			}

			public string GetUserName ()
			{
				return userName;
			}

			public double GetValue ()
			{
				return value;
			}
		}
	}
}
