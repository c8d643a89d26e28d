// Stand-in for the game's web server, as a program: `dotnet run --project stubs/FizServer -- --port N` serves server.txt on 127.0.0.1:N until stopped.
using System;
using System.IO;
using System.Threading;

namespace FizServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8080;
			int at = Array.IndexOf(args, "--port");
			if (at >= 0 && at + 1 < args.Length)
			{
				port = int.Parse(args[at + 1]);
			}

			using (new Server(port, Path.Combine(AppContext.BaseDirectory, "server.txt")))
			{
				Console.WriteLine("Serving on http://127.0.0.1:{0}/ (set FIZ_SERVER_URL=http://127.0.0.1:{0} for the game); Ctrl+C stops.", port);
				var stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (sender, e) =>
				{
					e.Cancel = true;
					stop.Set();
				};
				stop.WaitOne();
			}
			return 0;
		}
	}
}
