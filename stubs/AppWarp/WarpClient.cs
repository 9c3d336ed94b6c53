// Stand-in for the multiplayer client that appwarp.cs drives: it talks to the server stand-in of
// stubs/Server at APPWARP_SERVER over TCP, one JSON object a line, and hands what arrives to the
// listeners only in Update, on the caller's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client.constants;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.message;

namespace com.shephertz.app42.gaming.multiplayer.client
{
	public class WarpClient
	{
		static WarpClient instance;

		readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener> ();
		readonly List<ZoneRequestListener> zoneListeners = new List<ZoneRequestListener> ();
		readonly List<RoomRequestListener> roomListeners = new List<RoomRequestListener> ();
		readonly List<NotifyListener> notifyListeners = new List<NotifyListener> ();
		// What the reader thread received, waiting for Update; the lock also guards connection.
		readonly Queue<Message> inbox = new Queue<Message> ();
		TcpClient connection;
		StreamWriter writer;

		// Makes a fresh client each time, closing the connection of the one before. The keys are
		// not checked.
		public static void initialize (string apiKey, string secretKey)
		{
			if (instance != null)
				instance.Disconnect ();
			instance = new WarpClient ();
		}

		public static WarpClient GetInstance ()
		{
			return instance;
		}

		public void AddConnectionRequestListener (ConnectionRequestListener listener)
		{
			connectionListeners.Add (listener);
		}

		public void AddZoneRequestListener (ZoneRequestListener listener)
		{
			zoneListeners.Add (listener);
		}

		public void AddRoomRequestListener (RoomRequestListener listener)
		{
			roomListeners.Add (listener);
		}

		public void AddNotificationListener (NotifyListener listener)
		{
			notifyListeners.Add (listener);
		}

		// Nothing is dispatched to chat, lobby and update listeners.
		public void AddChatRequestListener (ChatRequestListener listener)
		{
		}

		public void AddLobbyRequestListener (LobbyRequestListener listener)
		{
		}

		public void AddUpdateRequestListener (UpdateRequestListener listener)
		{
		}

		// Connects to APPWARP_SERVER ("127.0.0.1:PORT"); a failure is answered in onConnectDone.
		public void Connect (string user)
		{
			Disconnect ();
			try {
				TcpClient tcp = new TcpClient ();
				tcp.Connect (IPEndPoint.Parse (Environment.GetEnvironmentVariable ("APPWARP_SERVER")));
				lock (inbox)
					connection = tcp;
				writer = new StreamWriter (tcp.GetStream ()) { AutoFlush = true };
				new Thread (() => Read (tcp)) { IsBackground = true }.Start ();
				Send (new Message { Type = MessageType.Connect, User = user });
			} catch (Exception e) {
				UnityEngine.Debug.Log ("multiplayer server not reached: " + e.Message);
				lock (inbox)
					inbox.Enqueue (new Message { Type = MessageType.Connect, Result = ResultCode.ConnectionError });
			}
		}

		/// <summary>
		/// Unlike AppWarp, which answers a disconnect in onDisconnectDone, this stub calls no
		/// listener, and it drops every message still waiting in the inbox, so a later Update
		/// delivers nothing from the closed connection.
		/// </summary>
		public void Disconnect ()
		{
			lock (inbox) {
				if (connection != null)
					connection.Close ();
				connection = null;
				inbox.Clear ();
			}
			writer = null;
		}

		public void CreateTurnRoom (string name, string owner, int maxUsers, Dictionary<string, object> properties, int turnTime)
		{
			Send (new Message { Type = MessageType.CreateRoom, Name = name, Owner = owner, MaxUsers = maxUsers, Properties = Strings (properties), TurnTime = turnTime });
		}

		public void GetRoomWithProperties (Dictionary<string, object> properties)
		{
			Send (new Message { Type = MessageType.GetMatchedRooms, Properties = Strings (properties) });
		}

		public void JoinRoom (string roomId)
		{
			Send (new Message { Type = MessageType.JoinRoom, Room = roomId });
		}

		/// <summary>
		/// AppWarp confirms a subscription in onSubscribeRoomDone, but Dispatch here has no case
		/// for it, so no listener hears that a subscribe was done.
		/// </summary>
		public void SubscribeRoom (string roomId)
		{
			Send (new Message { Type = MessageType.SubscribeRoom, Room = roomId });
		}

