// Stand-in for the multiplayer server that the game's client (stubs/AppWarp) talks to: users, turn
// rooms, chat and turns, in memory, one JSON object a line over TCP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;

namespace Server
{
	public class WarpServer
	{
		// The client's result codes.
		const int Success = 0, NotFound = 1, BadRequest = 2;

		// One line of the wire, as the client writes it.
		class Line
		{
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
			public string Text { get; set; }
		}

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

		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
			DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
		};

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
					Line m = JsonSerializer.Deserialize<Line> (text, options);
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

		void Handle (Session s, Line m)
		{
			if (m.Type == "connect") {
				// A name that connects again drops its earlier connection.
				if (users.TryGetValue (m.User, out Session old) && old != s) {
					Leave (old);
					old.Tcp.Close ();
				}
				s.User = m.User;
				users [m.User] = s;
				Send (s, new Line { Type = m.Type, Result = Success });
				return;
			}
			if (s.User == null) {
				Send (s, new Line { Type = m.Type, Result = BadRequest });
				return;
			}
			Room room = m.Room != null && rooms.TryGetValue (m.Room, out Room found) ? found : null;
			switch (m.Type) {
			case "createRoom":
				room = new Room { Id = (++lastRoomId).ToString (), Name = m.Name, Owner = m.Owner, MaxUsers = m.MaxUsers ?? 0,
					TurnTime = m.TurnTime ?? 0, Properties = m.Properties ?? new Dictionary<string, string> () };
				rooms.Add (room.Id, room);
				Send (s, new Line { Type = m.Type, Result = Success, Room = room.Id, Owner = room.Owner });
				break;
			case "getMatchedRooms":
				// Rooms whose properties hold all those asked for and that have a free seat.
				string[] ids = rooms.Values.Where (r => r.Joined.Count < r.MaxUsers
					&& m.Properties.All (p => r.Properties.TryGetValue (p.Key, out string v) && v == p.Value)).Select (r => r.Id).ToArray ();
				Send (s, new Line { Type = m.Type, Result = Success, Rooms = ids });
				break;
			case "joinRoom":
				if (room == null) {
					Send (s, new Line { Type = m.Type, Result = NotFound, Room = m.Room });
				} else if (s.Room != room && room.Joined.Count >= room.MaxUsers) {
					Send (s, new Line { Type = m.Type, Result = BadRequest, Room = m.Room });
				} else {
					if (s.Room != room) {
						Leave (s);
						room.Joined.Add (s.User);
						s.Room = room;
					}
					Send (s, new Line { Type = m.Type, Result = Success, Room = room.Id, Owner = room.Owner });
					Tell (room, new Line { Type = "userJoined", User = s.User }, s);
				}
				break;
			case "subscribeRoom":
				if (room != null && !room.Subscribers.Contains (s))
					room.Subscribers.Add (s);
				break;
			case "getLiveRoomInfo":
				if (room == null)
					Send (s, new Line { Type = m.Type, Result = NotFound, Room = m.Room });
				else
					Send (s, new Line { Type = m.Type, Result = Success, Room = room.Id, Owner = room.Owner, Users = room.Joined.ToArray () });
				break;
			case "chat":
				if (s.Room != null)
					Tell (s.Room, new Line { Type = m.Type, Sender = s.User, Text = m.Text }, null);
				break;
			case "startGame":
				if (s.Room != null) {
					StartTurns (s.Room, s.User);
					Tell (s.Room, new Line { Type = "gameStarted", Sender = s.User, Next = s.User }, null);
				}
				break;
			case "stopGame":
				if (s.Room != null) {
					StopTurns (s.Room);
					Tell (s.Room, new Line { Type = "gameStopped", Sender = s.User }, null);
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
			Tell (room, new Line { Type = "userLeft", User = s.User }, null);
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
			Tell (room, new Line { Type = "moveCompleted", Sender = mover, Text = "", Next = room.Turn }, null);
		}

		// To every subscriber of the room but one (or none).
		void Tell (Room room, Line line, Session except)
		{
			foreach (Session s in room.Subscribers)
				if (s != except)
					Send (s, line);
		}

		static void Send (Session s, Line line)
		{
			try {
				s.Writer.WriteLine (JsonSerializer.Serialize (line, options));
			} catch (Exception) {
				// That connection is gone; its own thread ends it.
			}
		}
	}
}
