using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the program joins it: the server stand-in on a loopback port, a fresh save folder,
/// a fixed seed, the host's scenes, and commands typed as a player would.
/// </summary>
public class Play : IDisposable
{
	static readonly int port = Program.FreePort();
	public readonly StringWriter output = new StringWriter();
	public readonly Player player;
	public readonly string dataPath;

	/// <summary>
	/// Boots the game; the server starts empty unless keepServer keeps what it holds.
	/// </summary>
	public Play(bool debugFlag = false, bool clearFlag = false, string dataPath = null, bool keepServer = false)
	{
		if (!keepServer)
		{
			GameServer.Start(port);
		}
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		this.dataPath = dataPath ?? Directory.CreateTempSubdirectory("game-test-").FullName;
		Environment.SetEnvironmentVariable("GAME_DATA", this.dataPath);
		Environment.SetEnvironmentVariable("GAME_SEED", "7");
		Scenes.debugFlag = debugFlag;
		Scenes.clearFlag = clearFlag;
		player = new Player(output);
		player.Boot();
	}

	/// <summary>
	/// Runs each command line; returns what they printed.
	/// </summary>
	public string Run(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			player.Run(line);
		}
		return output.ToString().Substring(start);
	}

	public void Frames(int count)
	{
		player.Frames(count);
	}

	/// <summary>
	/// Steps frames until the scene of that name is loaded (at most ten seconds of frames).
	/// </summary>
	public void WaitScene(string name)
	{
		for (int i = 0; i < 600 && Application.loadedLevelName != name; i++)
		{
			player.Frames(1);
		}
		Assert.Equal(name, Application.loadedLevelName);
	}

	public static T Get<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public GameObject Find(string path)
	{
		return player.Find(path);
	}

	public void Dispose()
	{
		Engine.Reset();
	}
}
