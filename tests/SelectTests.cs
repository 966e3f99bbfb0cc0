using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Stage select, ranking and records, as the player reaches them from Home.
/// </summary>
public class SelectTests : IDisposable
{
	public SelectTests()
	{
		Dispose();
	}

	/// <summary>
	/// The map's statics start as a fresh run has them.
	/// </summary>
	public void Dispose()
	{
		WorldManager.worldMode = WorldManager.Mode.Normal;
		StageData.worldNumber = DifficultStageData.worldNumber = -1;
		StageData.stageNumber = DifficultStageData.stageNumber = -1;
		StageSelectManager.firstFlag = true;
	}

	static SaveData.Data Data
	{
		get { return SaveData.instance.data; }
	}

	static string Server
	{
		get { return Environment.GetEnvironmentVariable("GAME_SERVER"); }
	}

	static void Go(Play play, string button, string scene)
	{
		play.Frames(2);
		play.Run("click " + button);
		play.WaitScene(scene);
		play.Frames(2);
	}

	static void Until(Play play, Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++)
		{
			play.Frames(1);
			Thread.Sleep(1);
		}
		Assert.True(done());
	}

	/// <summary>
	/// Home on a fresh save, with the server stand-in emptied of earlier tests' data.
	/// </summary>
	static Play Home(string dataPath = null)
	{
		Play play = new Play(dataPath: dataPath);
		GameServer.Start(new Uri(Server).Port);
		play.WaitScene("Title");
		Go(play, "StartButton", "Home");
		return play;
	}

	static Play Select(Action save)
	{
		Play play = Home();
		save();
		SaveData.instance.Save();
		Go(play, "StageButton", "StageSelect000");
		return play;
	}

	static bool Shown(string path)
	{
		return Engine.Objects.Any(o => o.activeInHierarchy && ("/" + Player.PathOf(o)).EndsWith("/" + path));
	}

	static string Sprite(Play play, string path)
	{
		return play.Find(path).GetComponent<UISprite>().spriteName;
	}

	static string Label(Play play, string path)
	{
		return play.Find(path).GetComponent<UILabel>().text;
	}

	static string Stars(Play play, string icon)
	{
		return string.Join(" ", new[] { 1, 2, 3 }.Select(i => Sprite(play, "Stages/" + icon + "/star" + i)));
	}

	static List<int> Cleared(int count)
	{
		return Enumerable.Repeat(1, count).ToList();
	}

	/// <summary>
	/// Icons show lock, clear mark and stars from the save; stage 20 needs the rarity, no lives opens
	/// the facebook window, and Play spends a life and loads the stage.
	/// </summary>
	[Fact]
	public void StageSelectShowsSaveAndPlays()
	{
		using Play play = Select(() =>
		{
			Data.stageStars = Cleared(19);
			Data.stageStars[0] = 3;
			Data.stageStars[1] = 2;
			Data.chancePoint = 0;
		});
		Assert.Equal("star_1 star_1 star_1", Stars(play, "001"));
		Assert.Equal("star_1 star_1 star_0", Stars(play, "002"));
		Assert.True(Shown("002/lockObject"));
		Assert.Equal("star_0 star_0 star_0", Stars(play, "020"));
		Assert.False(Shown("020/lockObject") || Shown("020/lockIcon"));
		Assert.True(Shown("021/lockIcon"));
		Assert.False(Shown("021/star1"));

		play.Run("click Stages/020", "click readyWindow/PlayButton", "frames 60");
		Assert.Contains("4", Label(play, "levelCheckWindow/text"));
		Assert.False(Shown("facebookSendWindow"));

		play.Run("click levelCheckWindow/OkButton", "click Stages/003", "click readyWindow/PlayButton", "frames 60");
		Assert.True(Shown("facebookSendWindow"));
		Assert.Equal("StageSelect000", Application.loadedLevelName);

		play.Run("click facebookSendWindow/NoButton");
		Data.chancePoint = 5;
		play.Run("click readyWindow/PlayButton");
		play.WaitScene("Stage");
		Assert.Equal(4, Data.chancePoint);
		play.Frames(2);
		Assert.Equal("3", Label(play, "stageNumberText"));
	}

	/// <summary>
	/// The world buttons page the map by a hundred; the difficult world stays locked below 100
	/// cleared and opens at 100.
	/// </summary>
	[Fact]
	public void StageSelectWorlds()
	{
		using Play play = Select(() => Data.stageStars = Cleared(99));
		Assert.Equal("frame_6_lock2", Sprite(play, "DifficultWorldButton"));
		Assert.Contains("takes no touch", play.Run("click DifficultWorldButton"));
		Assert.False(Shown("NextWorldButton"));

		Go(play, "BackButton", "Home");
		Data.stageStars = Cleared(100);
		Go(play, "StageButton", "StageSelect000");
		Assert.False(Shown("PrevWorldButton"));

		play.Run("click NextWorldButton");
		Until(play, () => Shown("Stages/101"));
		Assert.False(Shown("Stages/100") || Shown("NextWorldButton"));

		play.Run("click PrevWorldButton");
		Until(play, () => Shown("Stages/100"));
		Assert.False(Shown("Stages/101"));

		Assert.Equal("stage_icon_2", Sprite(play, "DifficultWorldButton"));
		play.Run("click DifficultWorldButton");
		Until(play, () => Sprite(play, "background") == "bg_4");
		Assert.False(Shown("BackButton"));
		Assert.Equal("frame_6_5", Sprite(play, "Stages/001/sprite"));
		Assert.Equal("frame_6_lock2", Sprite(play, "Stages/002/lockIcon"));
	}

	/// <summary>
	/// A first clear (stage 1 by hammer) takes the player back to the map, where stage 2 unlocks
	/// and its ready window opens.
	/// </summary>
	[Fact]
	public void FirstClearOpensNextStage()
	{
		using Play play = Select(() => Data.hammerPoint = 9);
		play.Run("click Stages/001", "click readyWindow/PlayButton");
		play.WaitScene("Stage");
		play.Frames(60);
		for (int i = 0; i < 9; i++)
		{
			play.Run("click HammerButton", "tap " + (3 + i / 3) + " " + (3 + i % 3), "frames 10");
		}
		Until(play, () => Shown("ResultWindow/Window/BackButton"));
		Go(play, "ResultWindow/Window/BackButton", "StageSelect000");
		Assert.True(Shown("Stages/002/lockIcon"));
		Assert.False(Shown("readyWindow"));

		Until(play, () => Shown("readyWindow"));
		Assert.Single(Data.stageStars);
		Assert.Equal(2, StageData.stageNumber);
		Assert.True(Shown("Stages/002/sprite"));
		Assert.Equal(Vector3.zero, play.Find("Stages/002/lockIcon").transform.localScale);
	}

	/// <summary>
	/// Difficult stage n is 2000 + n to the dragons' table: stage 20's dragon (2020) shows its
	/// treasure in the ready window, stage 19 has none.
	/// </summary>
	[Fact]
	public void DifficultStageNumbering()
	{
		using Play play = Select(() =>
		{
			Data.stageStars = Cleared(100);
			SaveData.instance.stageStarsData.difficult = Cleared(19);
		});
		play.Run("click DifficultWorldButton");
		Until(play, () => Sprite(play, "background") == "bg_4");
		play.Run("click Stages/020");
		Assert.True(Shown("treasureWindow/treasureItem"));
		Assert.Equal("frame_6_5", Sprite(play, "treasureWindow/treasureSprite"));

		play.Run("click readyWindow/CloseButton", "click Stages/019");
		Assert.True(Shown("readyWindow"));
		Assert.False(Shown("treasureWindow"));
	}

	static void PostScore(string name, int point, int daysAgo)
	{
		Func<DateTime> now = GameServer.Now;
		GameServer.Now = () => now().AddDays(-daysAgo);
		try
		{
			using HttpClient client = new HttpClient();
			client.PostAsync(JsonManager.ServerUrl(URL.InsertUserScore), new FormUrlEncodedContent(new Dictionary<string, string>
			{
				{ "device_id", name }, { "user_name", name }, { "country_code", "US" }, { "user_value01", point.ToString() }
			})).Result.Dispose();
		}
		finally
		{
			GameServer.Now = now;
		}
	}

	static RankingManager.RankList.Rank Score(string name, int point)
	{
		return new RankingManager.RankList.Rank { userName = name, point = point, countryCode = "JP", insertTime = "2026-12-01 10:00:00" };
	}

	static string Rows()
	{
		return string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy)
			.Select(o => o.GetComponent<RankingIndex>()).Where(r => r != null)
			.OrderByDescending(r => r.transform.localPosition.y).Select(r => r.playerName.text + " " + r.point.text));
	}

	static Play Ranking(params RankingManager.RankList.Rank[] local)
	{
		Play play = Home();
		Data.localScoreList = local.ToList();
		SaveData.instance.Save();
		Go(play, "RankingButton", "Ranking");
		return play;
	}

	/// <summary>
	/// The local tab lists the saved scores; World loads the server's list for the period chosen;
	/// the saved name goes to the server; a server error, or an answer that is no list, falls back to
	/// local with its message.
	/// </summary>
	[Fact]
	public void RankingLists()
	{
		using Play play = Ranking(Score("Ann", 500), Score("Bob", 300));
		PostScore("Yuki", 900, 1);
		PostScore("Hana", 800, 0);
		Assert.Equal("Ann 500pt, Bob 300pt", Rows());

		RankingManager manager = Play.Get<RankingManager>();
		play.Run("click WorldButton");
		Until(play, () => !manager.messageWindow.activeSelf);
		Assert.Equal("Hana 800pt", Rows());
		play.Run("click YesterdayButton");
		Until(play, () => !manager.messageWindow.activeSelf);
		Assert.Equal("Yuki 900pt", Rows());
		play.Run("click AllButton");
		Until(play, () => !manager.messageWindow.activeSelf);
		Assert.Equal("Yuki 900pt, Hana 800pt", Rows());

		TextWriter console = Console.Out;
		StringWriter served = new StringWriter();
		Console.SetOut(served);
		try
		{
			play.Run("input uiInput Tester", "click SaveButton");
			Until(play, () => served.ToString().Contains("updateUserStatus"));
			GameServer.Stop();
			play.Run("click TodayButton");
			Until(play, () => manager.messageText.text == "Network error");
		}
		finally
		{
			Console.SetOut(console);
			GameServer.Start(new Uri(Server).Port);
		}
		Assert.Contains("user_name=Tester", served.ToString());
		Assert.Equal("Tester", Data.userName);
		play.Frames(1);
		Assert.True(manager.messageWindow.activeSelf);
		Assert.False(Shown("localFilter"));
		Assert.Equal("Ann 500pt, Bob 300pt", Rows());

		using MainTests.OnePathServer server = new MainTests.OnePathServer("loadRankingList") { body = "oops" };
		play.Run("tap", "frames 1", "click WorldButton");
		Until(play, () => manager.messageText.text == "Network error");
	}

	/// <summary>
	/// Rows after a skipped zero-point entry still hold their own entries.
	/// </summary>
	[Fact]
	public void RankingSkipsZeroPoints()
	{
		using Play play = Ranking(Score("Ann", 500), Score("Zed", 0), Score("Bob", 300), Score("Cat", 200));
		Assert.Equal("Ann 500pt, Bob 300pt, Cat 200pt", Rows());
	}

	static Play Record()
	{
		Play first = Home();
		Data.playTime = 3725;
		Data.stageStars = Cleared(12);
		Data.endressScore = 4321;
		Data.loginTotal = 4;
		SaveData.instance.Save();
		first.Dispose();
		Play play = Home(first.dataPath);
		play.Frames(2);
		play.Run("click RecordButton");
		play.WaitScene("Record");
		return play;
	}

	static string[] Stats()
	{
		return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<RecordIndex>()).Where(r => r != null)
			.OrderByDescending(r => r.transform.localPosition.y).Select(r => r.titleText.text + " " + r.valueText.text).ToArray();
	}

	static float Trophy(string title)
	{
		return Engine.Objects.Select(o => o.GetComponent<TrophyIndex>()).First(t => t != null && t.titleText.text == title).trophy.alpha;
	}

	/// <summary>
	/// The stats show the save's values, the play time counting on; trophies are bright once
	/// earned and dim before.
	/// </summary>
	[Fact]
	public void RecordsShowSave()
	{
		using Play play = Record();
		play.Frames(2);
		string[] stats = Stats();
		Assert.StartsWith("Play time 01:02:", stats[0]);
		Assert.Equal(new[] { "Logins " + Data.loginTotal, "Clear stage 12", "Endless score 4321" }, stats.Skip(1));
		play.Frames(120);
		Assert.True(TimeSpan.Parse(Stats()[0].Substring(10)) > TimeSpan.Parse(stats[0].Substring(10)));

		play.Run("click TrophyButton");
		Assert.Equal(1f, Trophy("1 hour play"));
		Assert.Equal(0.3f, Trophy("3 hour play"));
		Assert.Equal(1f, Trophy("10 stage clear"));
		Assert.Equal(0.3f, Trophy("15 stage clear"));
		Assert.Equal(1f, Trophy("3 logins"));
		Assert.Equal(0.3f, Trophy("1000 logins"));
	}

	/// <summary>
	/// At Start each list's drag area is sized by its own rows: the record one by the four stats,
	/// the trophy one by the trophy rows and the trophy template's height.
	/// </summary>
	[Fact]
	public void RecordCollidersSizedPerList()
	{
		using Play play = Home();
		play.Frames(2);
		play.Run("click RecordButton");
		play.WaitScene("Record");
		RecordManager manager = Play.Get<RecordManager>();
		manager.trophyIndexOriginal.transform.localScale = new Vector3(1, 2, 1);
		play.Frames(1);
		Assert.Equal(500 + 4, manager.cameraDragCollider_record.transform.localScale.y);
		Assert.Equal(500 + 45 * 2, manager.cameraDragCollider_trophy.transform.localScale.y);
	}
}
