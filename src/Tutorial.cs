/*
 * Runs the in-game tutorial for normal-mode stages 1, 2 and 7. Start selects one per-frame handler
 * through updateFunc, and each stage's Init registers callbacks by method name with BlockManager
 * and StageModeManager. Depth and Z changes lift the blocks being explained in front of the
 * filter, and a click or game event puts them back. On stage clear each stage posts a user action
 * to the server, only while the saved star list holds no more entries than that stage's number.
 */
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

/// <summary>
/// インゲーム画面のチュートリアル制御
/// </summary>
public class Tutorial : MonoBehaviour
{
	public StageModeManager stageModeManager;
	public BlockManager blockManager;
	public MessageWindow messageWindow;
	public GameObject fillter;

	private Vector3 vecTemp;
	private int count;
	private bool flag;
    private JsonOperation operation;

    /// <summary>
    /// Defaults to a no-op so Update always has a handler; each stage's Init or a phase change
    /// replaces it.
    /// </summary>
    private System.Action updateFunc;

	private void Start()
    {
        updateFunc = UpdateDummy;

		messageWindow.openFlag = false;
		
		// Difficult mode gets no tutorial, and each Init checks its own stage number, so at most
		// one applies.
		if (WorldManager.worldMode != WorldManager.Mode.Normal)
        {
			return;
		}
		
		InitStage001();
		InitStage002();
		InitStage007();
	}

    private void Update()
    {
        updateFunc();
    }

    private void UpdateDummy()
    {

    }

