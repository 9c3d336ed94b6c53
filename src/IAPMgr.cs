/*
 * Runs Google Play in-app billing for three coin-and-spin packs. Buttons start purchases by
 * product index, and a success event adds the pack's chips and spins to the PlayerPrefs totals.
 */
using UnityEngine;

public class IAPMgr : MonoBehaviour
{
	public GameObject mainParent;
	
	private string[] productIdentifiers = new string[] { 
		"com.jalronia.flicksanity.hideads",
		"com.jalronia.flicksanity.slowmotion",
		"com.jalronia.flicksanity.whitebomb"
	};
	
	private string[] productList = new string[]{ 
		"com.meldeto.jackpotgame.200coins100spins",
		"com.meldeto.jackpotgame.500coins200spins",
		"com.meldeto.jackpotgame.1000coins500spins"
	};
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means grants happen only while this object
	/// is enabled.
	/// </summary>
	void OnEnable ()
	{
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
	}
	void OnDisable ()
	{
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	}
	// Use this for initialization
	void Start ()
	{
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		IABAndroid.init (publicKey);
		IABAndroid.startCheckBillingAvailableRequest ();
	}
	/// <summary>
	/// Index 0 grants 200 chips and 100 spins, index 1 grants 500 and 200, and index 2 grants 1000
	/// and 500.
	/// </summary>
	public void Buy200and100()
	{
		IABAndroid.purchaseProduct(productList[0]);
	}
	public void Buy200and500()
	{
		IABAndroid.purchaseProduct(productList[1]);
	}
	public void Buy500and1000()
	{
		IABAndroid.purchaseProduct(productList[2]);
	}

	/// <summary>
	/// Returns to the main menu by enabling mainParent and hiding this panel.
	/// </summary>
	public void BtnBack()
	{
		mainParent.SetActive (true);
		gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Amounts are added to current balances, so repeat purchases stack; an unmatched product id
	/// changes nothing.
	/// </summary>
	void purchaseSucceededEvent (string productId)
	{
		if (productId == productList [0]) {
			Debug.Log ("MSM ::  Purchased No Ads");
			PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 200);
			PlayerPrefs.SetInt ("RemainingSpin", PlayerPrefs.GetInt ("RemainingSpin") + 100);
		} else if (productId == productList [1]) {
			Debug.Log ("MSM ::  Purchased 3 slow Balls");
			PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 500);
			PlayerPrefs.SetInt ("RemainingSpin", PlayerPrefs.GetInt ("RemainingSpin") + 200);
		}
		if (productId == productList [2]) {
			Debug.Log ("MSM ::  Purchased 3 White Balls");
			PlayerPrefs.SetFloat ("BronzeChips", PlayerPrefs.GetFloat ("BronzeChips") + 1000);
			PlayerPrefs.SetInt ("RemainingSpin", PlayerPrefs.GetInt ("RemainingSpin") + 500);
		}
	}
	
}