		public void GetLiveRoomInfo (string roomId)
		{
			Send (new Message { Type = MessageType.GetLiveRoomInfo, Room = roomId });
		}

		// To every user subscribed to the joined room, this one too.
		public void SendChat (string message)
		{
			Send (new Message { Type = MessageType.Chat, Text = message });
		}

		/// <summary>
		/// AppWarp reports this call's own result in onStartGameDone of a turn-based room listener;
		/// this stub has no way to add such a listener, so callers learn of the start only through
		/// onGameStarted.
		/// </summary>
		public void startGame ()
		{
			Send (new Message { Type = MessageType.StartGame });
		}

		public void stopGame ()
		{
			Send (new Message { Type = MessageType.StopGame });
		}

		// Hands what has arrived to the listeners.
		public void Update ()
		{
			Message[] arrived;
			lock (inbox) {
				arrived = inbox.ToArray ();
				inbox.Clear ();
			}
			foreach (Message m in arrived)
				Dispatch (m);
		}

		void Dispatch (Message m)
		{
			int result = m.Result ?? ResultCode.Success;
			RoomData room = new RoomData (m.Room, m.Owner);
			switch (m.Type) {
			case MessageType.Connect:
				foreach (ConnectionRequestListener l in connectionListeners)
					l.onConnectDone (new ConnectEvent (result));
				break;
			case MessageType.CreateRoom:
				foreach (ZoneRequestListener l in zoneListeners)
					l.onCreateRoomDone (new RoomEvent (result, room));
				break;
			case MessageType.GetMatchedRooms:
				foreach (ZoneRequestListener l in zoneListeners)
					l.onGetMatchedRoomsDone (new MatchedRoomsEvent (result, m.Rooms ?? new string[0]));
				break;
			case MessageType.JoinRoom:
				foreach (RoomRequestListener l in roomListeners)
					l.onJoinRoomDone (new RoomEvent (result, room));
				break;
			case MessageType.GetLiveRoomInfo:
				foreach (RoomRequestListener l in roomListeners)
					l.onGetLiveRoomInfoDone (new LiveRoomInfoEvent (result, room, m.Users ?? new string[0]));
				break;
			case MessageType.UserJoined:
				foreach (NotifyListener l in notifyListeners)
					l.onUserJoinedRoom (m.User);
				break;
			case MessageType.UserLeft:
				foreach (NotifyListener l in notifyListeners)
					l.onUserLeftRoom (m.User);
				break;
			case MessageType.Chat:
				foreach (NotifyListener l in notifyListeners)
					l.onChatReceived (new ChatEvent (m.Sender, m.Text));
				break;
			case MessageType.GameStarted:
				foreach (NotifyListener l in notifyListeners)
					l.onGameStarted (m.Sender, m.Next);
				break;
			case MessageType.MoveCompleted:
				foreach (NotifyListener l in notifyListeners)
					l.onMoveCompleted (new MoveEvent (m.Sender, m.Text, m.Next));
				break;
			case MessageType.GameStopped:
				foreach (NotifyListener l in notifyListeners)
					l.onGameStopped (m.Sender);
				break;
			}
		}

		void Send (Message message)
		{
			if (writer == null)
				return;
			try {
				writer.WriteLine (JsonSerializer.Serialize (message, Message.Options));
			} catch (IOException e) {
				UnityEngine.Debug.Log ("multiplayer server lost: " + e.Message);
			}
		}

		// The reader thread of one connection; it stops when the connection closes.
		void Read (TcpClient tcp)
		{
			try {
				StreamReader reader = new StreamReader (tcp.GetStream ());
				string line;
				while ((line = reader.ReadLine ()) != null) {
					Message m = JsonSerializer.Deserialize<Message> (line, Message.Options);
					lock (inbox) {
						if (connection == tcp)
							inbox.Enqueue (m);
					}
				}
			} catch (Exception) {
				// Closed by Disconnect, or by the server.
			}
		}

		static Dictionary<string, string> Strings (Dictionary<string, object> properties)
		{
			Dictionary<string, string> strings = new Dictionary<string, string> ();
			foreach (KeyValuePair<string, object> p in properties)
				strings [p.Key] = p.Value.ToString ();
			return strings;
		}
	}
}