	#region STAGE_001
	private void InitStage001()
	{
		if (StageData.stageNumber != 1)
        {
			return;
		}

        updateFunc = UpdateStage001;

		messageWindow.openFlag = true;
		messageWindow.text = Global.country == "JP" ? "マークを3つ並べましょう" : "Line up 3 marks.";
		// A very short hint delay so the hint shows almost at once; it goes back to 5 after two
		// combos.
		blockManager.hintTime = 0.1f;
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(gameObject, "JudgeTimingStage001", string.Empty));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(gameObject, "ComboFinishStage001", string.Empty));
		stageModeManager.clearCallMethodList.Add(new CallMethod(gameObject, "FinishStage001", string.Empty));
	}

	private void UpdateStage001()
	{
		if (stageModeManager.resultFlag)
        {
			return;
		}
		
		// count rises in ComboFinishStage001, so after two finished combos the stage moves on to
		// explaining background panels.
		if (count >= 2)
        {
			blockManager.hintTime = 5;
			InitUpdateStage001_02();
            updateFunc = UpdateStage001_02;
			return;
		}
		
		// Hint blocks and the hint mark are raised to depth 20 so they draw over the rest while
		// the hint is shown.
		if (blockManager.hintBlockA != null)
        {
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 20;
		}
		
		// The message reopens while nothing has been released and no combo is running.
		if (blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
        {
			messageWindow.openFlag = true;
		}
	}

    private void InitUpdateStage001_02()
	{
		if (stageModeManager.resultFlag)
        {
			return;
		}

		messageWindow.openFlag = true;
		messageWindow.text = Global.country == "JP" ? "後ろのパネルを壊しましょう" : "Break the background panel.";
		// Lets UpdateStage001_02 raise the panels once on its next call.
		flag = true;
	}

	private void UpdateStage001_02()
	{
		if (flag)
        {
			for (int i = 0; i < blockManager.blockTotalY; ++i)
            {
				for (int j = 0; j < blockManager.blockTotalX; ++j)
                {
					// Only cells with a panel left are raised, the block above its panel.
					if (blockManager.blocks[i, j].plateLife > 0)
                    {
						blockManager.blocks[i, j].sprite.depth = 21;
						blockManager.blocks[i, j].plateSprite.depth = 20;
					}
				}
			}

			flag = false;
		}
		
		// The first click closes the message and returns those cells to their usual depths.
		if (messageWindow.openFlag && Input.GetMouseButtonDown(0))
        {
			messageWindow.openFlag = false;
			for (int i = 0; i < blockManager.blockTotalY; ++i)
            {
				for (int j = 0; j < blockManager.blockTotalX; ++j)
                {
					if (blockManager.blocks[i, j].plateLife > 0)
                    {
						blockManager.blocks[i, j].sprite.depth = 0;
						blockManager.blocks[i, j].plateSprite.depth = -1;
					}
				}
			}
		}
	}

	/// <summary>
	/// At each match check every block returns to depth 0 and the message closes.
	/// </summary>
	private void JudgeTimingStage001()
	{
		for (int i = 0; i < blockManager.blockTotalY; ++i)
        {
			for (int j = 0; j < blockManager.blockTotalX; ++j)
            {
				blockManager.blocks[i, j].sprite.depth = 0;
			}
		}

		messageWindow.openFlag = false;
	}

    private void ComboFinishStage001()
	{
		count++;
	}

	private void FinishStage001()
	{
		// Posts category "1" only while at most one star entry is saved.
		if (SaveData.instance.data.stageStars.Count <= 1)
        {
            operation = JsonManager.Create(URL.InsertUserAction,
								            new string[] { 
												Post.DeviceID, Global.deviceId,
												Post.ActionCategory, "1"
			});
			operation.Start();
		}
	}
	#endregion

	#region STAGE_002
	private void InitStage002()
	{
		if (StageData.stageNumber != 2)
        {
			return;
		}

        // Stage 2 starts directly in stage 1's panel explanation phase.
        InitUpdateStage001_02();
        updateFunc = UpdateStage001_02;
		stageModeManager.clearCallMethodList.Add(new CallMethod(gameObject, "FinishStage002", string.Empty));
	}

	private void FinishStage002()
	{
		if (SaveData.instance.data.stageStars.Count <= 2)
        {
			operation = JsonManager.Create(URL.InsertUserAction,
								            new string[] { 
												Post.DeviceID, Global.deviceId,
												Post.ActionCategory, "2"
			});
			operation.Start();
		}
	}
	#endregion

	#region STAGE_007
	private void InitStage007()
	{
		if (StageData.stageNumber != 7)
        {
			return;
		}

        updateFunc = UpdateStage007;

		messageWindow.openFlag = true;
		
		messageWindow.text = Global.country == "JP"
                             ? "アイテムを一番下に落としましょう"
                             : "Drop the items to the bottom.";
		
        flag = true;
		
        stageModeManager.clearCallMethodList.Add(new CallMethod(gameObject, "FinishStage007", string.Empty));
	}

	private void UpdateStage007()
	{
		if (flag)
        {
			for (int i = 0; i < blockManager.blockTotalY; ++i)
            {
				for (int j = 0; j < blockManager.blockTotalX; ++j)
                {
					// Blocks whose type is marked clearBlockFlag are pushed to Z -500, bringing
					// them forward until the first click resets every block to 0.
					if (blockManager.blockAttributeList[blockManager.blocks[i, j].type].clearBlockFlag)
                    {
						blockManager.blocks[i, j].blockPosZ = -500;
					}
				}
			}

			flag = false;
		}
		
		if (messageWindow.openFlag && Input.GetMouseButtonDown(0))
        {
			messageWindow.openFlag = false;
			for (int i = 0; i < blockManager.blockTotalY; ++i)
            {
				for (int j = 0; j < blockManager.blockTotalX; ++j)
                {
					blockManager.blocks[i, j].blockPosZ = 0;
				}
			}
		}
	}

	private void FinishStage007()
	{
		// Posts category "3" only while at most seven star entries are saved.
		if (SaveData.instance.data.stageStars.Count <= 7)
        {
			operation = JsonManager.Create(URL.InsertUserAction,
								            new string[] { 
												Post.DeviceID, Global.deviceId,
												Post.ActionCategory, "3"
			});
			operation.Start();
		}
	}
	#endregion
}
