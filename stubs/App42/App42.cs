// Stand-in for the cloud service's client that LeaderBoard, StorageTest and PushSample call: its entry
// point, callback, exception and log. Its services keep their data as files (upload.DataFolder).
using System;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.push;
using com.shephertz.app42.paas.sdk.csharp.storage;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public static class App42API
	{
		// The keys are not checked: the files need none.
		public static void Initialize (string apiKey, string secretKey)
		{
		}

		public static GameService BuildGameService ()
		{
			return new GameService ();
		}

		public static ScoreBoardService BuildScoreBoardService ()
		{
			return new ScoreBoardService ();
		}

		public static StorageService BuildStorageService ()
		{
			return new StorageService ();
		}

		public static PushNotificationService BuildPushNotificationService ()
		{
			return new PushNotificationService ();
		}
	}

	public interface App42CallBack
	{
		void OnSuccess (object response);
		void OnException (Exception e);
	}

	public class App42Exception : Exception
	{
		public App42Exception (string message) : base (message)
		{
		}
	}

	public static class App42Log
	{
		static bool debug;

		public static void SetDebug (bool on)
		{
			debug = on;
		}

		public static void Console (string message)
		{
			if (debug)
				System.Console.WriteLine (message);
		}
	}
}
