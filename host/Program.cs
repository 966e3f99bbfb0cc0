/*
 * Runs the game as a console session: unless GAME_SERVER is set, it starts GameServer on a free
 * loopback port and exports the address. It then feeds stdin lines to a booted Player until input
 * ends or the game quits, and stops any server it started.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Starts the game: the server stand-in (unless GAME_SERVER names one), the "Start" scene, then one command a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.debugFlag = args.Contains("--debug");
		Scenes.clearFlag = args.Contains("--clear");
		bool ownServer = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER"));
		if (ownServer)
		{
			int port = FreePort();
			GameServer.Start(port);
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		}
		Player player = new Player(Console.Out);
		player.Boot();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
			{
				// Echoes piped commands so the output reads as a transcript.
				Console.WriteLine("> " + line);
			}
			player.Run(line);
		}
		if (ownServer)
		{
			GameServer.Stop();
		}
		return 0;
	}

	public static int FreePort()
	{
		// Port 0 lets the system choose a free port, which is read and then released for
		// GameServer to bind.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
