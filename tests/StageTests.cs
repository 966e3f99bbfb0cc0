using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static StagePlay;

/// <summary>
/// The stage as a player reaches it, and the board painted through the game's own setters.
/// </summary>
public static class StagePlay
{
	public const string Goal = "colorIconOriginal(Clone)/Label";
	public const string Moves = "restTouchLabel";

	/// <summary>
	/// Boots to Home, applies the save change, then loads the stage as StageSelectManager does.
	/// </summary>
	public static Play Stage(int stage, Action<SaveData.Data> save = null)
	{
		Play play = new Play();
		play.WaitScene("Title");
		play.Frames(2);
		play.Run("click StartButton");
		play.WaitScene("Home");
		play.Frames(2);
		save?.Invoke(SaveData.instance.data);
		SaveData.instance.Save();
		Load(play, stage);
		return play;
	}

	public static void Load(Play play, int stage)
	{
		WorldManager.worldMode = WorldManager.Mode.Normal;
		StageData.worldNumber = (stage - 1) / 100;
		StageData.stageNumber = stage;
		SceneManager2.instance.Load("Stage");
		play.Frames(2);
		play.WaitScene("Stage");
		play.Frames(30);
	}

	/// <summary>
	/// Sets every block through SetType as the debug path does: '0'..'4' a colour, a letter a type
	/// (R same-colour, X/Y line blocks of colour 4, H hinder, I double hinder, L lock, B box, a a clear
	/// block); '.' or a missing cell keeps (x + 2y) % 4, a pattern with no run and no move.
	/// </summary>
	public static BlockManager Paint(params string[] rows)
	{
		BlockManager board = Play.Get<BlockManager>();
		for (int y = 0; y < 9; y++)
		{
			for (int x = 0; x < 9; x++)
			{
				char c = y < rows.Length && x < rows[y].Length ? rows[y][x] : '.';
				int type = "0RXYHILBa".IndexOf(c);
				Block block = board.blocks[y, x];
				block.blockColor = c == '.' ? (x + 2 * y) % 4 : char.IsDigit(c) ? c - '0' : c == 'X' || c == 'Y' ? 4 : 0;
				block.SetType(type <= 0 ? 0 : new[] { 0, 1, 5, 6, 13, 14, 16, 19, 12 }[type]);
			}
		}
		return board;
	}

	public static string Served(Play play, string expect, Action act)
	{
		TextWriter console = Console.Out;
		StringWriter served = new StringWriter();
		Console.SetOut(served);
		try
		{
			act();
			for (int i = 0; i < 200 && !served.ToString().Contains(expect); i++)
			{
				Thread.Sleep(5);
				play.Frames(1);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		return served.ToString();
	}

	public static void WaitFor(Play play, Func<bool> done, int frames = 300)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			play.Frames(1);
		}
		Assert.True(done());
	}

	public static void Settle(Play play, BlockManager board)
	{
		WaitFor(play, () => board.comboCount == 0 && board.fallTotal == 0 && board.releaseTotal == 0 && board.swapTotal == 0, 900);
	}

	public static string Text(Play play, string path)
	{
		return play.Find(path).GetComponent<UILabel>().text;
	}

	public static string Windows(Play play)
	{
		return play.Run("show").Split('\n').Last(line => line.StartsWith("windows open:"));
	}

	public static void Spend(StageModeManager manager, int movesLeft)
	{
		while (manager.restTouch > movesLeft)
		{
			manager.SendMessage("RestTouchDecrement");
		}
	}
}

public class StageTests
{
	/// <summary>
	/// Paints runs of exactly three (000111222 shifted a third each row) and plays the last move, a swap in the first run: every block goes.
	/// </summary>
	static void ReleaseAll(Play play, StageModeManager manager, int movesLeft)
	{
		Spend(manager, movesLeft + 1);
		Paint(Enumerable.Range(0, 9).Select(y => "000111222".Substring(y % 3 * 3) + "000111222".Substring(0, y % 3 * 3)).ToArray());
		play.Run("swap 0 0 right");
		WaitFor(play, () => manager.resultFlag, 900);
	}

	static int[,] Colours(BlockManager board)
	{
		int[,] colours = new int[9, 9];
		foreach (Block block in board.blocks)
		{
			colours[block.indexY, block.indexX] = block.blockColor;
		}
		return colours;
	}

	/// <summary>
	/// Plays the last move: only one left, then a swap that makes a run, until the continue prompt opens.
	/// </summary>
	static void LastMove(Play play, StageModeManager manager)
	{
		Spend(manager, 1);
		Paint("", "", "", "...1.0", "...0");
		play.Run("swap 3 5 down");
		WaitFor(play, () => manager.continueWindow.openFlag);
	}

