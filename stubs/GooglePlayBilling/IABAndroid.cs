// Stand-in for the in-app billing plug-in that IAPMgr calls. It answers unpaid: no purchase is made.
using System;

public static class IABAndroid
{
	public static void init (string publicKey)
	{
	}

	public static void startCheckBillingAvailableRequest ()
	{
	}

	public static void purchaseProduct (string productId)
	{
		UnityEngine.Debug.Log ("billing: " + productId + " is not bought: no purchase is made here");
	}
}

public static class IABAndroidManager
{
	public static event Action<string> purchaseSucceededEvent;

	// Only a test's own call raises a purchase; nothing in the game or Player/ calls this.
	public static void RaisePurchaseSucceeded (string productId)
	{
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent (productId);
	}
}
