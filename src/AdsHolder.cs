/*
 * Shows full-screen interstitial ads: one right after startup, then one for each showAdvt call,
 * caching a new ad after each show.
 */
using UnityEngine;

public class AdsHolder : MonoBehaviour {
	public static AdsHolder sharedInstance;
	void Awake()
	{
		sharedInstance = this;
	}
	// Use this for initialization
	void Start () {
		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true );
		ChartboostAndroid.cacheInterstitial(null);
		ChartboostAndroid.showInterstitial(null);
		ChartboostAndroid.cacheInterstitial(null);
	}
	
	/// <summary>
	/// Caching right after showing keeps an ad loaded for the next call.
	/// </summary>
	public void showAdvt(){
		ChartboostAndroid.showInterstitial(null);
		ChartboostAndroid.cacheInterstitial(null);
	}
	void didFinishInterstitialEvent( string reason )
	{
	}

}
