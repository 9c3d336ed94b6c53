using UnityEngine;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using AssemblyCSharp;

public class StorageTest : MonoBehaviour {
	public static StorageTest Instance;
	Constant cons = new Constant ();
	StorageService storageService;
	void Awake ()
	{
		Instance = this;
		App42API.Initialize (cons.apiKey, cons.secretKey);
		storageService = App42API.BuildStorageService ();
	}
	//store the invitation that BtnSendInvitation built, for its receiver to fetch
	public void StorSingleChallengeToDB (string json)
	{
		storageService.InsertJSONDocument (cons.dbName, cons.collectionName, json);
	}
	//move this player's invitations from the database to PlayerPrefs, so a second fetch adds no copy
	public void FetchDataFromDB ()
	{
		List<KeyValuePair<string,string>> docs = storageService.FindDocumentsByKeyValue (cons.dbName, cons.collectionName, "ReceiverId", FBHandler.Instance.fbUserId);
		foreach (KeyValuePair<string,string> doc in docs) {
			MultiPlayerController.Instance.StoreReceivedInvitationInPlayerPref (doc.Value);
			storageService.DeleteDocumentById (cons.dbName, cons.collectionName, doc.Key);
		}
	}
}
