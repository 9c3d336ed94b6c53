// Stand-in for the multiplayer server that the game's client (stubs/AppWarp) talks to: users, turn
// rooms, chat and turns, in memory, one JSON object a line over TCP on 127.0.0.1 (the client's Message).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client.constants;
using com.shephertz.app42.gaming.multiplayer.client.message;
using System.Threading;

namespace Server
{
	public class WarpServer
	{
		class Session
		{
			public TcpClient Tcp;
			public StreamWriter Writer;
			public string User;
			public Room Room;
		}

		class Room
		{
			public string Id, Name, Owner;
			public int MaxUsers, TurnTime;
			public Dictionary<string, string> Properties;
			public List<string> Joined = new List<string> ();
			public List<Session> Subscribers = new List<Session> ();
			// Whose turn it is while a game runs. Game counts starts and stops, so that a timer
			// of an earlier game does nothing.
			public string Turn;
			public int Game;
			public Timer Timer;
		}

		// One lock around all the state.
		readonly object gate = new object ();
		readonly List<Session> sessions = new List<Session> ();
		readonly Dictionary<string, Session> users = new Dictionary<string, Session> ();
		readonly Dictionary<string, Room> rooms = new Dictionary<string, Room> ();
		int lastRoomId;
		TcpListener listener;

