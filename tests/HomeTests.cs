using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The home screen: labels, touch modes, login bonus, drop items, dragons and settings.
/// </summary>
public class HomeTests
{
	static SaveData.Data Data
	{
		get { return SaveData.instance.data; }
	}

	static string Label(Play play, string path)
	{
		return play.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Boots, runs atTitle on the title screen, enters Home and lets the login bonus settle.
	/// </summary>
	static Play Home(Action atTitle = null, bool debugFlag = false, string dataPath = null)
	{
		Play play = new Play(debugFlag, dataPath: dataPath);
		play.WaitScene("Title");
		atTitle?.Invoke();
		play.Run("frames 2", "click StartButton");
		play.WaitScene("Home");
		play.Frames(90);
		return play;
	}

	/// <summary>
	/// The first launch shows no login bonus and quits; the second launch enters Home.
	/// </summary>
	static Play SecondLaunch()
	{
		string dataPath;
		using (Play first = Home())
		{
			Assert.Equal(0, Data.coin);
			Assert.Equal(0, Data.totalLoginDay);
			first.Run("quit");
			dataPath = first.dataPath;
		}
		return Home(dataPath: dataPath);
	}

	/// <summary>
	/// Leaves Home for the records and comes back, so Home checks the login bonus again.
	/// </summary>
	static void Reenter(Play play)
	{
		play.Run("frames 2", "click RecordButton");
		play.WaitScene("Record");
		play.Frames(2);
		play.Run("click BackButton");
		play.WaitScene("Home");
		play.Frames(90);
	}

	static void OnDay(DateTime day, Action act)
	{
		Func<DateTime> old = GameServer.Now;
		GameServer.Now = () => day;
		try
		{
			act();
		}
		finally
		{
			GameServer.Now = old;
		}
	}

	[Fact]
	public void LabelsCountUpAndTouchModeLights()
	{
		using Play play = Home();
		Data.coin += 900;
		Data.energyPoint += 90;
		play.Frames(1);
		int coin = int.Parse(Label(play, "Header/CoinText"));
		int energy = int.Parse(Label(play, "Header/EnergyPoint"));
		Assert.InRange(coin, Data.coin - 899, Data.coin - 1);
		Assert.InRange(energy, Data.energyPoint - 89, Data.energyPoint - 1);
		play.Frames(60);
		Assert.Equal(Data.coin.ToString(), Label(play, "Header/CoinText"));
		Assert.Equal(Data.energyPoint.ToString(), Label(play, "Header/EnergyPoint"));

		UISprite info = play.Find("InfomationButtonSprite").GetComponent<UISprite>();
		UISprite feed = play.Find("EnergyButtonSprite").GetComponent<UISprite>();
		Assert.Equal(Color.white, feed.color);
		Assert.NotEqual(Color.white, info.color);
		play.Run("click InfomationButtonSprite");
		Assert.Equal(Color.white, info.color);
		Assert.NotEqual(Color.white, feed.color);
		Assert.Equal(MonsterManager.TouchMode.Infomation, MonsterManager.instance.touchMode);
	}

	[Fact]
	public void LoginBonusGrantsOncePerDay()
	{
		OnDay(new DateTime(2087, 5, 14, 10, 0, 0), () =>
		{
			using Play play = SecondLaunch();
			Assert.Equal(100, Data.coin);
			Assert.Equal(1, Data.continueLoginTotal);
			Assert.Equal(1, Data.totalLoginDay);
			Assert.Equal(1, Data.intDataList[0]);
			Assert.Equal("連続ログイン1日目", Label(play, "LoginBonus/Panel/Window/ContinueLabel"));
			Assert.Equal("通算ログイン1日目", Label(play, "LoginBonus/Panel/Window/TotalLabel"));
			Assert.Equal("login_bonus_frame_2", play.Find("bonus_0_0/BonusFrame").GetComponent<UISprite>().spriteName);
			Assert.NotNull(play.Find("DropItems/DropItem(Clone)"));
			Assert.NotNull(play.Find("LoginBonus/Panel/Window"));

			Reenter(play);
			Assert.Equal(100, Data.coin);
			Assert.Equal(1, Data.continueLoginTotal);
			Assert.Equal(1, Data.totalLoginDay);
			Assert.Equal(1, Data.intDataList[0]);
			Assert.Null(play.Find("LoginBonus"));
		});
	}

	/// <summary>
	/// The next day counts on and grants day 2's item; a gap of more than a day starts over.
	/// </summary>
	[Fact]
	public void LoginBonusConsecutiveResetsAfterGap()
	{
		DateTime day = new DateTime(2093, 8, 20, 10, 0, 0);
		Play play = null;
		OnDay(day, () => play = SecondLaunch());
		using (play)
		{
			int energy = Data.energyPoint;
			OnDay(day.AddDays(1), () => Reenter(play));
			Assert.Equal(2, Data.continueLoginTotal);
			Assert.Equal(2, Data.totalLoginDay);
			Assert.Equal(energy + 5, Data.energyPoint);
			Assert.Equal("連続ログイン2日目", Label(play, "ContinueLabel"));

			int coin = Data.coin;
			OnDay(day.AddDays(3), () => Reenter(play));
			Assert.Equal(1, Data.continueLoginTotal);
			Assert.Equal(3, Data.totalLoginDay);
			Assert.Equal(coin + 100, Data.coin);
		}
	}

	[Fact]
	public void DropItemFliesAndPays()
	{
		using Play play = Home(() => Data.intDataList[0] = 2);
		int drops = Data.intDataList[0];
		int coin = Data.coin;
		int energy = Data.energyPoint;
		GameObject item = play.Find("DropItem(Clone)");
		Vector3 start = item.transform.position;
		play.Run("click DropItem(Clone)", "frames 10");
		Assert.NotEqual(start, item.transform.position);
		Assert.Equal(drops, Data.intDataList[0]);
		play.Frames(60);
		Assert.True(item == null);
		Assert.Equal(drops - 1, Data.intDataList[0]);
		Assert.Equal(drops - 1, Engine.Objects.Count(o => o.activeInHierarchy && o.name == "DropItem(Clone)"));
		Assert.Contains((Data.coin - coin, Data.energyPoint - energy), new[] { (250, 0), (1500, 0), (0, 10), (0, 50) });
	}

	/// <summary>
	/// Feeding the first egg: a level at its threshold, then no Soul: the tutorial hint once, then the
	/// shop, which exchanges coins for Soul only when there are enough.
	/// </summary>
	[Fact]
	public void FeedingLevelsUpThenTutorialThenCoinShop()
	{
		using Play play = Home();
		Assert.Equal(10, Data.energyPoint);
		for (int i = 0; i < 9; i++)
		{
			play.Run("click Monsters/0");
		}
		Assert.Equal("Lv1", Label(play, "Monsters/0/LevelLabel"));
		Assert.Null(play.Find("MonsterInfoWindow/Window"));
		play.Run("click Monsters/0");
		Assert.Equal("Lv2", Label(play, "Monsters/0/LevelLabel"));
		Assert.Equal(0, Data.energyPoint);
		Assert.Equal("Level: 2/10", Label(play, "MonsterInfoWindow/Window/LevelLabel"));

		play.Run("click MonsterInfoWindow/Window/CloseButton", "click InfomationWindow/OkButton", "click Monsters/0");
		Assert.Contains("Soulがなくなりました", Label(play, "InfomationWindow/Text"));
		Assert.Null(play.Find("InfomationWindow/CloseButton"));
		Assert.Null(play.Find("ShopWindow"));
		play.Run("click InfomationWindow/OkButton", "click Monsters/0");
		Assert.NotNull(play.Find("ShopWindow/EnergyBuyWindow"));
		Assert.Null(play.Find("InfomationWindow"));
		Assert.Equal("Lv2", Label(play, "Monsters/0/LevelLabel"));

		int purchases = Store.count;
		Data.coin = 499;
		play.Run("click EnergyBuyWindow/BuyButton");
		Assert.Equal((499, 0), (Data.coin, Data.energyPoint));
		Assert.NotNull(play.Find("ShopWindow/EnergyBuyWindow"));
		Data.coin = 1700;
		play.Run("click EnergyBuyWindow/BuyButton");
		Assert.Equal((1200, 10), (Data.coin, Data.energyPoint));
		Assert.Null(play.Find("ShopWindow/EnergyBuyWindow"));
		Assert.NotNull(play.Find("ShopWindow"));
		Assert.Equal(10, (int)Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(play.dataPath, SaveData.FileName)))["data"]["energyPoint"]);
		Assert.Equal(purchases, Store.count);
	}

	/// <summary>
	/// Fifteen cleared stages bring the second egg with its message; the info window pages up to the reached level.
	/// Every normal stage cleared brings the eggs of 135, 170, 205 and 235 stages.
	/// </summary>
	[Fact]
	public void StarsUnlockDragonAndInfoPages()
	{
		using Play play = Home(() =>
		{
			Data.tutorialCount = 1;
			Data.stageStars = Enumerable.Repeat(3, 15).ToList();
			Data.monsters[0].level = 2;
		});
		Assert.NotNull(play.Find("Monsters/1"));
		Assert.Null(play.Find("Monsters/2"));
		Assert.Equal("新しい卵を手に入れました！", Label(play, "InfomationWindow/Text"));
		Assert.True(Data.monsters[1].active);

		play.Run("click InfomationButtonSprite", "click Monsters/0");
		Assert.Equal("Level: 3/10", Label(play, "MonsterInfoWindow/Window/LevelLabel"));
		Assert.Null(play.Find("Window/NextButton"));
		play.Run("click Window/PrevButton", "click Window/PrevButton");
		Assert.Equal("Level: 1/10", Label(play, "MonsterInfoWindow/Window/LevelLabel"));
		Assert.Null(play.Find("Window/PrevButton"));
		play.Run("click Window/NextButton");
		Assert.Equal("Level: 2/10", Label(play, "MonsterInfoWindow/Window/LevelLabel"));
		Assert.Equal("Next level: 20/20", Label(play, "MonsterInfoWindow/Window/ExpLabel"));
		Assert.NotNull(play.Find("Window/NextButton"));

		Data.stageStars = Enumerable.Repeat(3, StageData.stageTotal).ToList();
		Reenter(play);
		Assert.All(new[] { "5", "7", "10", "11" }, name => Assert.NotNull(play.Find("Monsters/" + name)));
	}

	/// <summary>
	/// The dragon window names the dragon and tells about it at the level shown, from the Japanese
	/// or the English texts by country.
	/// </summary>
	[Fact]
	public void InfoWindowNameAndText()
	{
		using Play play = Home(() =>
		{
			Data.tutorialCount = 1;
			Data.monsters[0].level = 1;
		});
		play.Run("click InfomationButtonSprite", "click Monsters/0");
		Assert.Equal("ドラゴン0 Lv2", Label(play, "MonsterInfoWindow/Window/MonsterNameLabel"));
		Assert.Equal("ドラゴン0の説明 Lv2", Label(play, "MonsterInfoWindow/Window/Text"));
		Global.country = "US";
		play.Run("click Window/PrevButton");
		Assert.Equal("Dragon 0 Lv1", Label(play, "MonsterInfoWindow/Window/MonsterNameLabel"));
		Assert.Equal("About dragon 0 at Lv1", Label(play, "MonsterInfoWindow/Window/Text"));
	}

	/// <summary>
	/// Slip: debug sets the last evolution (level = thresholds), which counts as hatched, so feeding stops.
	/// </summary>
	[Fact]
	public void DebugDragonsAreHatched()
	{
		using Play play = Home(debugFlag: true);
		Assert.Equal("Lv10", Label(play, "Monsters/0/LevelLabel"));
		Assert.Equal("Lv2", Label(play, "Monsters/6/LevelLabel"));
		Assert.Equal(9, Data.monsters[0].level);
		int energy = Data.energyPoint;
		Assert.True(energy > 0);
		play.Run("click Monsters/0");
		Assert.Equal(energy, Data.energyPoint);
		Assert.Equal(9, Data.monsters[0].level);
	}

	[Fact]
	public void SettingsMuteAndNotification()
	{
		using Play play = Home();
		play.Run("click SettingButton");
		Assert.NotNull(play.Find("Setting/SettingWindow"));
		play.Run("click SoundButton");
		Assert.True(Data.muteFlag);
		Assert.Null(play.Find("SoundButton/SoundCheckSprite"));
		play.Run("click SoundButton");
		Assert.True(MainManager.bgm.isPlaying);
		Assert.NotNull(play.Find("SoundButton/SoundCheckSprite"));
		play.Run("click SoundButton");
		Assert.False(MainManager.bgm.isPlaying);

		Assert.NotNull(play.Find("NotificationButton/NotificationCheckSprite"));
		play.Run("click NotificationButton");
		Assert.True(Data.notificationFlag);
		Assert.Null(play.Find("NotificationButton/NotificationCheckSprite"));
	}

	// Slip: a saved mute keeps the music off at the next launch.
	[Fact]
	public void SavedMuteKeepsMusicOff()
	{
		string path;
		using (Play first = Home())
		{
			first.Run("click SettingButton", "click SoundButton", "quit");
			path = first.dataPath;
		}
		using Play again = new Play(dataPath: path);
		again.Frames(2);
		Assert.False(MainManager.bgm.isPlaying);
	}
}
