// Stand-in for the game's web server (the paths below its /rest/): in memory, POST form fields in, JSON out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game server on http://127.0.0.1:PORT/. Start begins with empty data; Stop ends it.
/// </summary>
public static class GameServer
{
	private const string RestPath = "/rest/";
	private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

	/// <summary>
	/// The server's clock (local time).
	/// </summary>
	public static Func<DateTime> Now = () => DateTime.Now;

	private class Device
	{
		public int userId;
		public string deviceId;
		public string name = string.Empty;
		public string country = string.Empty;
		public string[] states = new string[5];
	}

	private class Score
	{
		public int point;
		public string deviceId;
		public string userName;
		public string countryCode;
		public DateTime time;
	}

	private static readonly object gate = new object();
	private static HttpListener listener;
	private static Thread thread;
	private static Dictionary<string, Device> devices;
	private static List<Score> scores;
	private static Dictionary<string, DateTime> lastChecks;
	private static List<Dictionary<string, string>> logins;
	private static List<Dictionary<string, string>> actions;
	private static List<Dictionary<string, string>> items;

	public static void Start(int port)
	{
		Stop();
		lock (gate)
		{
			devices = new Dictionary<string, Device>();
			scores = new List<Score>();
			lastChecks = new Dictionary<string, DateTime>();
			logins = new List<Dictionary<string, string>>();
			actions = new List<Dictionary<string, string>>();
			items = new List<Dictionary<string, string>>();
		}
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		HttpListener current = listener;
		thread = new Thread(() => Serve(current));
		thread.IsBackground = true;
		thread.Start();
	}

	public static void Stop()
	{
		if (listener == null)
		{
			return;
		}
		listener.Close();
		thread.Join();
		listener = null;
		thread = null;
	}

	private static void Serve(HttpListener server)
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = server.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	private static void Handle(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		Dictionary<string, string> fields = ReadFields(context.Request);
		Console.WriteLine(path + " " + string.Join(" ", fields.Select(f => f.Key + "=" + f.Value)));

		object answer = null;
		int rest = path.IndexOf(RestPath);
		if (rest >= 0)
		{
			lock (gate)
			{
				answer = Answer(path.Substring(rest + RestPath.Length), fields);
			}
		}
		HttpListenerResponse response = context.Response;
		if (answer == null)
		{
			response.StatusCode = 404;
			response.Close();
			return;
		}
		byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
		response.ContentType = "application/json; charset=utf-8";
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
		response.Close();
	}

	private static Dictionary<string, string> ReadFields(HttpListenerRequest request)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		string body;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
		{
			body = reader.ReadToEnd();
		}
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int equals = pair.IndexOf('=');
			string key = equals < 0 ? pair : pair.Substring(0, equals);
			string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
			fields[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
		}
		return fields;
	}

	/// <summary>
	/// The answer for the part of a path after RestPath, or null for an unknown path.
	/// </summary>
	private static object Answer(string path, Dictionary<string, string> fields)
	{
		switch (path)
		{
		case "user/updateUserStatus":
			return UpdateUserStatus(fields);
		case "battle/insertUserScore":
			return InsertUserScore(fields);
		case "battle/loadRankingList":
			return LoadRankingList(fields);
		case "history/insertUserLogin":
			logins.Add(fields);
			return Ack();
		case "history/insertUserAction":
			actions.Add(fields);
			return Ack();
		case "history/insertUserItems":
			items.Add(fields);
			return Ack();
		case "user/loadAdStatus":
			return Settings("ads.json");
		case "user/loadIncentiveFlgResource":
			return LoadIncentiveFlgResource(fields);
		case "user/checkUtil":
			return CheckUtil(fields);
		default:
			return null;
		}
	}

	private static string Field(Dictionary<string, string> fields, string key)
	{
		string value;
		return fields.TryGetValue(key, out value) ? value : null;
	}

	private static object Ack()
	{
		return new { status = true, eof = true };
	}

	private static object UpdateUserStatus(Dictionary<string, string> fields)
	{
		string deviceId = Field(fields, "device_id") ?? string.Empty;
		Device device;
		if (!devices.TryGetValue(deviceId, out device))
		{
			device = new Device();
			device.userId = devices.Count + 1;
			device.deviceId = deviceId;
			devices[deviceId] = device;
		}
		device.name = Field(fields, "user_name") ?? device.name;
		device.country = Field(fields, "country_code") ?? device.country;
		for (int i = 0; i < device.states.Length; i++)
		{
			device.states[i] = Field(fields, "user_state0" + (i + 1)) ?? device.states[i];
		}
		return new
		{
			user_id = device.userId,
			deviceId = device.deviceId,
			user_state01 = device.states[0] ?? "0",
			user_state02 = device.states[1] ?? "0",
			user_state03 = device.states[2] ?? "0",
			user_state04 = device.states[3] ?? "0",
			user_state05 = device.states[4] ?? "0",
			status = true,
			eof = true
		};
	}

	private static object InsertUserScore(Dictionary<string, string> fields)
	{
		string deviceId = Field(fields, "device_id") ?? string.Empty;
		Device device;
		devices.TryGetValue(deviceId, out device);
		Score score = new Score();
		int.TryParse(Field(fields, "user_value01"), out score.point);
		score.deviceId = deviceId;
		score.userName = Field(fields, "user_name") ?? (device != null ? device.name : string.Empty);
		score.countryCode = Field(fields, "country_code") ?? (device != null ? device.country : string.Empty);
		score.time = Now();
		scores.Add(score);
		return Ack();
	}

	private static object LoadRankingList(Dictionary<string, string> fields)
	{
		int period;
		int.TryParse(Field(fields, "period"), out period);
		DateTime today = Now().Date;
		IEnumerable<Score> chosen = scores;
		if (period == 1)
		{
			chosen = scores.Where(s => s.time.Date == today);
		}
		else if (period == 2)
		{
			chosen = scores.Where(s => s.time.Date == today.AddDays(-1));
		}
		List<object> rankList = new List<object>();
		foreach (Score score in chosen.OrderByDescending(s => s.point).ThenBy(s => s.time).Take(100))
		{
			rankList.Add(new
			{
				rankNo = rankList.Count + 1,
				point = score.point,
				userName = score.userName,
				countryCode = score.countryCode,
				insertTime = score.time.ToString(TimeFormat, CultureInfo.InvariantCulture)
			});
		}
		return new { rankList = rankList };
	}

	private static object LoadIncentiveFlgResource(Dictionary<string, string> fields)
	{
		string dispType = Field(fields, "disp_type") ?? "0";
		JObject settings = Settings("incentives.json");
		JArray list = new JArray();
		foreach (JToken incentive in settings["incentive_list"] ?? new JArray())
		{
			if ((string)incentive["dispType"] == dispType)
			{
				list.Add(incentive);
			}
		}
		return new { incentive_list = list };
	}

	private static object CheckUtil(Dictionary<string, string> fields)
	{
		string deviceId = Field(fields, "device_id") ?? string.Empty;
		DateTime now = Now();
		DateTime last;
		bool checkedBefore = lastChecks.TryGetValue(deviceId, out last);
		lastChecks[deviceId] = now;
		return new
		{
			bonus_flg = checkedBefore && last.Date == now.Date ? 0 : 1,
			is_renzoku = checkedBefore && last.Date == now.Date.AddDays(-1) ? 1 : 0,
			eof = true
		};
	}

	/// <summary>
	/// A settings file beside the server's assembly.
	/// </summary>
	private static JObject Settings(string name)
	{
		string folder = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
		return JObject.Parse(File.ReadAllText(Path.Combine(folder, name)));
	}
}
