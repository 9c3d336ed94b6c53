using UnityEngine;

//This Script is used to hold the score of a user woth his particular Id from the database. 
public class ScoreHolder
{
	/// <summary>
	/// Plain data object, not a component. The score stays 0 until assigned.
	/// </summary>
	public int score;
}
