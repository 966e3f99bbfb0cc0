// The JSON request factory of the ObveZa library part: makes the requests the game sends to its web server.
using System;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Makes JsonOperations. The server address in a URL is replaced with the GAME_SERVER setting.
	/// </summary>
	public static class JsonManager
	{
		/// <summary>
		/// The server address the game's URLs name.
		/// </summary>
		public const string GameAddress = "http://203.0.113.10:8080";

		public static JsonOperation Create(string url, params string[] keysAndValues)
		{
			return Create(url, null, null, keysAndValues);
		}

		/// <summary>
		/// The one action is the request's finish: it runs when the request ends, answered or not.
		/// </summary>
		public static JsonOperation Create(string url, Action finish, params string[] keysAndValues)
		{
			return Create(url, finish, finish, keysAndValues);
		}

		public static JsonOperation Create(string url, Action success, Action failure, params string[] keysAndValues)
		{
			JsonOperation operation = new JsonOperation(ServerUrl(url), keysAndValues);
			if (success != null)
			{
				operation.success.Add(success);
			}
			if (failure != null)
			{
				operation.failure.Add(failure);
			}
			return operation;
		}

		/// <summary>
		/// The URL with the game's server address replaced by GAME_SERVER, when that is set.
		/// </summary>
		public static string ServerUrl(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server) || url == null)
			{
				return url;
			}
			return url.Replace(GameAddress, server.TrimEnd('/'));
		}
	}
}
