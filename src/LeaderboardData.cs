using UnityEngine;

//This Script holds one row of the leaderboard: the name of a user and his score.
public class LeaderboardData
{
	public string NameofUser;
	public int scoreOfUser;
}
