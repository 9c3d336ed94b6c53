// The game's two remote servers in one program: Server USERS.json [WEB_PORT] [WARP_PORT].
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static void Main (string[] args)
		{
			int webPort = args.Length > 1 ? int.Parse (args [1]) : 8080;
			int warpPort = args.Length > 2 ? int.Parse (args [2]) : 12346;
			Console.WriteLine ("web service: http://127.0.0.1:" + new WebService (args [0]).Start (webPort));
			Console.WriteLine ("multiplayer server: 127.0.0.1:" + new WarpServer ().Start (warpPort));
			Thread.Sleep (Timeout.Infinite);
		}
	}
}
