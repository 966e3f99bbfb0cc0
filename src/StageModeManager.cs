/*
 * Runs one stage of the block puzzle on top of GameManager: each frame it refreshes move, item and
 * mission counters and lays out the goal icons that blockManager still reports as unfinished. When
 * missionList empties, CheckResult turns the remaining moves into stars and coins, saves progress
 * to SaveData and WorldManager, unlocks monsters, moves on to the next stage and opens the result
 * window; when moves reach zero it opens the continue window instead. Hammer and rainbow items are
 * armed by their buttons and used on the next mouse release in Update. blockManager.stopFlag is
 * shared by the result, continue, hammer and rainbow paths, so whichever one last sets it decides
 * whether the board moves.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

public class StageModeManager : GameManager
{
	//level
	public const int getCoinBase = 240;

	/// <summary>
	/// Continue prompt; InitResult and Continue pick the Jp text only when Global.country is "JP".
	/// </summary>
	private const string message1Jp = "コンティニューしますか？";
	private const string message1En = "Do you want to continue?";

	private const string message2Jp = "本当に終わりますか？";
	private const string message2En = "Do you really over?";

	/// <summary>
	/// Scratch vector for UpdateMissionLayout: a Transform's localPosition is a struct, so it must
	/// be copied, edited and assigned back.
	/// </summary>
	private Vector3 vecTemp;

	public MessageWindow infomationWindow;

	/// <summary>
	/// Static, so it outlives this scene; SaveStarData sets it on a first clear of the next
	/// unplayed stage, and Retry or StageBack clears it after asking StageSelectManager for the
	/// next-stage motion.
	/// </summary>
	private static bool firstClearFlag = false;
	/// <summary>
	/// Seconds on this stage; sent to the server truncated to int.
	/// </summary>
	private float playTime = 0f;
	/// <summary>
	/// Stops CheckResult from running the clear or game-over branch twice; Continue sets it back to
	/// false.
	/// </summary>
	[HideInInspector]public bool resultFlag = false;
	/// <summary>
	/// Stars earned (1 to 3), set only in CheckResult; while it is 0, UpdateStar reveals nothing.
	/// </summary>
	private int starTotal = 0;

	public List<CallMethod> clearCallMethodList = new List<CallMethod> ();
	public MessageWindow socialWindow;
	public UILabel getCoinLabel;

	// mission
	public float layoutWidth;
	public float layoutLeftPos;
	/// <summary>
	/// Goal icons currently shown, in activation order; the order sets each icon's x, and an empty
	/// list is the clear condition.
	/// </summary>
	List<GameObject> missionList = new List<GameObject>();

	public GameObject clearBlockA;
	public UILabel clearBlockARestLabel;
	public GameObject clearBlockB;
	public UILabel clearBlockBRestLabel;
	public GameObject clearBlockC;
	public UILabel clearBlockCRestLabel;
	public GameObject plateIcon;
	public UILabel plateRestLabel;
	public GameObject colorIconOriginal;
	/// <summary>
	/// colorIcons, colorRestLabels and colorRestTotals are parallel lists indexed like
	/// blockManager.spriteNames.
	/// </summary>
	List<GameObject> colorIcons = new List<GameObject>();
	List<UILabel> colorRestLabels = new List<UILabel>();
	List<int> colorRestTotals = new List<int>();

	//rest touch
	public GameObject restScoreRoot;
	public UILabel restScoreLabel;
	public UILabel restScoreLabelMax;
	int restScoreMax = 0;
	/// <summary>
	/// Move allowance read from stage data; also reported to the server.
	/// </summary>
	public int restTouchTotal;
	public UILabel restTouchLabel;
	/// <summary>
	/// Backing field for restTouch; write through the property so the label stays in step.
	/// </summary>
	int restTouchValue;

	//analytics
	public ObveZa.Android.Analytics.AnalyticsPageView analyticsPageView;

	//next stage
	public List<TouchMessage> backButtons = new List<TouchMessage>();

	public UILabel stageNumberText;

	//continue
	int continueCount = 0;
	public MessageWindow continueWindow;
	public UILabel restContinueLabel;
	public BuyButton continueTicketBuyButton;

	//life
	bool useLifeFlag = false;
	public UILabel restLifeLabel;
	public BuyButton lifeBuyButton;

	//hammer
	bool useHammerFlagValue = false;
	public ParticleSystem hammerParticle;
	public BuyButton hammerIcon;
	public UILabel restHammerText;

	//rainbow
	public BuyButton rainbowButton;
	public BreathMove rainbowSprite;
	public UILabel restRainbowText;
	bool useRainbowFlagValue = false;

	//result star
	public GameObject starBase;
	public GameObject starWaku;
	Vector3 pos;
	/// <summary>
	/// Seconds between star reveals; InitStar overwrites it with 1.
	/// </summary>
	public float starDiray;
	public float particleDiray;

	float starTimer = 0;
	float wakuTimer = 0;
	int starCount = 0;

	List<GameObject> starList = new List<GameObject>();

	//facebook
	public MessageWindow facebookSendWindow;

	/// <summary>
	/// InitAnalytics runs before the clamp below, so the page name uses the raw stage number.
	/// </summary>
	void Awake()
	{
		//initialize analytics
		InitAnalytics();

		// Later Init steps read stage data at stageNumber-1, so a stage below 1 is forced to 1.
		if(WorldManager.GetStageNumber() <= 0)
			WorldManager.SetStageNumber(1);

	}

	// Use this for initialization
	void Start ()
	{
		// Order matters: InitRestTouch and InitMission read stage data for the current stage
		// number, and InitHammer needs blockManager's grid to be built.
		Init();
		InitRestTouch();
		InitBackButton();
		InitStageNumber();
		InitLife();
		InitResult();
		InitHammer();
		InitStar();
		InitMission();
		InitFacebook();
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update();

		//update timer
		UpdateTimer();

		// UpdateMission builds missionList frame by frame; CheckResult relies on it being current.
		UpdateMission();
		UpdateContinue();
		UpdateLife();
		UpdateHammer();
		UpdateRainbow();
		UpdateStar();
	}

	void UpdateTimer()
	{
		playTime += Time.deltaTime;
	}

	void InitResult()
	{
		continueWindow.openFlag = false;
		continueWindow.text = Global.country == "JP" ? message1Jp : message1En;
	}

	/// <summary>
	/// Clear is checked before game over, and both set resultFlag, so a clear on the last move wins
	/// over the continue prompt.
	/// </summary>
	void CheckResult()
	{

		// Clear branch: no goal icon left and no result already shown.
		if(missionList.Count == 0 && !resultWindow.gameObject.activeSelf && !resultFlag)
		{
			resultWindow.rankingSendFlag = false;
			resultWindow.resultLogo = clearLogo;
			//結果表示
			blockManager.stopFlag = true;

			//save star data
			List<int> stageStars = WorldManager.GetStageStars();
			int starsCount = WorldManager.GetStarsCount();
			int stageNumber = WorldManager.GetStageNumber();
			int stageTotal = WorldManager.GetStageTotal();
			int worldNumber = WorldManager.GetWorldNumber();


			//chance
			SaveData.instance.data.chancePoint ++;

			// Stars from moves left: 8 or more gives 3, 3 to 7 gives 2, fewer gives 1; e.g. 5
			// moves left gives 2 stars.
			if(restTouch >= 8)
			{
				starTotal = 3;
			}
			else if(restTouch >= 3)
			{
				starTotal = 2;
			}
			else
			{
				starTotal = 1;
			}
			for(int i = 0; i < clearCallMethodList.Count; i++)
			{
				clearCallMethodList[i].Send();
			}

			int addStar = 0;
			// addStar is the gain over the saved best; e.g. best 1, now 3 gives 2. A first clear
			// counts all its stars, and a worse replay can give 0 or less.
			if(stageNumber-1 < starsCount)
				addStar = starTotal - stageStars[stageNumber-1];
			else
				addStar = starTotal;
			
			//get Coin
			int cycle = stageNumber / 20;
			float getCoin = getCoinBase;
			float addStarBonus = 0;
			for(int i = 0; i < cycle; i++)
			{
				getCoin *= 1.1f;
			}
			// Bonus is taken from the scaled reward before the replay cut: 10% for two new stars,
			// 20% for three, none otherwise.
			if(addStar == 2)
				addStarBonus = getCoin * 0.1f;
			else if(addStar == 3)
				addStarBonus = getCoin * 0.2f;

			Debug.Log ("Stqg"+stageNumber);

			// Replays of cleared stages pay 25% past stage 10 and 5% up to it; e.g. stage 45
			// replay with 2 new stars: 290.4 * 0.25 + 29.04 = 101.64, shown and paid as 101.
			if(stageNumber <= starsCount)
			{
				getCoin *= stageNumber > 10 ? 0.25f : 0.05f;
			}
			getCoin += addStarBonus;
			getCoinLabel.text = ((int)getCoin).ToString() + " Coins Get!";
			SaveData.instance.data.coin += (int)getCoin;

			//choco point
			if(stageNumber%5 == 0 && stageNumber > starsCount)SaveData.instance.data.intDataList[0]++;

			//save star data
			if(stageNumber >= 0)
			{
				// The stageStars index is only evaluated when the stage is not beyond starsCount;
				// saves only on a first clear or a better score.
				if(stageNumber > starsCount || (starTotal > stageStars[stageNumber-1]))
					SaveStarData(stageNumber, starTotal);
			}
			//save to server
			JsonOperation operation = JsonManager.Create(
				URL.InsertUserAction,
				Post.DeviceID, Global.deviceId,
				Post.ActionState01, WorldManager.GetStageNumberAsServer().ToString(),
				Post.ActionState02, starTotal.ToString(),
				Post.ActionState03, ((int)playTime).ToString(),
				Post.UserState1, restTouch.ToString(),
				Post.UserState2, restTouchTotal.ToString(),
				Post.UserState3, ((int)getCoin).ToString(),
				Post.ActionCategory, "4",
				Post.AppVerStr, Post.AppVer);
			operation.Start ();





			//update monster data
			bool isGetNewMonster = false;
			// Normal mode unlocks monsters whose unlockStage is under 2000; other modes use values
			// above 2000 offset by 2000, e.g. 2015 unlocks once GetStarsCount() reaches 15.
			// GetStarsCount is called again here, after SaveStarData.
			if(WorldManager.worldMode == WorldManager.Mode.Normal)
			{
				for(int i = 0; i < MonsterData.attributeArray.Length; i++)
				{
					//unlockcheck
					if(
						MonsterData.attributeArray[i].unlockStage < 2000
						&& MonsterData.attributeArray[i].unlockStage <= WorldManager.GetStarsCount()
						&& SaveData.instance.data.monsters.Count > i
						&& !SaveData.instance.data.monsters[i].active
					)
					{
						SaveData.instance.data.monsters[i].active = true;
						isGetNewMonster = true;
					}
				}
			}
			else
			{
				for(int i = 0; i < MonsterData.attributeArray.Length; i++)
				{
					//unlockcheck
					if(
						MonsterData.attributeArray[i].unlockStage > 2000
						&& MonsterData.attributeArray[i].unlockStage <= WorldManager.GetStarsCount() + 2000
						&& SaveData.instance.data.monsters.Count > i
						&& !SaveData.instance.data.monsters[i].active
						)
					{
						SaveData.instance.data.monsters[i].active = true;
						isGetNewMonster = true;					
					}
				}
			}

			//new monster get
			if(isGetNewMonster)
			{
				infomationWindow.textMesh.maxLineCount = 2;
				infomationWindow.text = Global.country == "JP" ? "新しい卵を手に入れました！\n確認してみましょう" : "I got a new egg!\nLet's review";
				infomationWindow.Open(new int[1]);
			}

			//ステージ番号を進める
			if(stageNumber != stageTotal)
			{
				resultWindow.retryLogo.spriteName = "logo_20";
				if(stageNumber % 100 == 0)
				{
					worldNumber ++;
					WorldManager.SetWorldNumber(worldNumber);
				}
				stageNumber ++;
				WorldManager.SetStageNumber(stageNumber);
			}

			// The window object must be active before Open is called on it.
			if(!resultWindow.gameObject.activeSelf)resultWindow.gameObject.SetActive(true);
			resultWindow.Open();

			resultFlag = true;
		}

		// Out of moves: the continue window opens instead of the result, and the board stops until
		// Continue or OpenGameOver.
		if(restTouch <= 0 && !resultWindow.gameObject.activeSelf && !resultFlag)
		{
			continueWindow.openFlag = true;
			blockManager.stopFlag = true;
			resultFlag = true;
		}
		// Fires on every call while exactly 5 moves remain, not just once.
		if(restTouch == 5)
		{
			blockManager.SetMoves5Left();
		}

	}

	/// <summary>
	/// Game-over consolation pays 15% of the scaled base; e.g. stage 20: 240 * 1.1 * 0.15 = 39.6,
	/// paid as 39. The server log uses category 5 with 0 stars.
	/// </summary>
	void OpenGameOver()
	{
		int cycle = WorldManager.GetStageNumber() / 20;
		float getCoin = getCoinBase;
		for(int i = 0; i < cycle; i++)
		{
			getCoin *= 1.1f;
		}
		getCoin *= 0.15f;
		getCoinLabel.text = ((int)getCoin).ToString() + " Coins Get!";
		SaveData.instance.data.coin += (int)getCoin;


		resultWindow.rankingSendFlag = false;
		resultWindow.resultLogo = gameOverLogo;
		
		if(!resultWindow.gameObject.activeSelf)resultWindow.gameObject.SetActive(true);

		JsonOperation operation = JsonManager.Create(
			URL.InsertUserAction,
			Post.DeviceID, Global.deviceId,
			Post.ActionState01, WorldManager.GetStageNumberAsServer().ToString(),
			Post.ActionState02, 0.ToString(),
			Post.ActionState03, ((int)playTime).ToString(),
			Post.UserState1, restTouch.ToString(),
			Post.UserState2, restTouchTotal.ToString(),
			Post.UserState3, ((int)getCoin).ToString(),
			Post.ActionCategory, "5",
			Post.AppVerStr, Post.AppVer);
		operation.Start();

		resultWindow.Open();
		// Closes the continue prompt that led here.
		continueWindow.openFlag = false;
	}

	//******************************
	//mission
	//******************************
	void InitMission()
	{
		// Makes one goal icon per block color by cloning the template under the same parent; each
		// color's target comes from the stage data column Color1 + i, and int.Parse throws if that
		// text is not a number.
		for(int i = 0; i < blockManager.spriteNames.Count; i++)
		{
			colorIcons.Add(Instantiate(colorIconOriginal) as GameObject);
			colorIcons[i].transform.parent = colorIconOriginal.transform.parent;
			colorIcons[i].transform.localPosition = colorIconOriginal.transform.localPosition;
			colorIcons[i].transform.localScale = colorIconOriginal.transform.localScale;

			colorIcons[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = blockManager.spriteNames[i];

			colorRestLabels.Add(colorIcons[i].transform.FindChild("Label").GetComponent<UILabel>());

			colorRestTotals.Add(int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber()-1, StageData.DataOffset.Color1 + i)));
		}
	}

	/// <summary>
	/// Labels refresh every frame, but an icon is shown, hidden, added or removed only when its
	/// state flips, and each flip redoes the layout.
	/// </summary>
	void UpdateMission()
	{
		clearBlockARestLabel.text = "x" + blockManager.clearBlockATotal.ToString();
		bool state = (blockManager.clearBlockATotal > 0);
		if(clearBlockA.activeSelf != state)
		{
			clearBlockA.SetActive(state);
			if(state)missionList.Add(clearBlockA);
			else missionList.Remove(clearBlockA);
			UpdateMissionLayout();
		}

		clearBlockBRestLabel.text = "x" + blockManager.clearBlockBTotal.ToString();
		state = (blockManager.clearBlockBTotal > 0);
		if(clearBlockB.activeSelf != state)
		{
			clearBlockB.SetActive(state);
			if(state)missionList.Add(clearBlockB);
			else missionList.Remove(clearBlockB);
			UpdateMissionLayout();
		}

		clearBlockCRestLabel.text = "x" + blockManager.clearBlockCTotal.ToString();
		state = (blockManager.clearBlockCTotal > 0);
		if(clearBlockC.activeSelf != state)
		{
			clearBlockC.SetActive(state);
			if(state)missionList.Add(clearBlockC);
			else missionList.Remove(clearBlockC);
			UpdateMissionLayout();
		}

		plateRestLabel.text = "x" + blockManager.plateTotal.ToString();
		state = (blockManager.plateTotal > 0);
		if(plateIcon.activeSelf != state)
		{
			plateIcon.SetActive(state);
			if(state)missionList.Add(plateIcon);
			else missionList.Remove(plateIcon);
			UpdateMissionLayout();
		}

		for(int i = 0; i < blockManager.spriteNames.Count; i++)
		{
			// Remaining = target minus released; e.g. target 12 with 5 released shows "x7", and
			// the icon hides once this reaches 0 or less.
			int totalNow = colorRestTotals[i] - blockManager.colorReleaseCounts[i];
			colorRestLabels[i].text = "x" + totalNow.ToString();
			state = (totalNow > 0);
			if(colorIcons[i].activeSelf != state)
			{
				colorIcons[i].SetActive(state);
				if(state)missionList.Add(colorIcons[i]);
				else missionList.Remove(colorIcons[i]);
				UpdateMissionLayout();
			}
		}

	}

	/// <summary>
	/// Icons line up left to right from layoutLeftPos; e.g. left -200 and width 80 put the third
	/// icon at x = -40.
	/// </summary>
	void UpdateMissionLayout()
	{
		for(int i = 0; i < missionList.Count; i++)
		{
			vecTemp = missionList[i].transform.localPosition;
			vecTemp.x = layoutLeftPos + layoutWidth*i;
			missionList[i].transform.localPosition = vecTemp;
		}
	}



	//******************************
	//result
	//******************************
	public static void SaveStarData(int stageNumber, int starTotal)
	{
		List<int> oldList = WorldManager.GetStageStars();
		firstClearFlag = false;
		// First clear means this stage is the next unsaved one and not the final stage; e.g. 2
		// saved of 50, clearing stage 3 sets it.
		if(stageNumber-1 == oldList.Count && oldList.Count+1 < WorldManager.GetStageTotal())
			firstClearFlag = true;

		List<int> totalList = new List<int>();
		for(int i = 0; ; i++)
		{
			if(i == stageNumber-1)totalList.Add(starTotal);
			else if(i < oldList.Count)totalList.Add(oldList[i]);
			
			if(i < totalList.Count)continue;
			break;
		}
		WorldManager.SaveStarData(totalList);
	}





	//******************************
	//rest touch
	//******************************
	public int restTouch
	{
		get{
			return restTouchValue;
		}
		// Every assignment also redraws restTouchLabel.
		set{
			restTouchValue = value;
			restTouchLabel.text = restTouchValue.ToString();
		}
	}

	void InitRestTouch()
	{
		if(WorldManager.GetStageNumber() <= 0)
		{
			restTouchTotal = 0;
			restTouch = 0;
			return;
		}

		//初期化
		restTouchTotal = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber()-1, StageData.DataOffset.TouchTotal));
		// Stage data row stageNumber-1 holds this stage's move limit.
		restTouch = restTouchTotal;
	}

	void UpdateRestTouch()
	{

	}

	void RestTouchDecrement()
	{
		// No move is spent while time is slowed or paused, e.g. Time.timeScale of 0 or 0.5.
		if(Time.timeScale > 0.9f)restTouch --;
	}






	//******************************
	//analytics
	//******************************
	void InitAnalytics()
	{
		// e.g. stage 7 gives the page "Stage007".
		analyticsPageView.page = "Stage"+WorldManager.GetStageNumber().ToString("000");	
	}







	//back button
	void InitBackButton()
	{
		if(WorldManager.GetStageNumber() == -1)
			WorldManager.SetStageNumber(1);

		// Every back button leads to the stage select scene.
		for(int i = 0; i < backButtons.Count; i++)
			backButtons[i].nextSceneName = "StageSelect000";
	}




	
	void Retry()
	{
		// Every 20th stage in Normal mode needs a total dragon rarity. Example: stage 40
		// reads wantRaritys[1].
		if(WorldManager.worldMode == WorldManager.Mode.Normal && WorldManager.GetStageNumber() % 20 == 0)
		{
			int wantRarity = StageSelectManager.wantRaritys[WorldManager.GetStageNumber() / 20 - 1];
			if(MonsterManager.monstersRarityTotal < wantRarity)
			{
				infomationWindow.textMesh.maxLineCount = 2;
				if(Global.country == "JP"){
					infomationWindow.text = "このステージをプレイするには\nドラゴンの合計レア度が" + wantRarity + "必要です";
				}else{
					infomationWindow.text = "Total rarity Dragon is\n" + wantRarity + " required to play this stage";
				}

				
				infomationWindow.openFlag = true;
				return;
			}
		}

		// After a first clear, retrying goes to stage select with the next-stage motion and spends
		// nothing; otherwise one chancePoint is spent to reload "Stage". With none left, the
		// facebook offer opens.
		if(SaveData.instance.data.chancePoint > 0)
		{
			if(firstClearFlag)
			{
				firstClearFlag = false;
				StageSelectManager.SetNextStageMotion();
				SceneManager2.instance.Load("StageSelect000");
			}
			else
			{
				SaveData.instance.data.chancePoint --;
				SceneManager2.instance.Load("Stage");
			}
		}
		else
		{
			facebookSendWindow.openFlag = true;
		}
	}

	void StageBack()
	{
		if(firstClearFlag)
		{
			firstClearFlag = false;
			StageSelectManager.SetNextStageMotion();
		}
		SceneManager2.instance.Load("StageSelect000"); 
	}

	//********************
	//stage number text
	//********************
	void InitStageNumber()
	{
		stageNumberText.text = WorldManager.GetStageNumber().ToString();
	}

	/// <summary>
	/// Redrawn every frame, so purchases and spending show at once.
	/// </summary>
	void UpdateContinue()
	{
		restContinueLabel.text = "x" + SaveData.instance.data.continuePoint;
	}

	/// <summary>
	/// One ticket per purchase, saved at once.
	/// </summary>
	void BuySccessContinueTicket()
	{
		SaveData.instance.data.continuePoint ++;
		SaveData.instance.Save();
	}

	/// <summary>
	/// Spending a ticket restores 5 moves, resumes the board and clears resultFlag so CheckResult
	/// can end the stage again. The decrement is not saved here.
	/// </summary>
	void Continue()
	{
		if(SaveData.instance.data.continuePoint > 0)
		{
			SaveData.instance.data.continuePoint --;

			//restore action moves
			restTouch = 5;

			//open result window
			resultWindow.InitOpenAnimation();


			//move block start
			blockManager.stopFlag = false;
			resultFlag = false;

			continueCount ++;
			//close window
			continueWindow.openFlag = false;
			continueWindow.text = Global.country == "JP" ? message1Jp : message1En;

			// Item log category 3: the coin fields match because a ticket costs no coins, and
			// UserState2/3 are the ticket counts before and after.
			JsonOperation operation = JsonManager.Create(
				URL.InsertUserItems,
				Post.DeviceID, Global.deviceId,
				Post.ItemCategory, 3.ToString(),
				Post.ItemId, WorldManager.GetStageNumberAsServer().ToString(),
				Post.CoinType, "1",
				Post.CoinUsage, "0",
				Post.CoinBefore, SaveData.instance.data.coin.ToString(),
				Post.CoinAfter, SaveData.instance.data.coin.ToString(),
				Post.UserState1, restTouch.ToString(),
				Post.UserState2, (SaveData.instance.data.continuePoint+1).ToString(),
				Post.UserState3, SaveData.instance.data.continuePoint.ToString(),
				Post.AppVerStr, Post.AppVer);
			operation.Start();
		}
		else
		{
			continueTicketBuyButton.OpenBuyWindow();
		}
	}

	void InitLife()
	{
	}

	void UpdateLife()
	{
		restLifeLabel.text = "x" + SaveData.instance.data.chancePoint;
	}

	void UseLife()
	{
		if(!useLifeFlag)
		{
			// Not saved here; useLifeFlag blocks a second charge.
			SaveData.instance.data.chancePoint --;
			useLifeFlag = true;
		}
	}

	void BuySuccessLifePoint()
	{
		// A purchase adds 5 chancePoints and saves.
		SaveData.instance.data.chancePoint += 5;
		SaveData.instance.Save();
	}

	//***********************
	//hammer
	//***********************
	bool useHammerFlag
	{
		get{
			return useHammerFlagValue;
		}
		set{
			useHammerFlagValue = value;

			if(value)
			{
				hammerIcon.GetComponentInChildren<BreathMove>().rotMoveRadius.z = 20;
				blockManager.stopFlag = true;

				for(int i = 0; i < blockManager.blockTotalY; i++)
				{
					for(int j = 0; j < blockManager.blockTotalX; j++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].sameCheckFlag)
						{
							blockManager.blocks[i,j].bonusParticle.renderer.material = 
								blockManager.particleMaterials[blockManager.blocks[i,j].blockColor];
							blockManager.blocks[i,j].bonusParticle.Play();
						}
					}
				}
			}
			else
			{
				hammerIcon.GetComponentInChildren<BreathMove>().rotMoveRadius.z = 0.1f;
				blockManager.stopFlag = false;

				for(int i = 0; i < blockManager.blockTotalY; i++)
				{
					for(int j = 0; j < blockManager.blockTotalX; j++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].sameCheckFlag)
						{
							blockManager.blocks[i,j].bonusParticle.Stop();
						}
					}
				}
			}

		}
	}


	void InitHammer()
	{
		useHammerFlag = false;
	}

	/// <summary>
	/// With none left, it opens the buy window and calls Stop instead of toggling.
	/// </summary>
	void OnClickHammerButton()
	{
		if(SaveData.instance.data.hammerPoint > 0)
			useHammerFlag = !useHammerFlag;
		else
		{
			hammerIcon.OpenBuyWindow();
			Stop();
		}
	}

	void UpdateHammer()
	{
		restHammerText.text = "x" + SaveData.instance.data.hammerPoint;
		// On mouse release while armed, it finds the block whose screen position is nearest the
		// click, e.g. a block 30 px away beats one 45 px away.
		if(useHammerFlag && Input.GetMouseButtonUp(0))
		{
			Vector3 clickPos = Input.mousePosition;

			Block targetBlock = null;
			float resultDis = 1000000;

			float currentDis;
			for(int x = 0; x < blockManager.blockTotalX; x++)
			{
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					currentDis = Vector2.Distance(blockManager.eyeCamera.WorldToScreenPoint(blockManager.blocks[y,x].transform.position), clickPos);
					if(currentDis < resultDis)
					{
						resultDis = currentDis;
						targetBlock = blockManager.blocks[y,x];
					}
				}
			}

			//判定
			if(resultDis > 50)return;//全然違う場所

			// Blocks already releasing, not releasable, or not in Wait are skipped; the hammer
			// stays armed and nothing is spent.
			if(targetBlock.releaseFlag || !blockManager.blockAttributeList[targetBlock.type].releasePossible || targetBlock.status != Block.Status.Wait)return;//消すブロックじゃない場合

			//消えるパーティクル
			hammerParticle.transform.position = targetBlock.transform.position;
			hammerParticle.Play();

			//爆発する
			blockManager.catchBlockPrev = targetBlock;
			blockManager.swapBlockPrev = targetBlock;
			targetBlock.ReleaseTweenStart();

			// Not saved here; the log uses item category 11 with hammer counts before and after.
			SaveData.instance.data.hammerPoint --;
			useHammerFlag = false;

			JsonOperation operation = JsonManager.Create(
				URL.InsertUserItems,
				Post.DeviceID, Global.deviceId,
				Post.ItemCategory, 11.ToString(),
				Post.ItemId, WorldManager.GetStageNumberAsServer().ToString(),
				Post.CoinType, "1",
				Post.CoinUsage, "0",
				Post.CoinBefore, SaveData.instance.data.coin.ToString(),
				Post.CoinAfter, SaveData.instance.data.coin.ToString(),
				Post.UserState1, restTouch.ToString(),
				Post.UserState2, (SaveData.instance.data.hammerPoint+1).ToString(),
				Post.UserState3, SaveData.instance.data.hammerPoint.ToString(),
				Post.AppVerStr, Post.AppVer);
			operation.Start();
		}
	}

	void BuySuccessHammer()
	{
		// A purchase adds 3 hammers and saves.
		SaveData.instance.data.hammerPoint += 3;
		SaveData.instance.Save();
	}

	void BuySuccessRainbow()
	{
		// A purchase adds 3 rainbows and saves.
		SaveData.instance.data.rainbowPoint += 3;
		SaveData.instance.Save();
	}



	//***********************
	//rainbow
	//***********************
	bool useRainbowFlag
	{
		get{
			return useRainbowFlagValue;
		}
		set{
			useRainbowFlagValue = value;
			
			if(value)
			{
				rainbowSprite.rotMoveRadius.z = 20;
				blockManager.stopFlag = true;
				
				for(int i = 0; i < blockManager.blockTotalY; i++)
				{
					for(int j = 0; j < blockManager.blockTotalX; j++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].sameCheckFlag)
						{
							blockManager.blocks[i,j].bonusParticle.renderer.material = 
								blockManager.particleMaterials[blockManager.blocks[i,j].blockColor];
							blockManager.blocks[i,j].bonusParticle.Play();
						}
					}
				}
			}
			else
			{
				rainbowSprite.rotMoveRadius.z = 0.1f;
				blockManager.stopFlag = false;
				
				for(int i = 0; i < blockManager.blockTotalY; i++)
				{
					for(int j = 0; j < blockManager.blockTotalX; j++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].sameCheckFlag)
						{
							blockManager.blocks[i,j].bonusParticle.Stop();
						}
					}
				}
			}
		}
	}

	void OnClickRainbowButton()
	{
		if(SaveData.instance.data.rainbowPoint > 0)
			useRainbowFlag = !useRainbowFlag;
		else
		{
			rainbowButton.OpenBuyWindow();
			Stop();
		}
	}

	void UpdateRainbow()
	{
		restRainbowText.text = "x" + SaveData.instance.data.rainbowPoint;
		// The click only has to land within 50 px of some block; the block changed is picked at
		// random.
		if(useRainbowFlag && Input.GetMouseButtonUp(0))
		{
			Vector3 clickPos = Input.mousePosition;
			
			Block targetBlock = null;
			float resultDis = 1000000;
			
			float currentDis;
			for(int x = 0; x < blockManager.blockTotalX; x++)
			{
				for(int y = 0; y < blockManager.blockTotalY; y++)
				{
					currentDis = Vector2.Distance(blockManager.eyeCamera.WorldToScreenPoint(blockManager.blocks[y,x].transform.position), clickPos);
					if(currentDis < resultDis)
					{
						resultDis = currentDis;
						targetBlock = blockManager.blocks[y,x];
					}
				}
			}
			
			//判定
			if(resultDis > 50)return;//全然違う場所

			int randomX;
			int randomY;

			//何回もランダムなブロックを選ぶ
			for(int i = 0; i < 100; i++)
			{
				randomX = Random.Range(0, blockManager.blockTotalX);
				randomY = Random.Range(0, blockManager.blockTotalY);
				//ブロック以外はだめ
				if((blockManager.blocks[randomY,randomX].type != 0) && i != 99)continue;

				if(blockManager.blocks[randomY,randomX].releaseFlag || !blockManager.blockAttributeList[blockManager.blocks[randomY,randomX].type].releasePossible)return;//消すブロックじゃない場合

				// Turns the picked block into a SameColorRelease block.
				blockManager.blocks[randomY,randomX].TypeChangeTweenStart((int)BlockManager.Type.SameColorRelease);

				//消えるパーティクル
				hammerParticle.transform.position = blockManager.blocks[randomY,randomX].transform.position;
				hammerParticle.Play();

				//for文を出る
				break;
			}
			
			// Not saved here; the log uses item category 12.
			SaveData.instance.data.rainbowPoint --;
			useRainbowFlag = false;

			JsonOperation operation = JsonManager.Create(
				URL.InsertUserItems,
				Post.DeviceID, Global.deviceId,
				Post.ItemCategory, 12.ToString(),
				Post.ItemId, WorldManager.GetStageNumberAsServer().ToString(),
				Post.CoinType, "1",
				Post.CoinUsage, "0",
				Post.CoinBefore, SaveData.instance.data.coin.ToString(),
				Post.CoinAfter, SaveData.instance.data.coin.ToString(),
				Post.UserState1, restTouch.ToString(),
				Post.UserState2, (SaveData.instance.data.rainbowPoint+1).ToString(),
				Post.UserState3, SaveData.instance.data.rainbowPoint.ToString(),
				Post.AppVerStr, Post.AppVer);
			operation.Start();
		}
	}


	//***********
	// star
	//***********
	public void InitStar()
	{
		starTimer = 0;
		starCount = 0;

		starDiray = 1;
		if(starBase.activeSelf)starBase.SetActive(false);
		if(starWaku.activeSelf)starWaku.SetActive(false);
		for(int i = 0; i < 3; i++)
		{
			starList.Add(Instantiate(starBase) as GameObject);
			pos = starBase.transform.localPosition;
			pos.x = pos.x * (1-i);

			starList[i].transform.parent = starBase.transform.parent;
			starList[i].transform.localScale = starBase.transform.localScale;
			starList[i].transform.localRotation = starBase.transform.localRotation;
			starList[i].transform.localPosition = pos;
			
			starList[i].name = "star_" + (i+1);
		}
	}

	/// <summary>
	/// Reveals one star every starDiray seconds, up to starTotal, playing its sound unless muted;
	/// e.g. 2 stars at a delay of 1 appear at about 1 s and 2 s.
	/// </summary>
	void UpdateStar()
	{
		//action star
		if(starCount < starTotal)
		{
			starTimer += Time.deltaTime;
			if(starTimer > starDiray)
			{
				if(!starList[starCount].activeSelf)starList[starCount].SetActive(true);

				//play sound
				if(!SaveData.instance.data.muteFlag)starList[starCount].GetComponentInChildren<AudioSource>().Play();

				starCount++;
				starTimer = 0;
			}	
		}
		
		//waku
		if(!starWaku.activeSelf)
		{
			// wakuTimer is never reset, so the frame shows starDiray seconds after the scene
			// starts, whatever the result.
			wakuTimer += Time.deltaTime;
			if(wakuTimer > starDiray)
			{
				starWaku.SetActive(true);
			}
		}
	}



	//***********
	// facebook
	//***********
	void InitFacebook()
	{
		// Text for the offer Retry shows when no chancePoints are left.
		facebookSendWindow.text = Global.country == "JP" ? "facebook投稿でライフを全回復しますか？" : "Are you sure you want to recover all life in facebook post?";
	}

	void OpenFacebook()
	{
		MainManager.instance.OpenFacebook();
	}
}
