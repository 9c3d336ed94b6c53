/*
 * Registers this device for push under the player's Facebook id and sends push messages to a user.
 * Awake must run before either call, since it builds pushService with Constant's keys.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.push;
using AssemblyCSharp;

public class PushSample : MonoBehaviour {
	public static PushSample Instance;
	Constant cons = new Constant ();
	PushNotificationService pushService;
	void Awake ()
	{
		Instance = this;
		App42API.Initialize (cons.apiKey, cons.secretKey);
		pushService = App42API.BuildPushNotificationService ();
	}
	//register this device under the player's Facebook id
	public void RegisterForPush ()
	{
		pushService.StoreDeviceToken (FBHandler.Instance.fbUserId, SystemInfo.deviceUniqueIdentifier);
	}
	public void sendPushToUser (string userId, string message)
	{
		pushService.SendPushMessageToUser (userId, message);
	}
}
