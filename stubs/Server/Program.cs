// Stand-in for the game's web server: the console entry point, `Server PORT`.
using System;
using System.Threading;

static class Program
{
	public static int Main(string[] args)
	{
		int port;
		if (args.Length < 1 || !int.TryParse(args[0], out port))
		{
			Console.Error.WriteLine("usage: Server PORT");
			return 2;
		}
		GameServer.Start(port);
		Console.WriteLine("game server on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