	/// <summary>
	/// A drag onto a hinder lets the block go; a bounce costs nothing; a swap making three in a row costs a move, releases them, pulls their columns down and counts down the goal.
	/// </summary>
	[Fact]
	public void SwapMatchesOrBounces()
	{
		using Play play = Stage(3);
		BlockManager board = Paint("", "", "", "...1.0", "...0", "", "", "", "........H");
		play.Run("swap 8 7 right", "swap 0 0 right");
		Assert.Equal(Block.Status.Swap, board.blocks[0, 0].status);
		play.Frames(40);
		Assert.Equal(0, board.blocks[0, 0].blockColor);
		Assert.Equal(1, board.blocks[0, 1].blockColor);
		Assert.Equal(Block.Status.Wait, board.blocks[0, 0].status);
		Assert.Equal("25", Text(play, Moves));

		play.Run("swap 3 5 down");
		Assert.Equal("24", Text(play, Moves));
		int[,] before = Colours(board);
		Assert.Equal("x25", Text(play, Goal));
		WaitFor(play, () => Text(play, Goal) != "x25");
		Assert.Equal("x22", Text(play, Goal));
		for (int x = 3; x < 6; x++)
		{
			for (int y = 1; y <= 4; y++)
			{
				Assert.Equal(before[y - 1, x], board.blocks[y, x].blockColor);
				Assert.Equal(Block.Status.Fall, board.blocks[y, x].status);
			}
			Assert.True(board.blocks[0, x].blockPos.y > board.blockOffsetY);
		}
		play.Frames(60);
		Assert.All(Enumerable.Range(0, 5), y => Assert.Equal(0f, board.blocks[y, 4].blockPos.y));
	}

	/// <summary>
	/// A first clear of stage 15 with 8 moves left: 3 stars, 240 coins plus 20%, a life, the stars saved, stage 16 next, dragon 1 unlocked, the action sent.
	/// </summary>
	[Fact]
	public void ClearPaysAndAdvances()
	{
		using Play play = Stage(15, data => data.stageStars = Enumerable.Repeat(1, 14).ToList());
		SaveData.Data save = SaveData.instance.data;
		StageModeManager manager = Play.Get<StageModeManager>();
		int coin = save.coin;
		int life = save.chancePoint;
		Assert.False(save.monsters[1].active);
		string sent = Served(play, "action_category=4", () => ReleaseAll(play, manager, 8));
		play.Frames(80);
		Assert.True(manager.clearLogo.alpha >= 1);
		Assert.Equal("288 Coins Get!", Text(play, "getCoinLabel"));
		Assert.Equal(coin + 288, save.coin);
		Assert.Equal(life + 1, save.chancePoint);
		Assert.Equal(Enumerable.Repeat(1, 14).Append(3), save.stageStars);
		Assert.Equal(16, StageData.stageNumber);
		Assert.Equal("logo_20", manager.resultWindow.retryLogo.spriteName);
		Assert.True(save.monsters[1].active);
		Assert.Equal("新しい卵を手に入れました！\n確認してみましょう", Text(play, "InfomationWindow/Label"));
		Assert.Matches("insertUserAction .*action_state01=15 action_state02=3 .*action_category=4", sent);
	}

	/// <summary>
	/// Out of moves the prompt counts down; Continue without a ticket opens the buy window, where the unpaid store gives nothing; a ticket gives 5 moves; giving up pays 15%.
	/// </summary>
	[Fact]
	public void OutOfMoves()
	{
		using Play play = Stage(3);
		SaveData.Data save = SaveData.instance.data;
		StageModeManager manager = Play.Get<StageModeManager>();
		LastMove(play, manager);
		Assert.Equal("0", Text(play, Moves));
		Assert.True(manager.blockManager.stopFlag);
		UISprite number = play.Find("ContinueWindow/CountDown/numberSprite").GetComponent<UISprite>();
		Assert.Equal("num_10", number.spriteName);
		play.Frames(70);
		Assert.Equal("num_9", number.spriteName);

		play.Run("click ContinueButton", "frames 70", "click ContinueBuyWindow/BuyButton", "frames 2");
		Assert.Contains("ContinueBuyWindow", Windows(play));
		Assert.Equal("num_9", number.spriteName);
		Assert.Equal(0, save.continuePoint);
		Assert.Equal("0", Text(play, Moves));

		play.Run("click ContinueBuyWindow/CloseButton");
		save.continuePoint = 1;
		string sent = Served(play, "item_category=3", () => play.Run("click ContinueButton"));
		Assert.Equal("5", Text(play, Moves));
		Assert.DoesNotContain("ContinueWindow", Windows(play));
		Assert.False(manager.blockManager.stopFlag);
		Assert.Equal(0, save.continuePoint);
		Assert.Contains("item_category=3", sent);

		LastMove(play, manager);
		int coin = save.coin;
		sent = Served(play, "action_category=5", () => play.Run("click GiveUpButton", "frames 70"));
		Assert.Equal(coin + 36, save.coin);
		Assert.Equal("36 Coins Get!", Text(play, "getCoinLabel"));
		Assert.True(manager.gameOverLogo.alpha >= 1);
		Assert.DoesNotContain("ContinueWindow", Windows(play));
		Assert.Matches("insertUserAction .*action_state02=0 .*action_category=5", sent);
	}

