// Stand-in for the game's web service (http://game-api.example/pbox/*.php): a small HTTP/1.1 server on
// 127.0.0.1 that the game reaches through HTTP_PROXY. Its users come from a JSON file; nothing is built in.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace Server
{
	public class WebService
	{
		readonly string usersFile;
		TcpListener listener;

		// What redeem.php recorded, one line a request.
		public List<string> Redeems = new List<string> ();

		public WebService (string usersFile)
		{
			this.usersFile = usersFile;
		}

		// Listens on 127.0.0.1 (0: any free port), serves on background threads and returns the port.
		public int Start (int port)
		{
			listener = new TcpListener (IPAddress.Loopback, port);
			listener.Start ();
			new Thread (Accept) { IsBackground = true }.Start ();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		void Accept ()
		{
			while (true) {
				TcpClient client = listener.AcceptTcpClient ();
				ThreadPool.QueueUserWorkItem (_ => Serve (client));
			}
		}

		void Serve (TcpClient client)
		{
			using (client) {
				NetworkStream stream = client.GetStream ();
				StreamReader reader = new StreamReader (stream, Encoding.ASCII);
				string[] requestLine = (reader.ReadLine () ?? "").Split (' ');
				while (!string.IsNullOrEmpty (reader.ReadLine ())) {
				}
				// The proxy form carries the whole URL, the origin form only the path.
				string target = requestLine.Length > 1 ? requestLine [1] : "/";
				if (!target.StartsWith ("/"))
					target = new Uri (target).PathAndQuery;
				int q = target.IndexOf ('?');
				string path = q < 0 ? target : target.Substring (0, q);
				string body = Answer (path, HttpUtility.ParseQueryString (q < 0 ? "" : target.Substring (q + 1)));
				byte[] content = Encoding.UTF8.GetBytes (body ?? "not found");
				string head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\n"
					+ "Content-Type: " + (body == null ? "text/plain" : "application/json") + "\r\n"
					+ "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
				stream.Write (Encoding.ASCII.GetBytes (head));
				stream.Write (content);
			}
		}

		// The body of the answer, or null for 404.
		string Answer (string path, NameValueCollection query)
		{
			switch (path) {
			case "/pbox/leader_board.php":
				JsonArray board = new JsonArray ();
				foreach (JsonNode user in Users ().OrderByDescending (Score))
					board.Add (new JsonObject { ["uname"] = user ["uname"]?.DeepClone (), ["user_score"] = user ["user_score"]?.DeepClone () });
				return board.ToJsonString ();
			case "/pbox/userlist.php":
				return File.ReadAllText (usersFile);
			case "/pbox/redeem.php":
				string line = "redeem: user_id=" + query ["user_id"] + " email=" + query ["email"] + " uname=" + query ["uname"] + " coins=" + query ["coins"];
				lock (Redeems)
					Redeems.Add (line);
				Console.WriteLine (line);
				return "[{\"status\":\"TRUE\"}]";
			default:
				return null;
			}
		}

		IEnumerable<JsonNode> Users ()
		{
			return JsonNode.Parse (File.ReadAllText (usersFile)).AsArray ();
		}

		// user_score is a number or a numeric string.
		static double Score (JsonNode user)
		{
			double score;
			double.TryParse (user ["user_score"]?.ToString (), NumberStyles.Float, CultureInfo.InvariantCulture, out score);
			return score;
		}
	}
}
