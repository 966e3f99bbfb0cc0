using System.Linq;
using Xunit;
using static StagePlay;

public class BoardTests
{
	/// <summary>
	/// A swap making a run of four leaves a line block in the swapped column, five a same-colour block, crossing runs a bomb.
	/// </summary>
	[Fact]
	public void RunsMakeSpecialBlocks()
	{
		using Play play = Stage(13);
		(string[] rows, BlockManager.Type type)[] cases =
		{
			(new[] { "", "", "", "....4", "..44.4" }, BlockManager.Type.LineYRelease),
			(new[] { "", "", "", "....4", "..44.44" }, BlockManager.Type.SameColorRelease),
			(new[] { "", "", "", "....4", "..44", "....4", "....4" }, BlockManager.Type.Bomb),
		};
		foreach (var test in cases)
		{
			BlockManager board = Paint(test.rows);
			play.Run("swap 3 4 down");
			WaitFor(play, () => board.blocks.Cast<Block>().Any(block => block.type != 0));
			Block special = board.blocks.Cast<Block>().Single(block => block.type != 0);
			Assert.Equal((int)test.type, special.type);
			Assert.Equal(4, special.indexX);
			Settle(play, board);
		}
	}

	/// <summary>
	/// Two line blocks swapped turn into crosses that clear both their rows and columns; a same-colour block swapped releases every block of its partner's colour.
	/// </summary>
	[Fact]
	public void SpecialSwaps()
	{
		using Play play = Stage(13);
		BlockManager board = Paint("2", "", "", "", "....XY");
		play.Run("swap 4 4 right");
		WaitFor(play, () => board.blocks[4, 0].releaseFlag);
		Assert.All(Enumerable.Range(0, 9), i => Assert.True(board.blocks[4, i].releaseFlag && board.blocks[i, 4].releaseFlag && board.blocks[i, 5].releaseFlag));
		Assert.Equal(27 - 2, board.blocks.Cast<Block>().Count(block => block.releaseFlag));
		Settle(play, board);

		Paint("", "", "", "", ".....R");
		Block[] zeros = board.blocks.Cast<Block>().Where(block => block.blockColor == 0 && block.indexY != 4).ToArray();
		play.Run("swap 4 5 left");
		WaitFor(play, () => zeros[0].releaseFlag);
		Assert.All(zeros, block => Assert.True(block.releaseFlag));
		Assert.DoesNotContain(board.blocks.Cast<Block>(), block => block.releaseFlag && block.blockColor != 0);
	}

	/// <summary>
	/// A released run takes a life off the plates under it, breaks the hinder next to it, turns a double hinder into a hinder,
	/// unlocks a lock in it and opens a box into a same-colour block; a clear block that reaches the bottom leaves and the next drops in.
	/// </summary>
	[Fact]
	public void ReleasesHitPlatesNeighboursAndClearBlocks()
	{
		using Play play = Stage(10);
		BlockManager board = Paint("......0L0", "......HIB", "....a", "....1", "....1", "....1", "....3", "....3", "....3");
		board.blocks[8, 4].SetPlateLife(2);
		Assert.Equal("x18", Text(play, "plateRestLabel"));
		Assert.Equal("x2", Text(play, "clearBlockARestLabel"));
		play.Run("swap 8 0 right");
		WaitFor(play, () => board.blocks[1, 7].type != (int)BlockManager.Type.Hinder2);
		Assert.Equal((int)BlockManager.Type.Normal, board.blocks[1, 6].type);
		Assert.Equal((int)BlockManager.Type.Hinder, board.blocks[1, 7].type);
		Assert.Equal((int)BlockManager.Type.Normal, board.blocks[0, 7].type);
		Assert.Equal((int)BlockManager.Type.SameColorRelease, board.blocks[1, 8].type);
		Assert.Equal(0, board.blocks[7, 4].plateLife);
		Assert.Equal(1, board.blocks[8, 4].plateLife);
		Assert.Equal("block_6_1", board.blocks[8, 4].plateSprite.spriteName);
		Assert.Equal(17, board.plateTotal);

		WaitFor(play, () => Text(play, "clearBlockARestLabel") == "x1");
		Block clear = board.blocks.Cast<Block>().Single(block => block.type == (int)BlockManager.Type.Clear);
		Assert.True(clear.indexY < 8);
	}

	/// <summary>
	/// The hint marks the only move once the board has been still for hintTime; a board with no move is reset and recoloured.
	/// </summary>
	[Fact]
	public void HintAndReshuffle()
	{
		using Play play = Stage(13);
		BlockManager board = Paint("", "", "", "", "3");
		play.Run("swap 0 0 right");
		play.Frames((int)(board.hintTime * 60) - 10);
		Assert.False(board.hintMark.gameObject.activeSelf);
		play.Frames(40);
		Assert.True(board.hintMark.gameObject.activeSelf);
		Assert.Equal((4, 1, 4, 0), (board.hintBlockA.indexY, board.hintBlockA.indexX, board.hintBlockB.indexY, board.hintBlockB.indexX));
		Assert.Equal(90f, board.hintMark.transform.localEulerAngles.z);

		Paint();
		play.Run("swap 0 0 right", "frames 30");
		Assert.All(board.blocks.Cast<Block>(), block => Assert.True(block.releaseFlag));
		WaitFor(play, () => board.hintBlockA != null);
		Assert.DoesNotContain(board.blocks.Cast<Block>(), block => block.releaseFlag);
		Assert.Contains(board.blocks.Cast<Block>(), block => block.blockColor != (block.indexX + 2 * block.indexY) % 4);
	}
}
