/*
 * Refills spins to 100 once more than 22 hours have passed since a saved time, checking both at
 * startup and at quit. The time is kept in PlayerPrefs "sysString" as DateTime.ToBinary text, and
 * each refill rewrites it to now, which opens a new window.
 */
using UnityEngine;
using System;
public class DailyBonus : MonoBehaviour {
	System.DateTime currentDate;
	System.DateTime oldDate;
	// Use this for initialization
	void Start () {
		currentDate = System.DateTime.Now;
		Debug.Log (PlayerPrefs.GetString ("sysString"));
		long temp = 0;
		// On the first run now is stored, so the difference below is near zero and grants nothing.
		if(!PlayerPrefs.GetString("sysString").Equals(string.Empty))
		{
			temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
		}
		else
		{
			PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary().ToString());
			temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
		}
		oldDate = System.DateTime.FromBinary(temp);
		print ("oldDate: " + oldDate);
		TimeSpan difference = currentDate.Subtract(oldDate);
		print("Difference: " + difference);
		Debug.Log (difference.Hours);
		// Saved at 09:00 and checked at 08:00 the next day gives TotalHours 23, so spins are set,
		// not added, to 100.
		if (difference.TotalHours > 22) {	///Should be greater then 22
						PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
						print ("Saving this date to prefs: " + System.DateTime.Now);
						PlayerPrefs.SetInt ("RemainingSpin", 100);
				}
	}
	
	void OnApplicationQuit()
	{
		currentDate = System.DateTime.Now;
		Debug.Log (PlayerPrefs.GetString ("sysString"));
		// Relies on Start having stored a value first.
		long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
		oldDate = System.DateTime.FromBinary(temp);
		print ("oldDate: " + oldDate);
		TimeSpan difference = currentDate.Subtract(oldDate);
		print("Difference: " + difference);
		Debug.Log (difference.Hours);
		if (difference.TotalHours > 22) {		
						PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
						print ("Saving this date to prefs: " + System.DateTime.Now);
						PlayerPrefs.SetInt ("RemainingSpin", 100);
				}
	}
}
