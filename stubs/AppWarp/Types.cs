// Stand-in for the multiplayer client's listener interfaces, events, result codes and wire message,
// with only what Listener and WarpClient use.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.constants
{
	// The result of an answer, in the wire's "result"; a notification has none and counts as Success.
	public static class ResultCode
	{
		public const int Success = 0;
		public const int NotFound = 1;
		public const int BadRequest = 2;
		public const int ConnectionError = 3;
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.command
{
	// The wire's "type": a request and its answer share one; the last five are notifications.
	public static class MessageType
	{
		public const string Connect = "connect";
		public const string CreateRoom = "createRoom";
		public const string GetMatchedRooms = "getMatchedRooms";
		public const string JoinRoom = "joinRoom";
		public const string SubscribeRoom = "subscribeRoom";
		public const string GetLiveRoomInfo = "getLiveRoomInfo";
		public const string Chat = "chat";
		public const string StartGame = "startGame";
		public const string StopGame = "stopGame";
		public const string UserJoined = "userJoined";
		public const string UserLeft = "userLeft";
		public const string GameStarted = "gameStarted";
		public const string MoveCompleted = "moveCompleted";
		public const string GameStopped = "gameStopped";
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.message
{
	// One line of the wire: a JSON object holding only the fields its type uses.
	public class Message
	{
		public static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
			PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
			DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
		};

		public string Type { get; set; }
		public int? Result { get; set; }
		public string User { get; set; }
		public string Room { get; set; }
		public string Name { get; set; }
		public string Owner { get; set; }
		public int? MaxUsers { get; set; }
		public int? TurnTime { get; set; }
		public Dictionary<string, string> Properties { get; set; }
		public string[] Rooms { get; set; }
		public string[] Users { get; set; }
		public string Sender { get; set; }
		public string Next { get; set; }
		// A chat's text or a move's data.
		public string Text { get; set; }
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.events
{
	public class RoomData
	{
		public RoomData (string id, string owner)
		{
			Id = id;
			Owner = owner;
		}

		public string Id { get; }
		public string Owner { get; }
	}

	public class ConnectEvent
	{
		public ConnectEvent (int result)
		{
			Result = result;
		}

		public int Result { get; }
	}

	public class RoomEvent
	{
		public RoomEvent (int result, RoomData data)
		{
			Result = result;
			Data = data;
		}

		public int Result { get; }
		public RoomData Data { get; }
	}

	public class MatchedRoomsEvent
	{
		public MatchedRoomsEvent (int result, string[] roomIds)
		{
			Result = result;
			RoomIds = roomIds;
		}

		public int Result { get; }
		public string[] RoomIds { get; }
	}

	public class LiveRoomInfoEvent
	{
		public LiveRoomInfoEvent (int result, RoomData data, string[] joinedUsers)
		{
			Result = result;
			Data = data;
			JoinedUsers = joinedUsers;
		}

		public int Result { get; }
		public RoomData Data { get; }
		// In join order.
		public string[] JoinedUsers { get; }
	}

	public class ChatEvent
	{
		public ChatEvent (string sender, string message)
		{
			Sender = sender;
			Message = message;
		}

		public string Sender { get; }
		public string Message { get; }
	}

	public class MoveEvent
	{
		public MoveEvent (string sender, string moveData, string nextTurn)
		{
			Sender = sender;
			MoveData = moveData;
			NextTurn = nextTurn;
		}

		public string Sender { get; }
		public string MoveData { get; }
		public string NextTurn { get; }
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.listener
{
	public interface ConnectionRequestListener
	{
		void onConnectDone (ConnectEvent eventObj);
	}

	public interface ZoneRequestListener
	{
		void onCreateRoomDone (RoomEvent eventObj);
		void onGetMatchedRoomsDone (MatchedRoomsEvent eventObj);
	}

	public interface RoomRequestListener
	{
		void onJoinRoomDone (RoomEvent eventObj);
		void onGetLiveRoomInfoDone (LiveRoomInfoEvent eventObj);
	}

	// What the server tells every user subscribed to a room.
	public interface NotifyListener
	{
		void onUserJoinedRoom (string userName);
		void onUserLeftRoom (string userName);
		void onChatReceived (ChatEvent eventObj);
		void onGameStarted (string sender, string nextTurn);
		void onMoveCompleted (MoveEvent moveEvent);
		void onGameStopped (string sender);
	}

	// Nothing is dispatched through these three.
	public interface ChatRequestListener
	{
	}

	public interface LobbyRequestListener
	{
	}

	public interface UpdateRequestListener
	{
	}
}
