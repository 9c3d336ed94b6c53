// Stand-in for the ads plug-in that AdsHolder calls: each call is logged and nothing is shown.
public static class ChartboostAndroid
{
	public static void init (string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		UnityEngine.Debug.Log ("ads: init " + appId);
	}

	public static void cacheInterstitial (string location)
	{
		UnityEngine.Debug.Log ("ads: cacheInterstitial " + location);
	}

	public static void showInterstitial (string location)
	{
		UnityEngine.Debug.Log ("ads: showInterstitial " + location);
	}
}
