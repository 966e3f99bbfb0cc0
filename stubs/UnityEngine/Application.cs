// Stand-in for Unity's Application: scene loading through the host's scene builders, the save
// folder (GAME_DATA), OpenURL and Quit as lines on Engine.Out.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Path.GetTempPath(), "game-data");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// The switch happens at the end of the frame in which allowSceneActivation is true.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			if (Engine.HasScene(name))
			{
				Engine.RequestLoad(op);
			}
			else
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			}
			return op;
		}

		public static void OpenURL(string url)
		{
			Engine.Out.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.Out.WriteLine("Quit");
			Engine.RequestQuit();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal bool done;

		internal AsyncOperation(string sceneName)
		{
			this.sceneName = sceneName;
		}

		public bool allowSceneActivation { get; set; } = true;

		public bool isDone
		{
			get { return done; }
		}

		public float progress
		{
			get { return done ? 1 : 0.9f; }
		}
	}
}