	/// <summary>
	/// The hammer releases the tapped block, the rainbow turns a block into a same-colour block, each for a point; with none the buy window opens.
	/// </summary>
	[Fact]
	public void HammerAndRainbow()
	{
		using Play play = Stage(3, data =>
		{
			data.hammerPoint = 1;
			data.rainbowPoint = 1;
		});
		BlockManager board = Paint();
		play.Run("click HammerButton");
		Assert.True(board.stopFlag);
		string sent = Served(play, "item_category=11", () =>
		{
			play.Run("tap 4 4");
			Assert.True(board.blocks[4, 4].releaseFlag);
		});
		WaitFor(play, () => Text(play, Goal) != "x25");
		Assert.Equal("x24", Text(play, Goal));
		Assert.Equal("x0", Text(play, "restHammerText"));
		Assert.Contains("item_category=11", sent);

		play.Frames(60);
		play.Run("click RainbowButton", "click RainbowButton");
		Assert.False(board.stopFlag);
		sent = Served(play, "item_category=12", () => play.Run("click RainbowButton", "tap 0 0", "frames 60"));
		Assert.Single(board.blocks.Cast<Block>(), block => block.type == (int)BlockManager.Type.SameColorRelease);
		Assert.Equal("x0", Text(play, "restRainbowText"));
		Assert.Contains("item_category=12", sent);

		play.Run("click HammerButton");
		Assert.Contains("HammerBuyWindow", Windows(play));
		Assert.True(board.stopFlag);
		play.Run("click HammerBuyWindow/CloseButton", "click RainbowButton");
		Assert.Contains("RainbowBuyWindow", Windows(play));
	}

	/// <summary>
	/// A paid purchase in each buy window grants its item, saves it and closes the window as its Close
	/// button does: the tool windows leave the board running, and the bought ticket continues.
	/// </summary>
	[Fact]
	public void PaidPurchasesGrant()
	{
		string[] products = { ProductList.SWORD_3X, ProductList.RAINBOW_3X, ProductList.CONTINUE_TICKET, ProductList.LIFE_POINT_5X };
		foreach (string product in products)
		{
			Store.SetPaid(product, true);
		}
		try
		{
			using Play play = Stage(3, data => data.chancePoint = 0);
			StageModeManager manager = Play.Get<StageModeManager>();
			SaveData.Data data = SaveData.instance.data;
			play.Run("click HammerButton", "click HammerBuyWindow/BuyButton", "click RainbowButton", "click RainbowBuyWindow/BuyButton");
			Assert.Equal((3, 3), (data.hammerPoint, data.rainbowPoint));
			Assert.False(manager.blockManager.stopFlag);

			LastMove(play, manager);
			play.Run("click ContinueButton", "click ContinueBuyWindow/BuyButton");
			Assert.Equal(1, data.continuePoint);
			Assert.EndsWith("UI Root/ContinueWindow", Windows(play));
			play.Run("click ContinueButton");
			Assert.Equal(5, manager.restTouch);
			manager.facebookSendWindow.openFlag = true;
			play.Run("click FacebookSendWindow/LifeButton", "click LifeBuyWindow/BuyButton");
			Assert.Equal(5, data.chancePoint);
			var saved = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(play.dataPath, SaveData.FileName)))["data"];
			Assert.Equal((3, 3, 5), ((int)saved["hammerPoint"], (int)saved["rainbowPoint"], (int)saved["chancePoint"]));