		public int Start (int port)
		{
			listener = new TcpListener (IPAddress.Loopback, port);
			listener.Start ();
			new Thread (Accept) { IsBackground = true }.Start ();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public void Stop ()
		{
			listener.Stop ();
			lock (gate) {
				foreach (Session s in sessions)
					s.Tcp.Close ();
				foreach (Room r in rooms.Values)
					StopTurns (r);
				sessions.Clear ();
				users.Clear ();
				rooms.Clear ();
			}
		}

		void Accept ()
		{
			try {
				while (true) {
					TcpClient tcp = listener.AcceptTcpClient ();
					new Thread (() => Serve (tcp)) { IsBackground = true }.Start ();
				}
			} catch (Exception) {
				// Stop closed the listener.
			}
		}

		void Serve (TcpClient tcp)
		{
			Session s = new Session { Tcp = tcp, Writer = new StreamWriter (tcp.GetStream ()) { AutoFlush = true } };
			lock (gate)
				sessions.Add (s);
			try {
				StreamReader reader = new StreamReader (tcp.GetStream ());
				string text;
				while ((text = reader.ReadLine ()) != null) {
					Message m = JsonSerializer.Deserialize<Message> (text, Message.Options);
					lock (gate)
						Handle (s, m);
				}
			} catch (Exception) {
				// The connection broke or sent something that is not a request: a disconnect.
			}
			lock (gate) {
				Leave (s);
				sessions.Remove (s);
				if (s.User != null && users.TryGetValue (s.User, out Session named) && named == s)
					users.Remove (s.User);
			}
			tcp.Close ();
		}

		void Handle (Session s, Message m)
		{
			if (m.Type == MessageType.Connect) {
				// A name that connects again drops its earlier connection.
				if (users.TryGetValue (m.User, out Session old) && old != s) {
					Leave (old);
					old.Tcp.Close ();
				}
				s.User = m.User;
				users [m.User] = s;
				Send (s, new Message { Type = m.Type, Result = ResultCode.Success });
				return;
			}
			if (s.User == null) {
				Send (s, new Message { Type = m.Type, Result = ResultCode.BadRequest });
				return;
			}
			Room room = m.Room != null && rooms.TryGetValue (m.Room, out Room found) ? found : null;
			switch (m.Type) {
			case MessageType.CreateRoom:
				room = new Room { Id = (++lastRoomId).ToString (), Name = m.Name, Owner = m.Owner, MaxUsers = m.MaxUsers ?? 0,
					TurnTime = m.TurnTime ?? 0, Properties = m.Properties ?? new Dictionary<string, string> () };
				rooms.Add (room.Id, room);
				Send (s, new Message { Type = m.Type, Result = ResultCode.Success, Room = room.Id, Owner = room.Owner });
				break;
			case MessageType.GetMatchedRooms:
				// Rooms whose properties hold all those asked for and that have a free seat.
				string[] ids = rooms.Values.Where (r => r.Joined.Count < r.MaxUsers
					&& m.Properties.All (p => r.Properties.TryGetValue (p.Key, out string v) && v == p.Value)).Select (r => r.Id).ToArray ();
				Send (s, new Message { Type = m.Type, Result = ResultCode.Success, Rooms = ids });
				break;
			case MessageType.JoinRoom:
				if (room == null) {
					Send (s, new Message { Type = m.Type, Result = ResultCode.NotFound, Room = m.Room });
				} else if (s.Room != room && room.Joined.Count >= room.MaxUsers) {
					Send (s, new Message { Type = m.Type, Result = ResultCode.BadRequest, Room = m.Room });
				} else {
					if (s.Room != room) {
						Leave (s);
						room.Joined.Add (s.User);
						s.Room = room;
					}
					Send (s, new Message { Type = m.Type, Result = ResultCode.Success, Room = room.Id, Owner = room.Owner });
					Tell (room, new Message { Type = MessageType.UserJoined, User = s.User }, s);
				}
				break;
			case MessageType.SubscribeRoom:
				if (room != null && !room.Subscribers.Contains (s))
					room.Subscribers.Add (s);
				break;
			case MessageType.GetLiveRoomInfo:
				if (room == null)
					Send (s, new Message { Type = m.Type, Result = ResultCode.NotFound, Room = m.Room });
				else
					Send (s, new Message { Type = m.Type, Result = ResultCode.Success, Room = room.Id, Owner = room.Owner, Users = room.Joined.ToArray () });
				break;
			case MessageType.Chat:
				if (s.Room != null)
					Tell (s.Room, new Message { Type = m.Type, Sender = s.User, Text = m.Text }, null);
				break;
			case MessageType.StartGame:
				if (s.Room != null) {
					StartTurns (s.Room, s.User);
					Tell (s.Room, new Message { Type = MessageType.GameStarted, Sender = s.User, Next = s.User }, null);
				}
				break;
			case MessageType.StopGame:
				if (s.Room != null) {
					StopTurns (s.Room);
					Tell (s.Room, new Message { Type = MessageType.GameStopped, Sender = s.User }, null);
				}
				break;
			}
		}

		// Takes the user out of its room and its subscriptions.
		void Leave (Session s)
		{
			foreach (Room r in rooms.Values)
				r.Subscribers.Remove (s);
			Room room = s.Room;
			if (room == null)
				return;
			s.Room = null;
			room.Joined.Remove (s.User);
			if (room.Joined.Count == 0)
				StopTurns (room);
			Tell (room, new Message { Type = MessageType.UserLeft, User = s.User }, null);
		}

		void StartTurns (Room room, string first)
		{
			StopTurns (room);
			int game = room.Game;
			int ms = room.TurnTime * 1000;
			room.Turn = first;
			room.Timer = new Timer (_ => {
				lock (gate) {
					if (room.Game == game)
						PassTurn (room);
				}
			}, null, ms, ms);
		}

		void StopTurns (Room room)
		{
			room.Game++;
			room.Turn = null;
			if (room.Timer != null)
				room.Timer.Dispose ();
			room.Timer = null;
		}

		// The turn's time is up with no move: the server completes it with empty data and gives
		// the turn to the next joined user.
		void PassTurn (Room room)
		{
			string mover = room.Turn;
			room.Turn = room.Joined [(room.Joined.IndexOf (mover) + 1) % room.Joined.Count];
			Tell (room, new Message { Type = MessageType.MoveCompleted, Sender = mover, Text = "", Next = room.Turn }, null);
		}

		// To every subscriber of the room but one (or none).
		void Tell (Room room, Message line, Session except)
		{
			foreach (Session s in room.Subscribers)
				if (s != except)
					Send (s, line);
		}

		static void Send (Session s, Message line)
		{
			try {
				s.Writer.WriteLine (JsonSerializer.Serialize (line, Message.Options));
			} catch (Exception) {
				// That connection is gone; its own thread ends it.
			}
		}
	}
}
