// Stand-in for the game's server: the command line that starts it (--port N, or PRIVEFEN_SERVER_PORT; 0 = a free port).
using System;
using System.Threading;

namespace PriveFen.Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = int.TryParse(Environment.GetEnvironmentVariable("PRIVEFEN_SERVER_PORT"), out var p) ? p : 0;
			string data = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				if (args[i] == "--data") data = args[i + 1];
			}
			var server = new GameServer(data);
			server.Start(port);
			Console.WriteLine("listening on " + server.Url);
			var done = new ManualResetEventSlim();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
			done.Wait();
			server.Stop();
			return 0;
		}
	}
}