			SceneManager2.instance.Load("StageSelect000");
			play.WaitScene("StageSelect000");
			play.Run("frames 5", "click LifePointBuyButton", "click lifePointBuyWindow/BuyButton", "frames 1");
			Assert.Equal(10, data.chancePoint);
			Assert.Equal("+5", Text(play, "restLifeText"));
			Assert.DoesNotContain("lifePointBuyWindow", Windows(play));
		}
		finally
		{
			foreach (string product in products)
			{
				Store.SetPaid(product, false);
			}
		}
	}

	/// <summary>
	/// Slip: a hammer tapped on a block still falling into place releases nothing and is kept.
	/// </summary>
	[Fact]
	public void HammerOnFallingBlockIsKept()
	{
		using Play play = Stage(3, data => data.hammerPoint = 2);
		BlockManager board = Paint();
		Served(play, "item_category=11", () => play.Run("click HammerButton", "tap 4 4"));
		WaitFor(play, () => board.blocks[4, 4].status == Block.Status.Fall);
		string sent = Served(play, "item_category=11", () => play.Run("click HammerButton", "tap 4 4"));
		Assert.Equal("x1", Text(play, "restHammerText"));
		Assert.DoesNotContain("item_category=11", sent);
	}

	/// <summary>
	/// Escape opens the menu and stops the board and timer; Resume closes it and restores both.
	/// </summary>
	[Fact]
	public void MenuStopsAndResumes()
	{
		using Play play = Stage(3);
		BlockManager board = Paint("", "", "", "...1.0", "...0");
		bool timer = board.timeGauge.stop;
		play.Run("key escape", "frames 30");
		Assert.Contains("MenuWindow", Windows(play));
		Assert.True(board.stopFlag);
		Assert.True(board.timeGauge.stop);
		play.Run("swap 3 5 down", "frames 30");
		Assert.Equal("25", Text(play, Moves));
		Assert.Equal(0, board.blocks[3, 5].blockColor);

		play.Run("click ResumeButton", "frames 30");
		Assert.DoesNotContain("MenuWindow", Windows(play));
		Assert.False(board.stopFlag);
		Assert.Equal(timer, board.timeGauge.stop);
		play.Run("swap 3 5 down");
		Assert.Equal("24", Text(play, Moves));
	}

	/// <summary>
	/// Paints a board whose only move is (4,0)-(4,1), lets a bounce make the board look for it, and plays the hinted move.
	/// </summary>
	static void SwapHint(Play play, BlockManager board)
	{
		Paint("", "", "", "", "3");
		play.Run("swap 8 8 left");
		WaitFor(play, () => board.hintBlockA != null && board.hintMark.gameObject.activeSelf);
		Assert.Equal(new[] { 1, 0 }, new[] { board.hintBlockA.indexX, board.hintBlockB.indexX });
		Assert.Equal(20, board.hintBlockA.sprite.depth);
		play.Run("swap 4 0 right");
	}

	/// <summary>
	/// Stage 1 shows the match hint over its blocks until two combos, then the panel hint until a tap; stage 7 shows the drop hint over its item.
	/// </summary>
	[Fact]
	public void TutorialHints()
	{
		using Play play = Stage(1);
		BlockManager board = Play.Get<BlockManager>();
		MessageWindow window = Play.Get<Tutorial>().messageWindow;
		Assert.True(window.openFlag);
		Assert.Equal("マークを3つ並べましょう", window.text);
		SwapHint(play, board);
		WaitFor(play, () => !window.openFlag);
		WaitFor(play, () => window.openFlag);
		Assert.Equal("マークを3つ並べましょう", window.text);
		SwapHint(play, board);
		WaitFor(play, () => window.text == "後ろのパネルを壊しましょう");
		play.Frames(2);
		Assert.True(window.openFlag);
		Assert.Equal(21, board.blocks[4, 4].sprite.depth);
		Assert.Equal(0, board.blocks[0, 0].sprite.depth);
		play.Run("tap");
		Assert.False(window.openFlag);
		Assert.Equal(0, board.blocks[4, 4].sprite.depth);

		Load(play, 7);
		board = Play.Get<BlockManager>();
		window = Play.Get<Tutorial>().messageWindow;
		Assert.True(window.openFlag);
		Assert.Equal("アイテムを一番下に落としましょう", window.text);
		Assert.Equal(-500f, board.blocks[2, 4].blockPos.z);
		play.Run("tap");
		Assert.False(window.openFlag);
		Assert.Equal(0f, board.blocks[2, 4].blockPos.z);
	}

	static int Clear(Play play, int movesLeft)
	{
		StageModeManager manager = Play.Get<StageModeManager>();
		int coin = SaveData.instance.data.coin;
		ReleaseAll(play, manager, movesLeft);
		int gain = SaveData.instance.data.coin - coin;
		Assert.Equal(gain + " Coins Get!", Text(play, "getCoinLabel"));
		return gain;
	}

	/// <summary>
	/// Clear pay: stage 25 compounds the base once (264) and adds 10% for two new stars; replays pay 25% past stage 10 and 5% up to it with no bonus; stars are saved only when better.
	/// </summary>
	[Fact]
	public void ClearCoinsAndStars()
	{
		using Play play = Stage(25, data => data.stageStars = Enumerable.Repeat(3, 24).ToList());
		Assert.Equal(290, Clear(play, 7));
		Assert.Equal(2, SaveData.instance.data.stageStars[24]);
		Load(play, 25);
		Assert.Equal(66, Clear(play, 8));
		Assert.Equal(3, SaveData.instance.data.stageStars[24]);
		Load(play, 5);
		Assert.Equal(12, Clear(play, 2));
		Assert.Equal(3, SaveData.instance.data.stageStars[4]);
		Assert.Equal(25, SaveData.instance.data.stageStars.Count);
	}
}
