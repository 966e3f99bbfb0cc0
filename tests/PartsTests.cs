using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// Receives a Window's open and close messages.
	/// </summary>
	public class WindowProbe : UnityEngine.MonoBehaviour
	{
		public string got = "";

		void Opened()
		{
			got += "open;";
		}

		void Closed()
		{
			got += "close;";
		}
	}

	public PartsTests()
	{
		WorldManager.worldMode = WorldManager.Mode.Normal;
		StageData.worldNumber = DifficultStageData.worldNumber = -1;
		StageData.stageNumber = DifficultStageData.stageNumber = -1;
		StageSelectManager.firstFlag = true;
	}

	static Play Home()
	{
		Play play = new Play();
		play.WaitScene("Title");
		play.Frames(40);
		play.Run("click StartButton");
		play.WaitScene("Home");
		play.Frames(40);
		return play;
	}

	static Play Scene(string button, string scene)
	{
		Play play = Home();
		play.Run("click " + button);
		play.WaitScene(scene);
		play.Frames(30);
		return play;
	}

	static string Label(Play play, string path)
	{
		return play.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Steps whole seconds of game time in big frames (used while the board is idle or stopped).
	/// </summary>
	static void Seconds(float seconds, float step = 0.25f)
	{
		for (float t = 0; t < seconds - 0.001f; t += step)
		{
			Engine.Step(step);
		}
	}

	/// <summary>
	/// Colours the board with no run and no move, except rows 0-1 "443"/"334": swapping (0,2) down
	/// makes two runs of three at once, six blocks at combo 1.
	/// </summary>
	static void PaintDoubleRun(Play play)
	{
		BlockManager board = Play.Get<BlockManager>();
		string[] rows = { "443", "334" };
		for (int y = 0; y < 9; y++)
		{
			for (int x = 0; x < 9; x++)
			{
				board.blocks[y, x].blockColor = y < 2 && x < 3 ? rows[y][x] - '0' : (x + 2 * y) % 4;
				board.blocks[y, x].SetType(0);
			}
		}
		play.Frames(2);
	}

	static string Colours(BlockManager board)
	{
		return string.Concat(board.blocks.Cast<Block>().Select(b => b.blockColor));
	}

	static int ServerCount(int point)
	{
		using HttpClient client = new HttpClient();
		string json = client.PostAsync(JsonManager.ServerUrl(URL.LoadRankingList),
			new FormUrlEncodedContent(new Dictionary<string, string> { { "period", "0" } })).Result.Content.ReadAsStringAsync().Result;
		return json.Split("\"point\":" + point + ",").Length - 1;
	}

	static void TimeOut(Play play, TimeGauge gauge)
	{
		play.Run("tap 8 8");
		Assert.False(gauge.stop);
		Seconds(gauge.restTime / gauge.speed + 2, 0.5f);
	}

	// Job 19: a tap starts the clock, which Resume after two Escapes keeps running; a release
	// scores and adds time; the threshold levels up; time out posts the score and ranks it
	// locally (inserted and appended, one date format).
	[Fact]
	public void ClassicTimerLevelUpAndTimeOut()
	{
		using Play play = Scene("ClassicButton", "Classic");
		TimeGauge gauge = Play.Get<TimeGauge>();
		Score score = Play.Get<Score>();
		BlockManager board = Play.Get<BlockManager>();
		Assert.Equal("100%", Label(play, "TimeGauge/restTimeLabel"));
		play.Run("tap 8 8", "frames 60");
		Assert.InRange(int.Parse(Label(play, "TimeGauge/restTimeLabel").TrimEnd('%')), 96, 98);
		play.Run("key escape", "key escape", "frames 30", "click ResumeButton");
		Assert.False(gauge.stop);

		// 264 plus a six-block release (36) lands on the first threshold, 300.
		score.currentValue = 264;
		PaintDoubleRun(play);
		string before = Colours(board);
		play.Run("swap 0 2 down");
		for (int i = 0; i < 60 && score.currentValue == 264; i++)
		{
			play.Frames(1);
		}
		Assert.Equal(300, score.currentValue);
		Assert.Equal("+1", Label(play, "TimeGauge/addTimeLabel"));

		play.Frames(1);
		Assert.True(gauge.stop && board.stopFlag);
		Seconds(3.5f);
		Assert.Equal("2", Label(play, "levelLabel"));
		Assert.Equal(2.5f, gauge.speed);
		Assert.Equal("+100", Label(play, "TimeGauge/addTimeLabel"));
		Assert.Equal("100%", Label(play, "TimeGauge/restTimeLabel"));
		Assert.NotEqual(before, Colours(board));
		Seconds(2);
		Assert.Equal(0, board.transform.localPosition.y);
		Assert.True(gauge.stop && !board.stopFlag);

		List<RankingManager.RankList.Rank> list = SaveData.instance.data.localScoreList;
		list.Add(new RankingManager.RankList.Rank { point = 5000 });
		list.Add(new RankingManager.RankList.Rank { point = 10 });
		int posted = ServerCount(300);
		TimeOut(play, gauge);
		Assert.True(play.Find("ResultWindow/Window/RetryButton") != null);
		for (int i = 0; i < 60 && ServerCount(300) == posted; i++)
		{
			play.Frames(1);
		}
		Assert.Equal(posted + 1, ServerCount(300));

		// The retry fades out for about 30 frames before the new Classic scene starts.
		play.Run("click RetryButton");
		play.WaitScene("Classic");
		play.Frames(60);
		TimeOut(play, gauge = Play.Get<TimeGauge>());
		Assert.Equal(new[] { 5000, 300, 10, 0 }, list.Select(r => r.point));
		foreach (int i in new[] { 1, 3 })
		{
			DateTime.ParseExact(list[i].insertTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	// Job 20: the Endless score is still there when the mode is entered again.
	[Fact]
	public void EndlessScoreCarriesOver()
	{
		using Play play = Scene("EndlessButton", "Endless");
		PaintDoubleRun(play);
		play.Run("swap 0 2 down", "frames 60", "click ResultButton", "frames 90");
		int points = Play.Get<Score>().currentValue;
		Assert.True(points >= 36);
		play.Run("click Window/BackButton");
		play.WaitScene("Home");
		play.Run("frames 40", "click EndlessButton");
		play.WaitScene("Endless");
		play.Frames(30);
		Assert.Equal(points.ToString(), Label(play, "Score/numberLabel"));
	}

	// Job 23: SceneManager shows one scene object at a time, swapping them while LoadManager's
	// fade covers the screen.
	[Fact]
	public void SceneManagerSwapsBehindFade()
	{
		using Play play = new Play();
		play.WaitScene("Title");
		GameObject holder = Build.Object("SceneManager", null, false);
		SceneManager manager = holder.AddComponent<SceneManager>();
		GameObject title = Build.Object("TitleObject");
		GameObject game = Build.Object("GameObject");
		manager.sceneObject = new[] { new SceneManager.SceneObject(title, SceneManager.Scene.Title), new SceneManager.SceneObject(game, SceneManager.Scene.Game) };
		manager.develop = new SceneManager.Develop(false, SceneManager.Scene.None);
		LoadManager load = Build.Object("Load", holder).AddComponent<LoadManager>();
		load.background = Build.Sprite(load.gameObject, "background", "black");
		load.scene = manager;
		manager.load = load;
		holder.SetActive(true);

		play.Frames(15);
		Assert.False(title.activeSelf);
		Assert.InRange(load.background.alpha, 0.3f, 0.7f);
		play.Frames(20);
		Assert.True(title.activeSelf && title.transform.parent == null);
		Assert.True(load.background.alpha > 0.5f);
		play.Frames(40);
		Assert.False(load.gameObject.activeSelf);

		manager.SceneChange(SceneManager.Scene.Game);
		play.Frames(20);
		Assert.True(title.activeSelf && !game.activeSelf);
		play.Frames(15);
		Assert.True(game.activeSelf && game.transform.parent == null);
		Assert.False(title.activeSelf);
		Assert.Equal(holder.transform, title.transform.parent);
		Assert.Equal(0.0001f, title.transform.localScale.x, 5);
	}

	// Job 23: out of moves, the continue prompt counts 10 down and sends OpenGameOver at zero.
	[Fact]
	public void CountDownSendsAtZero()
	{
		using Play play = Scene("StageButton", "StageSelect000");
		play.Run("click Stages/001", "frames 2", "click readyWindow/PlayButton");
		play.WaitScene("Stage");
		play.Frames(30);
		StageModeManager manager = Play.Get<StageModeManager>();
		manager.restTouch = 1;
		PaintDoubleRun(play);
		play.Run("swap 0 2 down");
		for (int i = 0; i < 600 && !manager.continueWindow.gameObject.activeSelf; i++)
		{
			play.Frames(1);
		}
		UISprite number = play.Find("ContinueWindow/CountDown/numberSprite").GetComponent<UISprite>();
		Assert.Equal("num_10", number.spriteName);
		Seconds(1.25f);
		Assert.Equal("num_9", number.spriteName);
		Seconds(8);
		Assert.Equal("num_1", number.spriteName);
		Assert.False(manager.resultWindow.gameObject.activeSelf);
		Seconds(1);
		Assert.Equal("num_0", number.spriteName);
		Assert.True(manager.resultWindow.gameObject.activeSelf);
		Assert.Equal(manager.gameOverLogo, manager.resultWindow.resultLogo);
		Assert.False(manager.continueWindow.gameObject.activeSelf);
	}

	// Job 23: the Classic screen's gauge drains and shows "+N", the score eases up, and the menu
	// Window opens and closes with its messages.
	[Fact]
	public void ClassicGaugeScoreAndWindow()
	{
		using Play play = Scene("ClassicButton", "Classic");
		TimeGauge gauge = Play.Get<TimeGauge>();
		play.Run("tap 8 8", "frames 59");
		Assert.Equal(98f, gauge.restTime, 1);
		gauge.AddTime(0.9f);
		play.Frames(1);
		Assert.Equal("", Label(play, "TimeGauge/addTimeLabel"));
		gauge.AddTime(12.7f);
		play.Frames(1);
		Assert.Equal("+12", Label(play, "TimeGauge/addTimeLabel"));
		Assert.Equal("100%", Label(play, "TimeGauge/restTimeLabel"));
		Seconds(2.25f);
		Assert.Equal("", Label(play, "TimeGauge/addTimeLabel"));

		Score score = Play.Get<Score>();
		score.currentValue = 1000;
		List<string> shown = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			play.Frames(1);
			shown.Add(Label(play, "Score/numberLabel"));
		}
		Assert.Equal(new[] { "500", "750", "875" }, shown);
		play.Frames(10);
		Assert.Equal("1000", Label(play, "Score/numberLabel"));

		Window menu = play.Find("MenuWindow").GetComponent<Window>();
		WindowProbe probe = play.Find("UI Root").AddComponent<WindowProbe>();
		menu.sendGameObjects.Add(new Window.SendGameObject { gameObject = probe.gameObject, openCompleteSendMethod = "Opened", closeCompleteSendMethod = "Closed" });
		play.Run("key escape", "frames 8");
		Assert.InRange(menu.transform.localScale.y, 0.2f, 0.8f);
		Assert.False(menu.tweenInvisibleObjects[0].activeSelf);
		play.Frames(15);
		Assert.Equal(1f, menu.transform.localScale.y);
		Assert.True(menu.tweenInvisibleObjects[0].activeSelf);
		Assert.Equal("open;", probe.got);
		play.Run("click ResumeButton");
		Assert.False(menu.tweenInvisibleObjects[0].activeSelf);
		play.Frames(25);
		Assert.True(menu.transform.localScale.y < 0.001f);
		Assert.Equal("open;close;", probe.got);
	}

	// Job 23 and the slip: each combo shows the sprite of the level whose range holds it, the
	// last level included; below the first nothing shows.
	[Fact]
	public void EffectPicksComboSprite()
	{
		using Play play = Scene("ClassicButton", "Classic");
		Effect effect = Play.Get<Effect>();
		effect.TweenEffect(5);
		Assert.Equal(0f, effect.sprite.alpha);
		int[] combos = { 6, 11, 12, 19, 20, 29, 30, 45 };
		string[] names = { "good", "good", "great", "great", "excellent", "excellent", "fantastic", "fantastic" };
		for (int i = 0; i < combos.Length; i++)
		{
			effect.TweenEffect(combos[i]);
			Assert.Equal("effect_" + names[i], effect.sprite.spriteName);
			Assert.Equal(1f, effect.sprite.alpha);
		}
		play.Frames(60);
		Assert.Equal(1f, effect.transform.localScale.x);
		Assert.True(effect.sprite.alpha < 0.1f);
	}

	// Job 23: the Ranking name input is copied to the shown name; the UI root's height follows
	// the design size, raised when the screen is taller than it (a 600x800 design on 480x800).
	[Fact]
	public void RankingInputNameAndScalableRoot()
	{
		using Play play = Scene("RankingButton", "Ranking");
		play.Run("input uiInput Taro", "frames 1");
		Assert.Equal("Taro", Label(play, "InputName/textMesh"));
		UIRoot root = play.Find("UI Root").GetComponent<UIRoot>();
		Assert.Equal(800, root.manualHeight);
		Assert.False(root.automatic);
		root.GetComponent<NGUIUtilScalableUIRoot>().manualWidth = 600;
		play.Frames(1);
		Assert.Equal(1000, root.manualHeight);
		Assert.Equal(1, root.minimumHeight);
		Assert.Equal(int.MaxValue, root.maximumHeight);
	}

	// Rule: past its table each level's step grows by 1000 (table 300..1100: level 6 needs 11000
	// more, level 7 12000 more).
	[Fact]
	public void ClassicLevelStepsPastTable()
	{
		using Play play = Scene("ClassicButton", "Classic");
		Score score = Play.Get<Score>();
		BlockManager board = Play.Get<BlockManager>();
		int[] thresholds = { 300, 800, 1500, 2400, 3500, 14500, 26500 };
		for (int i = 0; i < thresholds.Length; i++)
		{
			score.currentValue = thresholds[i] - 1;
			Seconds(0.5f);
			Assert.False(board.stopFlag);
			Assert.Equal((i + 1).ToString(), Label(play, "levelLabel"));
			score.currentValue = thresholds[i];
			Seconds(6, 0.5f);
			Assert.Equal((i + 2).ToString(), Label(play, "levelLabel"));
		}
	}
}
