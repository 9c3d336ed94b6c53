namespace AssemblyCSharp
{
	/// <summary>
	/// Keys and names of the cloud service that LeaderBoard, StorageTest and PushSample use.
	/// </summary>
	public class Constant
	{
		public string apiKey = "YOUR_API_KEY";
		public string secretKey = "YOUR_SECRET_KEY";
		public string gameNameForLeaderBoard = "SlotMachine";
		//database and collection of the stored invitations
		public string dbName = "GAMEDB";
		public string collectionName = "Invitations";
	}
}
