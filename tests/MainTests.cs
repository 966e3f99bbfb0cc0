using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using ObveZa.Android;
using ObveZa.Android.Ad;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// MainManager's jobs (lives, status sync, logins, ads, information dialog, pause and quit,
/// facebook), the boot and the title screen.
/// </summary>
public class MainTests
{
	const string Device = "device_id=123456789";

	static SaveData.Data Data
	{
		get { return SaveData.instance.data; }
	}

	/// <summary>
	/// What the server stand-in printed (one line a request) while act ran.
	/// </summary>
	static string Served(Action act)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(old);
		}
		return log.ToString();
	}

	static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	static JToken Saved(Play play)
	{
		return JObject.Parse(File.ReadAllText(Path.Combine(play.dataPath, SaveData.FileName)))["data"];
	}

	static string Label(Play play, string path)
	{
		return play.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Stage stars the server holds for the device; the stand-in keeps them for the whole run.
	/// </summary>
	static void ServerStars(int stages, int difficult)
	{
		using (HttpClient client = new HttpClient())
		{
			client.PostAsync(JsonManager.ServerUrl(URL.UpdateUserStatus),
				new FormUrlEncodedContent(new Dictionary<string, string> { { "device_id", "123456789" },
				{ "user_state01", stages.ToString() }, { "user_state04", difficult.ToString() } })).Result.Dispose();
		}
	}

	static Play ToHome()
	{
		Play play = new Play();
		play.WaitScene("Title");
		play.Frames(40);
		play.Run("click StartButton");
		play.WaitScene("Home");
		play.Frames(40);
		return play;
	}

	static Play ToStageSelect()
	{
		Play play = ToHome();
		play.Run("click StageButton");
		play.WaitScene("StageSelect000");
		play.Frames(5);
		return play;
	}

	// Job 1: Start fades out into Title and back in; Start reaches Home; More opens ad 4's address.
	[Fact]
	public void BootReachesTitleThenHome()
	{
		using Play play = new Play();
		UIPanel fade = Play.Get<SceneManager2>().fadeSprite;
		Assert.Equal("Start", Application.loadedLevelName);
		play.WaitScene("Title");
		Assert.True(fade.alpha > 0.9f);
		play.Frames(40);
		Assert.True(fade.alpha < 0.01f);
		Assert.Contains("OpenURL: http://example.com/more", play.Run("click MoreButton"));
		play.Run("click StartButton");
		play.WaitScene("Home");
	}

	// Job 2: lives come back for the time since logout and per frame, never past chanceMax.
	[Fact]
	public void LivesRefillFromLogoutAndPerFrame()
	{
		string path;
		using (Play first = new Play())
		{
			first.Frames(5);
			Data.chancePoint = 0;
			Data.addChanceTimer = 100;
			Data.logoutTime = DateTime.Now.AddSeconds(-3690).Ticks;
			SaveData.instance.Save();
			path = first.dataPath;
		}
		using (Play second = new Play(dataPath: path))
		{
			second.Frames(1);
			Assert.Equal(2, Data.chancePoint);
			Data.addChanceTimer = 0.5f;
			second.Frames(40);
			Assert.Equal(3, Data.chancePoint);
			Assert.True(Data.addChanceTimer > SaveData.instance.addChanceTime - 1);
			Data.chancePoint = 1;
			Data.logoutTime = DateTime.Now.AddHours(-10).Ticks;
			SaveData.instance.Save();
		}
		using (Play third = new Play(dataPath: path))
		{
			third.Frames(1);
			Assert.Equal(Data.chanceMax, Data.chancePoint);
		}
	}

	// Job 2: a save ahead of the server sends its star counts; a new save gets the server's back.
	[Fact]
	public void StatusSyncSendsAndRestoresStars()
	{
		string path;
		using (Play first = new Play())
		{
			ServerStars(0, 0);
			first.Frames(5);
			Data.stageStars = new List<int> { 3, 2, 1 };
			SaveData.instance.stageStarsData.difficult = new List<int> { 3, 3 };
			SaveData.instance.Save();
			path = first.dataPath;
		}
		try
		{
			string served = Served(() =>
			{
				using Play second = new Play(dataPath: path);
				second.Frames(5);
			});
			Assert.Contains("user_state01=3 ", served);
			Assert.Contains("user_state04=2 ", served);
			using Play fresh = new Play(keepServer: true);
			fresh.Frames(5);
			Assert.Equal(new[] { 1, 1, 1 }, Data.stageStars);
			Assert.Equal(new[] { 1, 1 }, SaveData.instance.stageStarsData.difficult);
		}
		finally
		{
			ServerStars(0, 0);
		}
	}

	// Job 2: each launch counts a login; the first-login action goes out on the first of three launches only.
	[Fact]
	public void LoginsCountAndFirstLoginActionOnce()
	{
		string path = null;
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(i == 1 ? 1 : 0, Count(Served(() =>
			{
				using Play play = new Play(dataPath: path);
				path = play.dataPath;
				play.Frames(5);
				Assert.Equal(i, Data.loginTotal);
				play.Run("pause");
				play.Frames(5);
			}), "history/insertUserAction " + Device + " action_category=0"));
		}
	}

	// Job 3: the start interstitial follows ad 1's 30% (then the offer ad 7's 20% of the rest, when
	// the list has ad 7).
	[Fact]
	public void StartInterstitialFollowsAdOne()
	{
		using Play play = new Play();
		// GAME_SEED 1, 2, 3, 5: first Random.Range(0, 100) 24, 77, 29, 33; then Range(0, 70) 7, 28, 48, 19.
		int[] seeds = { 1, 2, 3, 5 };
		string[] expected = { "ad", "", "ad", "offer" };
		for (int i = 0; i < seeds.Length; i++)
		{
			Environment.SetEnvironmentVariable("GAME_SEED", seeds[i].ToString());
			int ads = InterstitialAdManager.count;
			int offers = ExchangerPluginAndroid.count;
			play.player.Boot();
			play.Frames(5);
			Assert.NotNull(MainManager.instance.adList);
			string shown = (InterstitialAdManager.count - ads == 1 ? "ad" : "") + (ExchangerPluginAndroid.count - offers == 1 ? "offer" : "");
			Assert.Equal(expected[i], shown);
		}

		// With no ad 7 in the list the offer is not drawn, and ad 4's More address is still set.
		JObject list = JObject.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "ads.json")));
		list["adList"].Last.Remove();
		using OnePathServer server = new OnePathServer("loadAdStatus") { body = list.ToString() };
		Environment.SetEnvironmentVariable("GAME_SEED", "2");
		TitleManager.moreUrl = null;
		play.player.Boot();
		play.Frames(5);
		Assert.Equal("http://example.com/more", TitleManager.moreUrl);
	}

	// Job 3: with the server out of reach the start interstitial still shows.
	[Fact]
	public void StartInterstitialShowsWhenServerFails()
	{
		using Play play = new Play();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + Program.FreePort());
		int ads = InterstitialAdManager.count;
		play.player.Boot();
		play.Frames(5);
		Assert.Null(MainManager.instance.adList);
		Assert.Equal(ads + 1, InterstitialAdManager.count);
	}

	// Job 3: the back-key dialog's extra button carries ad 2 in Japan, ad 3 elsewhere.
	[Fact]
	public void BackKeyDialogAdByCountry()
	{
		using (Play jp = new Play())
		{
			jp.WaitScene("Title");
			Assert.Contains("[おすすめアプリ]", jp.Run("key escape"));
			Play.Get<AndroidBackButton>().PressNeutral();
			Assert.Contains("OpenURL: http://example.com/jp/apps", jp.output.ToString());
		}
		using (Play us = new Play())
		{
			Global.country = "US";
			us.WaitScene("Title");
			Assert.Contains("[More apps]", us.Run("key escape"));
			Play.Get<AndroidBackButton>().PressNeutral();
			Assert.Contains("OpenURL: http://example.com/apps", us.output.ToString());
		}
	}

	// Job 3: entering play shows the interstitial by ad 6's percentage (here set to 0, then 100).
	[Fact]
	public void EnteringPlayFollowsAdSix()
	{
		foreach (int percentage in new[] { 0, 100 })
		{
			using Play play = ToHome();
			MainManager.instance.GetAdFlag(6).percentage = percentage;
			int ads = InterstitialAdManager.count;
			play.Run("click ClassicButton");
			play.WaitScene("Classic");
			play.Frames(2);
			Assert.Equal(percentage / 100, InterstitialAdManager.count - ads);
		}
	}

	// Job 3: the ready window makes the icon ad of the kind ad 5 names (0 DirectTap, 1 nend).
	[Fact]
	public void ReadyWindowMakesAdFiveIcon()
	{
		using Play play = ToStageSelect();
		int direct = DirectTapIconTarget.count;
		int nend = NendAdIconTarget.count;
		play.Run("click Stages/001");
		Assert.Equal(direct + 1, DirectTapIconTarget.count);
		Assert.Equal(nend, NendAdIconTarget.count);
		play.Run("click readyWindow/CloseButton");
		MainManager.instance.GetAdFlag(5).state01 = 1;
		play.Run("click Stages/001");
		Assert.Equal(direct + 1, DirectTapIconTarget.count);
		Assert.Equal(nend + 1, NendAdIconTarget.count);
	}

	// Job 4: the start incentive opens, OK grants its 5 lives once, and it doesn't come back.
	[Fact]
	public void InformationDialogGrantsOnce()
	{
		string path;
		using (Play play = new Play())
		{
			play.Frames(5);
			MessageWindow dialog = MainManager.instance.informationDialog;
			Assert.True(dialog.openFlag);
			Assert.Equal("Welcome", Label(play, "InformationDialog/Title"));
			play.Run("click InformationDialog/PositiveButton");
			Assert.False(dialog.openFlag);
			Assert.Equal(10, Data.chancePoint);
			play.Run("pause");
			play.Frames(5);
			path = play.dataPath;
		}
		using (Play again = new Play(dataPath: path))
		{
			again.Frames(10);
			Assert.False(MainManager.instance.informationDialog.openFlag);
			Assert.Equal(10, Data.chancePoint);
		}
	}

	// Job 5: pause saves, records the login and sets the life notification; resume refills for the time away; quit does the same and ends.
	[Fact]
	public void PauseResumeAndQuit()
	{
		using Play play = new Play();
		play.WaitScene("Title");
		int notes = MyNotificationManager.count;
		Data.chancePoint = 3;
		Data.coin = 777;
		string served = Served(() =>
		{
			play.Run("pause");
			Assert.Equal((int)(1 * SaveData.instance.addChanceTime + Data.addChanceTimer) * 1000, MyNotificationManager.lastDelay);
			play.Frames(5);
		});
		Assert.Contains("history/insertUserLogin " + Device, served);
		Assert.Equal(777, (int)Saved(play)["coin"]);
		Assert.Equal(notes + 1, MyNotificationManager.count);
		Data.logoutTime -= TimeSpan.FromMinutes(31).Ticks;
		play.Run("resume");
		Assert.Equal(4, Data.chancePoint);
		Data.notificationFlag = true;
		play.Run("pause", "resume");
		Data.notificationFlag = false;
		Data.chancePoint = 5;
		play.Run("pause", "resume");
		Assert.Equal(notes + 1, MyNotificationManager.count);
		Data.coin = 778;
		int ends = MediationAdManager.count;
		served = Served(() => play.Run("quit"));
		Assert.Contains("history/insertUserLogin " + Device, served);
		Assert.True(Engine.QuitRequested);
		Assert.Equal(ends + 1, MediationAdManager.count);
		Assert.Equal(778, (int)Saved(play)["coin"]);
	}

	// Slip: with the server out of reach, quitting still ends.
	[Fact]
	public void QuitEndsOffline()
	{
		using Play play = new Play();
		play.WaitScene("Title");
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + Program.FreePort());
		play.Run("quit");
		Assert.True(Engine.QuitRequested);
	}

	// Job 6: with no lives, Play opens the facebook window; its post refills the lives and saves.
	[Fact]
	public void FacebookPostRefillsLives()
	{
		using Play play = ToStageSelect();
		Data.chancePoint = 0;
		play.Run("click Stages/001", "click readyWindow/PlayButton");
		Assert.True(Play.Get<StageSelectManager>().facebookSendWindow.openFlag);
		play.Run("click facebookSendWindow/YesButton");
		Assert.Equal(Data.chanceMax, Data.chancePoint);
		Assert.Equal(Data.chanceMax, (int)Saved(play)["chancePoint"]);
		play.Frames(30);
		Assert.Equal("StageSelect000", Application.loadedLevelName);
	}

	/// <summary>
	/// A server that answers only the path ending with the given name, with the body a test sets.
	/// </summary>
	internal sealed class OnePathServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string path;
		public string body;

		public OnePathServer(string path)
		{
			this.path = path;
			int port = Program.FreePort();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					context.Request.InputStream.CopyTo(Stream.Null);
					if (context.Request.Url.AbsolutePath.EndsWith(path))
					{
						byte[] bytes = Encoding.UTF8.GetBytes(body);
						context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					}
					else
					{
						context.Response.StatusCode = 404;
					}
					context.Response.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}

	// Rules: interval type 1 shows on every (N+1)th login, type 0 with N opens after N seconds,
	// and an incentive not marked one-time comes back after OK.
	[Fact]
	public void IncentiveIntervalAndOneTimeRules()
	{
		using Play play = new Play();
		using OnePathServer server = new OnePathServer("loadIncentiveFlgResource");
		Func<int, int, int, int, bool> boot = (loginTotal, intervalType, volume, oneTime) =>
		{
			Data.loginTotal = loginTotal;
			SaveData.instance.Save();
			server.body = "{\"incentive_list\":[{\"id\":5,\"activeFlg\":1,\"dispType\":0,\"intervalType\":" + intervalType
				+ ",\"intervalVolume\":" + volume + ",\"isOneTimeOnly\":" + oneTime
				+ ",\"incentiveType\":1,\"incentiveVolume\":1,\"title\":\"Rule\",\"message\":\"m\",\"textOk\":\"OK\",\"textNg\":\"NG\"}]}";
			play.player.Boot();
			play.Frames(5);
			return MainManager.instance.informationDialog.openFlag;
		};
		Assert.True(boot(2, 1, 2, -1));
		Assert.False(boot(3, 1, 2, -1));
		Assert.False(boot(0, 0, 2, -1));
		play.Frames(60);
		Assert.False(MainManager.instance.informationDialog.openFlag);
		play.Frames(70);
		Assert.True(MainManager.instance.informationDialog.openFlag);
		Assert.Equal("Rule", Label(play, "InformationDialog/Title"));
		Assert.True(boot(0, 0, 0, 0));
		play.Run("click InformationDialog/PositiveButton");
		Assert.Equal(1, Data.continuePoint);
		Assert.True(boot(0, 0, 0, 0));
	}
}
