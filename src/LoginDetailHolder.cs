using UnityEngine;

//This Script is used to hold the login detail of a user i.e like his Unique Id and the Name.
public class LoginDetailHolder
{
	/// <summary>
	/// Plain data object with no MonoBehaviour base. Id and UName are set by whoever creates it.
	/// </summary>
	public int Id;
	public string UName;
}
