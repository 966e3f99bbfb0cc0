/*
 * Runs a grid match puzzle in Unity. It builds a blockTotalY by blockTotalX grid of Block clones
 * of blockBase and applies the stage layout from WorldManager. Then, unless stopFlag is set, each
 * frame handles swap input, match judging, release and refill, combos, hints and slow motion. Grid
 * cells never move: BlockSwap exchanges the data two cells hold. Each block's behavior is read
 * from blockAttributeList[block.type]. The phases hand off through shared counters: judgeFlag
 * waits for fallTotal and swapTotal to reach zero, ReleaseFinish waits for releaseFinish to reach
 * releaseTotal, and when all counters are zero the combo ends and hints start.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockManager : MonoBehaviour 
{
	/// <summary>
	/// Color sprite names. Their count is the number of color slots each colored attribute gets.
	/// CreateBlocks reads particleMaterials at the same positions, so particleMaterials needs at
	/// least this many entries; InitBlockRelease sizes colorReleaseCounts from this count.
	/// </summary>
	private List<string> spriteNamesValue = new List<string>() { "block_1_1", "block_2_1", "block_3_1", "block_4_1", "block_5_1", "block_21_1" };
	[HideInInspector]
	public List<string> spriteNamesClearBlock = new List<string>() { "block_8_1", "block_9_1", "block_10_1" };
	[HideInInspector]
	public List<string> plateSpriteNames = new List<string>() { "block_6_1", "block_6_2" };
	[HideInInspector]
	public string spriteNameLineXRelease = "block_18_1";
	[HideInInspector]
	public string spriteNameLineYRelease = "block_17_1";
	[HideInInspector]
	public string spriteNameCrossRelease = "block_14_1";
	[HideInInspector]
	public string spriteNameBomb = "block_16_1";
	[HideInInspector]
	public string spriteNameAddTime = "block_15_1";
	[HideInInspector]
	public string spriteNameHinderBlock = "block_11_1";
	[HideInInspector]
	public string spriteNameHinderBlock2 = "block_20_1";
	[HideInInspector]
	public string spriteNameHideBlock = "block_7_1";
	[HideInInspector]
	public string spriteNameSameColorRelease = "block_19_1";
	[HideInInspector]
	public static string spriteNameLockBlock = "block_12_1";
	private string spriteNameBox = "block_22_1";
	private string spriteNameAutoMoveBlock = "block_23_1";
	private string spriteNameRandomBox = "block_24_1";
	private string spriteNameSlowBlock = "block_21_1";
	private string spriteNameSpecialBlockToHinder = "block_25_1";
	
	/// <summary>
	/// Catch and SwapJudge project every block's world position through this camera into screen
	/// pixels, so they can compare it with Input.mousePosition.
	/// </summary>
	public Camera eyeCamera;
	public TimeGauge timeGauge;
	public float swapTime = 0.175f;
	public float gravity = -2000;
	public int lineReleaseBlockProbability;
	public int sameColorReleaseBlockProbability;
	public int bombBlockProbability;
	/// <summary>
	/// addTimeBlockProbability is copied into the AddTime attribute's autoCreateProbability only
	/// when the attribute list is first built, so changing it afterwards does not reach that
	/// attribute.
	/// </summary>
	public int addTimeBlockProbability;
	/// <summary>
	/// Amount that AddTimeBlockBonus passes to timeGauge.AddTime each time an AddTime block
	/// finishes releasing.
	/// </summary>
	public float addTimeBlockBonus = 20;
	/// <summary>
	/// Indexed by color: CreateBlocks pairs entry i with spriteNames[i], and ReleaseFinish later
	/// picks the entry at the released block's blockColor.
	/// </summary>
	public List<Material> particleMaterials;
	public Material sameColorReleaseParticeMaterial;
	public Material plateExplosionMaterial;
	public Material hinderExplosionMaterial;
	public Material hinder2ExplosionMaterial;
	public Material lockExplosionMaterial;
	public Material boxExplosionMaterial;
	public Material autoMoveBlockExplosionMaterial;
	public Material slowBlockExplosionMaterial;
	public AudioSource fallFinishSound;

	/// <summary>
	/// Scratch values shared by BlockSwap and the hint and refill positioning code; they hold
	/// nothing between calls.
	/// </summary>
	private Vector3 vecTemp;
	private int intTemp;
	private Block.Status statusTemp;

	public List<string> spriteNames
	{
		get { return this.spriteNamesValue; }
	}
	
	/// <summary>
	/// Template block. Its local position is cell (row 0, column 0), every clone copies its parent
	/// and scale, and CreateBlocks deactivates it once the grid exists.
	/// </summary>
	public Block blockBase;
	/// <summary>
	/// Indexed by block type. CreateBlocks appends the entries in the same order as the Type enum,
	/// so inserting or reordering an entry shifts the behavior of every later type.
	/// </summary>
	public List<Block.Attribute> blockAttributeList = new List<Block.Attribute>();
	/// <summary>
	/// Upper bound, exclusive, for random color picks. On a stage's first build it is replaced by
	/// the stage's color count.
	/// </summary>
	public int blockColorTotal = 5;
	public int blockTotalX = 9;
	public int blockTotalY = 9;
	/// <summary>
	/// Cell spacing in local units. A column adds blockOffsetX to x and a row subtracts
	/// blockOffsetY from y, so row 0 is the top.
	/// </summary>
	public float blockOffsetX = 10;
	public float blockOffsetY = 10;
	/// <summary>
	/// Extra height above the top row from which newly generated blocks start their fall in
	/// BlockReleaseAndCreate.
	/// </summary>
	public float blockCreateHeight = 180;
	/// <summary>
	/// Run length that counts as a match in SameCheck, Judge and the color reroll loop of
	/// CreateBlocks.
	/// </summary>
	public int blockReleaseCount = 5;
	[HideInInspector]
	public Block[,] blocks;
	[HideInInspector]
	public bool firstCreate = true;
	[HideInInspector]
	public int plateTotal;
	/// <summary>
	/// Total is how many clear blocks of a kind the stage supplies in all; Exist is how many have
	/// been placed so far. Refill adds a clear block of a kind only while that kind's Exist is
	/// below its Total and clearBlockExist is below clearBlockExistMax.
	/// </summary>
	[HideInInspector]
	public int clearBlockATotal;
	[HideInInspector]
	public int clearBlockBTotal;
	[HideInInspector]
	public int clearBlockCTotal;
	[HideInInspector]
	public int clearBlockAExist;
	[HideInInspector]
	public int clearBlockBExist;
	[HideInInspector]
	public int clearBlockCExist;
	[HideInInspector]
	public int clearBlockExist;
	[HideInInspector]
	public int clearBlockExistMax;
	/// <summary>
	/// Sent in order after a successful swap has exchanged the two blocks' data and before their
	/// swap animations start.
	/// </summary>
	public List<CallMethod> swapSuccessCallMethodList = new List<CallMethod>();

	void Start()
	{
		this.Init();
	}
	
	/// <summary>
	/// CreateBlocks must come first because the other Init steps reset state around a built grid.
	/// Calling Init again reuses the existing blocks, and since firstCreate is then false, types
	/// and stage layout stay as they are.
	/// </summary>
	public void Init()
	{
		this.CreateBlocks();
		
		this.InitStop();
		this.InitSwap();
		this.InitJudge();
		this.InitBlockRelease();
		this.InitCombo();
		this.InitHint();
		this.InitSlow();
	}

	void Update () 
	{
		// The updates run in a fixed order each frame, and each one reads the counters and flags
		// that the earlier ones may have changed in the same frame.
		if (stopFlag) { return; }
		this.UpdateSwap();
		this.UpdateJudge();
		this.UpdateBlockRelease();
		this.UpdateCombo();
		this.UpdateHint();
		this.UpdateSlow();
	}
	
	/// <summary>
	/// Builds the attribute table once, loads the stage counts, then creates or resets every cell:
	/// its position and state, a color that does not complete a run, and on the first build the
	/// stage layout.
	/// </summary>
	public void CreateBlocks()
	{
		// A missing template aborts the build, while a template without a sprite only logs and
		// continues.
		if (this.blockBase == null) {
			Debug.LogError("blockBaseが指定されていません");
			return;
		}
		if (this.blockBase.sprite == null) {
			Debug.LogError("spriteが指定されていません");
		}
		// Entries are appended in Type enum order. This one is index 0, Normal, with one sprite
		// and one particle material per color.
		if (firstCreate) {
			Block.Attribute attribute = new Block.Attribute();
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 1, SameColorRelease. It is created from runs of 5 in either direction.
			// SwapSuccess accepts a swap between it and any type in swapPossibleTypeList without
			// needing a match.
			attribute = new Block.Attribute();
			attribute.specialCreateSameX = 5;
			attribute.specialCreateSameY = 5;
			attribute.sameCheckFlag = false;
			attribute.swapPossibleTypeList.Add((int)Type.Normal);
			attribute.swapPossibleTypeList.Add((int)Type.AddTime);
			attribute.swapPossibleTypeList.Add((int)Type.LineXRelease);
			attribute.swapPossibleTypeList.Add((int)Type.LineYRelease);
			attribute.swapPossibleTypeList.Add((int)Type.CrossRelease);
			attribute.swapPossibleTypeList.Add((int)Type.Bomb);
			attribute.swapPossibleTypeList.Add((int)Type.SameColorRelease);
			attribute.swapReleaseTypeSameColorList.Add((int)Type.Normal);
			attribute.swapReleaseTypeSameColorList.Add((int)Type.AddTime);
			attribute.swapReleaseTypeSameColorLineReleaseList.Add((int)Type.LineXRelease);
			attribute.swapReleaseTypeSameColorLineReleaseList.Add((int)Type.LineYRelease);
			attribute.swapReleaseTypeSameColorLineReleaseList.Add((int)Type.CrossRelease);
			attribute.swapReleaseTypeDoubleSameColorReleaseList.Add((int)Type.Bomb);
			attribute.swapReleaseTypeAllReleaseList.Add((int)Type.SameColorRelease);
			attribute.bonusParticleMaterialList.Add(this.sameColorReleaseParticeMaterial);
			attribute.spriteNames.Add(this.spriteNameSameColorRelease);
			attribute.particleMaterialList.Add(this.sameColorReleaseParticeMaterial);
			blockAttributeList.Add(attribute);
			
			// Index 2, AutoReleaseSameColorRelease. autoRelease makes Judge start its release
			// tween on every judge pass.
			attribute = new Block.Attribute();
			attribute.sameColorReleaseFlag = true;
			attribute.sameCheckFlag = false;
			attribute.autoRelease = true;
			attribute.bonusParticleMaterialList.Add(this.sameColorReleaseParticeMaterial);
			attribute.spriteNames.Add(this.spriteNameSameColorRelease);
			attribute.particleMaterialList.Add(this.sameColorReleaseParticeMaterial);
			blockAttributeList.Add(attribute);
			
			// Index 3, Bomb. specialCreateCross lets BlockReleaseStartY create it on a cell that
			// the horizontal pass has already marked, and when released it turns into
			// AutoReleaseBomb.
			attribute = new Block.Attribute();
			attribute.specialCreateCross = true;
			attribute.nineReleaseFlag = true;
			attribute.onSpriteName = this.spriteNameBomb;
			attribute.releaseChangeType.Add((int)Type.AutoReleaseBomb);
			attribute.swapPossibleTypeList.Add((int)Type.LineXRelease);
			attribute.swapPossibleTypeList.Add((int)Type.LineYRelease);
			attribute.swapPossibleTypeList.Add((int)Type.Bomb);
			attribute.swapReleaseTypeNineCrossReleaseList.Add((int)Type.LineXRelease);
			attribute.swapReleaseTypeNineCrossReleaseList.Add((int)Type.LineYRelease);
			attribute.swapReleaseTypeNineBombList.Add((int)Type.Bomb);
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 4, AutoReleaseBomb, released automatically by Judge.
			attribute = new Block.Attribute();
			attribute.nineReleaseFlag = true;
			attribute.autoRelease = true;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
				attribute.bonusParticleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 5, LineXRelease. Its specialCreateSameY threshold is 4, so it comes from
			// vertical runs of at least 4.
			attribute = new Block.Attribute();
			attribute.specialCreateSameY = 4;
			attribute.lineXReleaseFlag = true;
			attribute.swapPossibleTypeList.Add((int)Type.LineXRelease);
			attribute.swapPossibleTypeList.Add((int)Type.LineYRelease);
			attribute.swapReleaseTypeCrossReleaseList.Add((int)Type.LineXRelease);
			attribute.swapReleaseTypeCrossReleaseList.Add((int)Type.LineYRelease);
			attribute.onSpriteName = this.spriteNameLineXRelease;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 6, LineYRelease. Its specialCreateSameX threshold is 4, so it comes from
			// horizontal runs of at least 4.
			attribute = new Block.Attribute();
			attribute.specialCreateSameX = 4;
			attribute.lineYReleaseFlag = true;
			attribute.swapPossibleTypeList.Add((int)Type.LineYRelease);
			attribute.swapReleaseTypeCrossReleaseList.Add((int)Type.LineYRelease);
			attribute.onSpriteName = this.spriteNameLineYRelease;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);

			// Indices 7 and 8 are the automatically released line types.
			attribute = new Block.Attribute();
			attribute.lineXReleaseFlag = true;
			attribute.autoRelease = true;
			attribute.onSpriteName = this.spriteNameLineXRelease;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
				attribute.bonusParticleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			attribute = new Block.Attribute();
			attribute.lineYReleaseFlag = true;
			attribute.autoRelease = true;
			attribute.onSpriteName = this.spriteNameLineYRelease;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
				attribute.bonusParticleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 9, CrossRelease, with both line flags set; index 10 is its automatically
			// released form.
			attribute = new Block.Attribute();
			attribute.lineXReleaseFlag = true;
			attribute.lineYReleaseFlag = true;
			attribute.onSpriteName = this.spriteNameCrossRelease;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			attribute = new Block.Attribute();
			attribute.lineXReleaseFlag = true;
			attribute.lineYReleaseFlag = true;
			attribute.autoRelease = true;
			attribute.onSpriteName = this.spriteNameCrossRelease;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
				attribute.bonusParticleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);

			// Index 11, AddTime. BlockReleaseAndCreate sends the CallMethod stored here, which
			// invokes AddTimeBlockBonus on this GameObject.
			attribute = new Block.Attribute();
			attribute.autoCreateProbability = this.addTimeBlockProbability;
			attribute.releaseFinishMethodList.Add(new CallMethod(gameObject, "AddTimeBlockBonus", ""));
			attribute.onSpriteName = this.spriteNameAddTime;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
				attribute.particleMaterialList.Add(this.particleMaterials[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 12, Clear. It has three sprite names, so the color reroll loop leaves its
			// color as set. Matching skips it because of sameCheckFlag.
			attribute = new Block.Attribute();
			attribute.clearBlockFlag = true;
			attribute.sameCheckFlag = false;
			attribute.releasePossible = false;
			for (int i = 0; i < spriteNamesClearBlock.Count; i++) {
				attribute.spriteNames.Add(spriteNamesClearBlock[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 13, Hinder. It is fixed in place, cannot be swapped, and is released by a
			// released orthogonal neighbor in ReleaseFinish.
			attribute = new Block.Attribute();
			attribute.sameCheckFlag = false;
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			attribute.sideReleaseFlag = true;
			attribute.spriteNames.Add(spriteNameHinderBlock);
			attribute.explosionMaterial = hinderExplosionMaterial;
			blockAttributeList.Add(attribute);
			
			// Index 14, Hinder2. It behaves like Hinder, and its release turns it into Hinder.
			attribute = new Block.Attribute();
			attribute.sameCheckFlag = false;
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			attribute.releaseChangeType.Add((int)Type.Hinder);
			attribute.sideReleaseFlag = true;
			attribute.spriteNames.Add(spriteNameHinderBlock2);
			attribute.explosionMaterial = hinder2ExplosionMaterial;
			blockAttributeList.Add(attribute);
			
			// Index 15, Empty, the hole marker. UpdateJudge and ReleaseFinish refill these cells,
			// and throughFlag lets BlockReleaseAndCreate look past them when it searches upward.
			attribute = new Block.Attribute();
			attribute.emptyFlag = true;
			attribute.throughFlag = true;
			attribute.sameCheckFlag = false;
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			blockAttributeList.Add(attribute);
			
			// Index 16, Lock. It keeps the color sprites, but it neither falls nor swaps, and its
			// release turns it into Normal.
			attribute = new Block.Attribute();
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			attribute.releaseChangeType.Add((int)Type.Normal);
			attribute.onSpriteName = spriteNameLockBlock;
			attribute.explosionMaterial = lockExplosionMaterial;
			for (int i = 0; i < this.spriteNames.Count; i++) {
				attribute.spriteNames.Add(this.spriteNames[i]);
			}
			blockAttributeList.Add(attribute);
			
			// Index 17, Hide; index 18, Wall, differs only in backgroundUse and has no
			// onSpriteName. Neither can be released, and refill looks past both.
			attribute = new Block.Attribute();
			attribute.sameCheckFlag = false;
			attribute.releasePossible = false;
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			attribute.onSpriteName = spriteNameHideBlock;
			attribute.throughFlag = true;
			blockAttributeList.Add(attribute);
			
			attribute = new Block.Attribute();
			attribute.sameCheckFlag = false;
			attribute.releasePossible = false;
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			attribute.backgroundUse = false;
			attribute.throughFlag = true;
			blockAttributeList.Add(attribute);
			
			// Index 19, SameColorReleaseBox. It is released from the side and becomes
			// SameColorRelease.
			attribute = new Block.Attribute();
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			attribute.sameCheckFlag = false;
			attribute.sideReleaseFlag = true;
			attribute.releaseChangeType.Add((int)Type.SameColorRelease);
			attribute.onSpriteName = this.spriteNameBox;
			attribute.explosionMaterial = boxExplosionMaterial;
			attribute.spriteNames.Add(spriteNameSameColorRelease);
			blockAttributeList.Add(attribute);
			
			// Index 20, AutoMoveBlock. It can fall, and UpdateCombo moves it when a combo ends.
			attribute = new Block.Attribute();
			attribute.autoMoveFlag = true;
			attribute.sameCheckFlag = false;
			attribute.throughFlag = true;
			attribute.swapPossible = false;
			attribute.sideReleaseFlag = true;
			attribute.spriteNames.Add(this.spriteNameAutoMoveBlock);
			attribute.particleMaterialList.Add(autoMoveBlockExplosionMaterial);
			blockAttributeList.Add(attribute);
			
			// Index 21, RandomBox. When released it becomes one of the six listed types, picked
			// uniformly in BlockReleaseAndCreate.
			attribute = new Block.Attribute();
			attribute.fallFlag = false;
			attribute.swapPossible = false;
			attribute.sameCheckFlag = false;
			attribute.sideReleaseFlag = true;
			attribute.releaseChangeType.Add((int)Type.SameColorRelease);
			attribute.releaseChangeType.Add((int)Type.Bomb);
			attribute.releaseChangeType.Add((int)Type.CrossRelease);
			attribute.releaseChangeType.Add((int)Type.AutoMoveBlock);
			attribute.releaseChangeType.Add((int)Type.Hinder2);
			attribute.releaseChangeType.Add((int)Type.Lock);
			attribute.spriteNames.Add(this.spriteNameRandomBox);
			attribute.particleMaterialList.Add(sameColorReleaseParticeMaterial);
			blockAttributeList.Add(attribute);
			
			// Index 22, Slow. swapPossibleAllFlag makes SwapSuccess accept any swap involving it.
			attribute = new Block.Attribute();
			attribute.sameCheckFlag = false;
			attribute.slowTime = 2;
			attribute.slowScale = 0.2f;
			attribute.swapPossibleAllFlag = true;
			attribute.swapReleaseFlag = true;
			attribute.spriteNames.Add(this.spriteNameSlowBlock);
			attribute.bigParticleMaterialList.Add(slowBlockExplosionMaterial);
			blockAttributeList.Add(attribute);
			
			// Index 23, SpecialBlockToHinder. A side release only queues it, and ReleaseFinish
			// starts its release tween after the release counters are reset.
			attribute = new Block.Attribute();
			attribute.sameCheckFlag = false;
			attribute.sideReleaseFlag = true;
			attribute.spriteNames.Add(spriteNameSpecialBlockToHinder);
			attribute.specialBlockToHinderList.Add((int)Type.LineXRelease);
			attribute.specialBlockToHinderList.Add((int)Type.LineYRelease);
			attribute.specialBlockToHinderList.Add((int)Type.CrossRelease);
			attribute.specialBlockToHinderList.Add((int)Type.Bomb);
			attribute.specialBlockToHinderList.Add((int)Type.SameColorRelease);
			attribute.specialBlockToHinderList.Add((int)Type.SameColorReleaseBox);
			attribute.specialBlockToHinderList.Add((int)Type.Slow);
			blockAttributeList.Add(attribute);
		}


		// A stage number of -1 skips all stage loading and layout, which leaves a random Normal
		// board.
		int stageNumber = WorldManager.GetStageNumber();
		string[] stageData = WorldManager.GetStageData();
		// The grid array is allocated once and then reused by later calls to Init.
		if (this.blocks == null) {
			this.blocks = new Block[blockTotalY,blockTotalX];
		}
		if (stageNumber != -1 && firstCreate) {
			// Each stage takes 13 consecutive fields in stageData, and stage numbers start at 1.
			// For example, stage 2 uses fields 13 to 25.
			blockColorTotal = int.Parse(stageData[(stageNumber - 1) * (int)StageData.DataOffset.Total + (int)StageData.DataOffset.ColorTotal]);
			// Counts are reset before the layout loop below adds the plates and clear blocks it
			// places.
			plateTotal = 0;
			clearBlockAExist = 0;
			clearBlockBExist = 0;
			clearBlockCExist = 0;
			clearBlockExist = 0;
			clearBlockATotal = int.Parse(stageData[(stageNumber - 1) * (int)StageData.DataOffset.Total + (int)StageData.DataOffset.ClearBlockA]);
			clearBlockBTotal = int.Parse(stageData[(stageNumber - 1) * (int)StageData.DataOffset.Total + (int)StageData.DataOffset.ClearBlockB]);
			clearBlockCTotal = int.Parse(stageData[(stageNumber - 1) * (int)StageData.DataOffset.Total + (int)StageData.DataOffset.ClearBlockC]);
			clearBlockExistMax = int.Parse(stageData[(stageNumber - 1) * (int)StageData.DataOffset.Total + (int)StageData.DataOffset.ClearBlockMax]);
			if (clearBlockATotal > 0 || clearBlockBTotal > 0 || clearBlockCTotal > 0) {
				//リミット0だと消したらすぐ出てくるので0は1にする
				if (clearBlockExistMax <= 0) {
					clearBlockExistMax = 1;
				}
			}
		}
		// Fills cells in row-major order, which is why the reroll checks below only look left and
		// up.
		for (int i = 0; i < blockTotalY; i++) {
			for (int j = 0; j < blockTotalX; j++) {
				// Only missing cells are instantiated, so rebuilding keeps the existing
				// GameObjects.
				if (this.blocks[i,j] == null) {
					//生成
					this.blocks[i,j] = ((GameObject)Instantiate(blockBase.gameObject)).GetComponent<Block>();
					this.blocks[i,j].transform.parent = this.blockBase.transform.parent;
					this.blocks[i,j].name = "Block" + i + "_" + j;
				}
				//座標などのパラメータ初期化
				Vector3 tempVec = this.blocks[i,j].transform.localPosition;
				// Example: with offsets of 10, cell (row 2, column 3) sits at the base position
				// plus (30, -20).
				tempVec.x = this.blockBase.transform.localPosition.x + this.blockOffsetX * j;
				tempVec.y = this.blockBase.transform.localPosition.y - this.blockOffsetY * i;
				this.blocks[i,j].transform.localPosition = tempVec;
				this.blocks[i,j].transform.localScale = this.blockBase.transform.localScale;
				this.blocks[i,j].sprite.transform.localEulerAngles = Vector3.zero;
				this.blocks[i,j].releaseFlag = false;
				this.blocks[i,j].status = Block.Status.Wait;
				this.blocks[i,j].indexX = j;
				this.blocks[i,j].indexY = i;
				this.blocks[i,j].blockPos = Vector3.zero;
				// Types are set to Normal only on the first build; later rebuilds keep each cell's
				// type.
				if (firstCreate) {
					this.blocks[i,j].SetType((int)Type.Normal);
				}
				
				// Picks random colors until the cell would not complete a run. After 100 tries it
				// logs and keeps the last color.
				int loopCount = 0;
				while (true) {
					if (loopCount > 100) {
						Debug.Log("error");
						break;
					}
					loopCount++;
					// Attributes with three or fewer sprite names (Clear and the single-sprite
					// types) keep their current color.
					if (this.blockAttributeList[this.blocks[i,j].type].spriteNames.Count <= 3) { break; }
					int total = this.blockAttributeList[this.blocks[i,j].type].spriteNames.Count;
					// Example: Normal has 6 sprite names, so with blockColorTotal 5 the pick is 0
					// to 4.
					if (total > this.blockColorTotal) {
						total = this.blockColorTotal;
					}
					//色をランダムで選択
					this.blocks[i,j].ChangeBlockColor(Random.Range(0,total));
					//横方向に消えるかどうか判定
					bool flagX = false;
					// Example: with blockReleaseCount 5, k runs from 1 to 4, and the color is
					// rejected only if all four cells to the left share it. The vertical loop
					// below does the same for the four cells above.
					for (int k = 1; k < this.blockReleaseCount; k++) {
						if (j - k >= 0 && this.blocks[i,j].blockColor == this.blocks[i,j-k].blockColor) {
							if (k >= this.blockReleaseCount - 1) {
								flagX = true;
							}
						} else {
							break;
						}
					}
					if (flagX) {
						continue;
					}
					//縦方向に消えるかどうか判定
					for (int k = 1; k < this.blockReleaseCount; k++) {
						if (i - k >= 0 && this.blocks[i,j].blockColor == this.blocks[i-k,j].blockColor) {
							if (k >= this.blockReleaseCount - 1) {
								flagX = true;
							}
						} else {
							break;
						}
					}
					if (flagX) {
						continue;
					}
					break;
				}

				// Layout is applied after the color pick, so layout types override it and a clear
				// block's letter sets its color.
				if (stageNumber != -1 && firstCreate) {
					// The layout string is read row-major: row 2, column 3 on a 9-wide board is
					// character 21.
					char stgData = stageData[(stageNumber - 1) * (int)StageData.DataOffset.Total + (int)StageData.DataOffset.Layout][(j + (i * blockTotalX))];
					if (stgData >= '0' && stgData <= '2') {//プレート
						// '0'..'2' give a plate life of 0..2. The branches below map '3'..'5',
						// 'd'..'f', 'a'..'c' and '6'..'8' onto the same 0..2 range by subtracting the
						// first character of each range.
						int plate = stgData - '0';
						// Only plates with a nonzero life add to plateTotal.
						this.blocks[i,j].SetPlateLife(plate);
						if (plate > 0) {
							plateTotal++;
						}
					} else
					if (stgData >= '3' && stgData <= '5') {//プレートの上に蓋
						int plate = stgData - '3';
						this.blocks[i,j].SetPlateLife(plate);
						if (plate > 0) {
							plateTotal++;
						}
						// The plate stays under the Hinder cover. The digit ranges below work the
						// same way but place Hinder2 or Lock.
						this.blocks[i,j].SetType((int)Type.Hinder);
					} else
					if (stgData >= 'd' && stgData <= 'f') {//プレートで隠す
						int plate = stgData - 'd';
						this.blocks[i,j].SetPlateLife(plate);
						if (plate > 0) {
							plateTotal++;
						}
						this.blocks[i,j].SetType((int)Type.Hinder2);
					} else
					if (stgData >= 'a' && stgData <= 'c') {//クリアブロック
						// 'a', 'b' and 'c' give colors 0, 1 and 2, the same numbers refill uses to
						// pick a clear kind.
						int color = stgData - 'a';
						this.blocks[i,j].ChangeBlockColor(color);
						this.blocks[i,j].SetType((int)Type.Clear);
						switch (stgData) {
						case 'a':
							clearBlockATotal++;
							clearBlockAExist++;
							break;
						case 'b':
							clearBlockBTotal++;
							clearBlockBExist++;
							break;
						case 'c':
							clearBlockCTotal++;
							clearBlockCExist++;
							break;
						}
						clearBlockExist++;
					} else
					if (stgData >= '6' && stgData <= '8') {//プレートの上で鍵
						int plate = stgData - '6';
						this.blocks[i,j].SetPlateLife(plate);
						if (plate > 0) {
							plateTotal++;
						}
						this.blocks[i,j].SetType((int)Type.Lock);
					} else {
						// Any character not handled below leaves the cell Normal with its random
						// color.
						switch (stgData) {
						case '*':
							this.blocks[i,j].SetType((int)Type.Hide);
							break;
						case 'g':
							this.blocks[i,j].SetType((int)Type.Wall);
							break;
						case 'h':
							this.blocks[i,j].SetType((int)Type.SameColorReleaseBox);
							break;
						case 'i':
							this.blocks[i,j].SetType((int)Type.AutoMoveBlock);
							break;
						case 'j':
							this.blocks[i,j].SetType((int)Type.RandomBox);
							break;
						case 'k':
							this.blocks[i,j].SetType((int)Type.Slow);
							break;
						case 'l':
							this.blocks[i,j].SetType((int)Type.SpecialBlockToHinder);
							break;
						case ' ':
							this.blocks[i,j].SetType((int)Type.Empty);
							break;
						}
					}
				}
			}
		}
		// Hides the template so it does not show as an extra block. Clearing firstCreate stops
		// later calls from rebuilding attributes or layout.
		this.blockBase.gameObject.SetActive(false);
		firstCreate = false;
	}

	/// <summary>
	/// Target of the AddTime attribute's CallMethod; runs once for each AddTime block that
	/// BlockReleaseAndCreate processes.
	/// </summary>
	public void AddTimeBlockBonus()
	{
		timeGauge.AddTime(addTimeBlockBonus);
	}
	
	#region ブロックスワップ
	/// <summary>
	/// The block being held and its partner. The Prev pair keeps the last finished attempt so that
	/// BlockReleaseStartX and BlockReleaseStartY can place specials on swapped cells.
	/// </summary>
	public Block catchBlock { get; private set; }
	public Block swapBlock { get; private set; }
	public Block catchBlockPrev { get; set; }
	public Block swapBlockPrev { get; set; }
	/// <summary>
	/// Count of swap animations in flight. UpdateJudge, UpdateBlockRelease, UpdateCombo and
	/// UpdateHint all wait for it to be zero.
	/// </summary>
	public int swapTotal { get; set; }
	
	/// <summary>
	/// When set to anything but Normal, the next tap turns the tapped block into this type instead
	/// of catching it, and the field resets to Normal.
	/// </summary>
	public Type debugCreateType;
	
	/// <summary>
	/// Pulse phase in radians, also read by UpdateHint so the hint pulses in step.
	/// </summary>
	private float catchCurve;
	private Vector3 catchPos;
	
	void InitSwap()
	{
		this.catchBlock = null;
		this.swapBlock = null;
	}
	
	/// <summary>
	/// The phase rises by 0.1 per frame from -π and wraps at π, about 63 frames per cycle. The held
	/// block's scale pulses between 0.75 and 1.25 of the base scale.
	/// </summary>
	private void UpdateSwap()
	{
		//掴んでいるブロックを拡大
		this.catchCurve = catchCurve < Mathf.PI ? this.catchCurve + 0.1f : -Mathf.PI;
		float curve = Mathf.Sin(catchCurve);
		
		//ブロックを掴む
		if (Input.GetMouseButtonDown(0)) {
			this.Catch();
		}
		
		// Releasing the button without a second block leaves the catch pending, so a later tap on
		// a neighbor can complete the swap through Catch.
		if (this.catchBlock != null) {
			this.catchBlock.sprite.transform.localScale = this.blockBase.sprite.transform.localScale * (1.0f + curve * 0.25f);
			
			if (Input.GetMouseButton(0) || this.swapBlock != null) {
				//ブロックをスライドさせている
				//入れ替え成功判定
				this.SwapJudge();
			}
		}
	}
	
	/// <summary>
	/// Finds the block nearest the tap in screen space and either sets it as the partner of the
	/// held block, starts a new catch, or applies debugCreateType.
	/// </summary>
	private void Catch()
	{
		//タップ座標
		Vector3 tapPos = Input.mousePosition;
		//最も近いブロックを掴む
		float minLength = 1000000;
		// Measures the screen-pixel distance from every cell to the tap; the start value is larger
		// than any on-screen distance.
		float length;
		Block minBlock = null;
		//全ブロックから掴むブロックを判別する
		for (int i = 0; i < this.blockTotalX; i++) {
			for (int j = 0; j < this.blockTotalY; j++) {
				//タップ座標と各ブロックの距離を計算する
				length = Vector2.Distance(this.eyeCamera.WorldToScreenPoint(this.blocks[j,i].transform.position), tapPos);
				//一番近いブロックを記録
				if (length < minLength) {
					minLength = length;
					minBlock = this.blocks[j,i];
				}
			}
		}
		
		//移動できないブロックを掴んだらリターン
		if (!blockAttributeList[minBlock.type].swapPossible) { return; }
		
		// Manhattan distance on grid indices: 1 makes the tapped block the swap partner, 0 (the
		// same block) is ignored, and anything farther drops the old catch for a new one.
		if (this.catchBlock != null) {
			//掴んでいるブロックとの距離
			int length2 = Mathf.Abs(minBlock.indexX - this.catchBlock.indexX) + Mathf.Abs(minBlock.indexY - this.catchBlock.indexY);
			//近くのブロックが掴まれたらスワップブロックとして記録
			if (length2 <= 1) {
				if (length2 == 0) {	return; }
				this.swapBlock = minBlock;
				return;
			} else {
				//二つの掴まれたブロックが遠いとき拡大した掴まれたブロックを元に戻す
				this.catchBlock.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
			}
		}
		
		//デバッグ用ブロック生成
		if (debugCreateType != Type.Normal) {
			minBlock.SetType((int)debugCreateType);
			debugCreateType = Type.Normal;
			return;
		}
		
		//タップ座標と掴んだブロックを記録
		this.catchPos = tapPos;
		this.catchBlock = minBlock;
		
		// The catch is dropped if the block is busy or already releasing, or if the tap is farther
		// than blockOffsetX from the nearest block's screen position.
		if (this.catchBlock.status != Block.Status.Wait || this.catchBlock.releaseFlag || minLength > this.blockOffsetX) {
			//ブロックの真上を掴んでいなかった場合を判定
			//ブロック配置待機中の判定
			//消えている途中のブロックの判定
			this.catchBlock = null;
		}
	}
	
	/// <summary>
	/// Resolves the swap partner from the drag direction unless a tap already set it, tries the
	/// swap, and always ends the catch unless it returns early.
	/// </summary>
	private void SwapJudge()
	{
		bool noCatch = false;
		if (this.swapBlock == null) {
			//スワップ座標
			Vector3 tapPos = Input.mousePosition;
			//最も近いブロックを掴む
			float minLength = 1000000;
			float length;
			Block minBlock = null;
			//全ブロックから掴むブロックを判別する
			for (int i = 0; i < this.blockTotalX; i++) {
				for (int j = 0; j < this.blockTotalY; j++) {
					//タップ座標と各ブロックの距離を計算する
					length = Vector2.Distance(this.eyeCamera.WorldToScreenPoint(this.blocks[j,i].transform.position), tapPos);
					//一番近いブロックを記録
					if (length < minLength) {
						minLength = length;
						minBlock = this.blocks[j,i];
					}
				}
			}
			
			// While the pointer stays over the held block, the method returns and keeps the catch,
			// waiting for a real drag.
			if (minBlock != null && minBlock.indexX == this.catchBlock.indexX && minBlock.indexY == this.catchBlock.indexY) {
				//掴んだブロックの上にスワップ座標が移動したらスワップブロックの記録中断
				return;
			}

			// The larger axis of the drag decides the direction. Screen y grows upward, so a
			// positive y means the row above. Example: a drag of (30, -10) picks the right
			// neighbor.
			Vector3 vec = Input.mousePosition - catchPos;

			//掴んだブロックとスワップ座標の比較から上下左右を判定
			if (Mathf.Abs(vec.x) > Mathf.Abs(vec.y)) {
				//左右
				if (vec.x < 0) {
					//左
					if (this.catchBlock.indexX - 1 < 0) {
						noCatch = true;
					} else {
						this.swapBlock = this.blocks[this.catchBlock.indexY,this.catchBlock.indexX-1];
					}
				} else {
					//右
					if (this.catchBlock.indexX + 1 >= this.blockTotalX) {
						noCatch = true;
					} else {
						this.swapBlock = this.blocks[this.catchBlock.indexY,this.catchBlock.indexX+1];
					}
				}
			} else {
				//上下
				if (vec.y > 0) {
					//上
					if (this.catchBlock.indexY - 1 < 0) {
						noCatch = true;
					} else {
						this.swapBlock = this.blocks[this.catchBlock.indexY-1,this.catchBlock.indexX];
					}
				} else {
					//下
					if (this.catchBlock.indexY + 1 >= this.blockTotalY) {
						noCatch = true;
					} else {
						this.swapBlock = this.blocks[this.catchBlock.indexY+1,this.catchBlock.indexX];
					}
				}
			}
		}
		
		// Dragging off the board edge sets noCatch, so the code skips straight to ending the
		// catch.
		if (!noCatch) {
			//ブロック消去中はスワップをキャンセルする
			if (this.releaseFlag) { return; }
			
			// Any busy or unswappable block cancels the attempt with no animation, but the catch
			// is still cleared below.
			if (this.swapBlock.releaseFlag
			    || this.swapBlock.status != Block.Status.Wait
			    || this.catchBlock.releaseFlag
			    || this.catchBlock.status != Block.Status.Wait
			    //移動できないブロックを移動させるとスワップキャンセル
			    || !blockAttributeList[swapBlock.type].swapPossible)
			{
				//スワップをキャンセル
				
			} else {
				//スワップを成功判定して入れ替えるか決める
				bool flag = SwapSuccess(catchBlock,swapBlock);
				if (flag) {
					BlockSwap(this.catchBlock,this.swapBlock);
					//成功時のMethod
					for (int i = 0; i < this.swapSuccessCallMethodList.Count; i++) {
						this.swapSuccessCallMethodList[i].Send();
					}
				}
				//スワップ開始
				this.catchBlock.SwapStart(this.swapBlock,flag);
				this.swapBlock.SwapStart(this.catchBlock,flag);
			}
		}
		
		//スワップ終了
		this.catchBlock.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
		// The attempted pair is recorded even when the swap failed or was cancelled, because the
		// code reaches this point on every path except the early returns.
		this.catchBlockPrev = this.catchBlock;
		this.catchBlock = null;
		this.swapBlockPrev = this.swapBlock;
		this.swapBlock = null;
	}
	
	/// <summary>
	/// Rejects unswappable blocks, then accepts listed type pairings in either direction and any
	/// swap involving swapPossibleAllFlag. Otherwise it swaps the data without sprite changes,
	/// tests for a match around both blocks, and swaps back. Because the second BlockSwap call
	/// undoes the first, the board is left as it was; UpdateHint relies on that when it tests every
	/// adjacent pair.
	/// </summary>
	private bool SwapSuccess(Block blockA, Block blockB)
	{
		if (!blockAttributeList[blockA.type].swapPossible || !blockAttributeList[blockB.type].swapPossible) {
			return false;
		}
		for (int i = 0; i < blockAttributeList[blockA.type].swapPossibleTypeList.Count; i++) {
			if (blockAttributeList[blockA.type].swapPossibleTypeList[i] == blockB.type) {
				return true;
			}
		}
		for (int i = 0; i < blockAttributeList[blockB.type].swapPossibleTypeList.Count; i++) {
			if (blockAttributeList[blockB.type].swapPossibleTypeList[i] == blockA.type) {
				return true;
			}
		}
		if (blockAttributeList[blockA.type].swapPossibleAllFlag || blockAttributeList[blockB.type].swapPossibleAllFlag) {
			return true;
		}
		//スワップさせて
		this.BlockSwap(blockA,blockB,false);
		//ブロック入れ替え成功判定
		bool flag = this.SameCheck(blockA) || this.SameCheck(blockB);
		//スワップを戻して
		this.BlockSwap(blockA,blockB,false);
		// Both trial swaps have run by this point, so the board is back to its state before the
		// call.
		return flag;
	}
	
	/// <summary>
	/// Counts runs of blocks matching the center's color within blockReleaseCount cells each way,
	/// clipped to the board. Example: with count 5 and center column 2 on a 9-wide board, it scans
	/// columns 0 to 7. Any qualifying run in that window counts, whether or not it includes the
	/// center.
	/// </summary>
	private bool SameCheck(Block center)
	{
		Block block;
		int hor = 0;//横一列
		int ver = 0;//縦一列
		int blockX = center.indexX - this.blockReleaseCount;
		int blockXEnd = center.indexX + this.blockReleaseCount;
		int blockY = center.indexY - this.blockReleaseCount;
		int blockYEnd = center.indexY + this.blockReleaseCount;
		
		if (blockX < 0) { blockX = 0; }
		if (blockXEnd >= this.blockTotalX) { blockXEnd = this.blockTotalX-1; }
		if (blockY < 0) { blockY = 0; }
		if (blockYEnd >= this.blockTotalY) { blockYEnd = this.blockTotalY-1; }
		
		//X判定
		for (int i = blockX; i <= blockXEnd; i++) {
			// A block counts only if it is waiting, is not releasing, and its attribute takes part
			// in color matching.
			block = this.blocks[center.indexY,i];
			//色判定が必要なもの移動できるものの場合ばのばらに消えてる最中のブロックは除外する
			if (block.blockColor == center.blockColor
			    && block.status == Block.Status.Wait
			    && blockAttributeList[block.type].sameCheckFlag && !block.releaseFlag)
			{
				hor++;
			} else {
				// A completed run stops the scan so that a later mismatch cannot reset the count;
				// a shorter run is discarded.
				if (hor >= this.blockReleaseCount) { break; }
				hor = 0;
			}
		}
		//Y判定
		for (int i = blockY; i <= blockYEnd; i++) {
			block = this.blocks[i,center.indexX];
			//色判定が必要なもの移動できるものの場合ばのばらに消えてる最中のブロックは除外する
			if (block.blockColor == center.blockColor
			    && block.status == Block.Status.Wait
			    && blockAttributeList[block.type].sameCheckFlag && !block.releaseFlag)
			{
				ver++;
			} else {
				if (ver >= this.blockReleaseCount) { break; }
				ver = 0;
			}
		}
		
		// A run ending at the window edge is still counted here, because the loops finish without
		// resetting.
		if (hor >= this.blockReleaseCount || ver >= this.blockReleaseCount) {
			//X、Yいずれかでブロックがそろっているか判定
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Enum values are the indices into blockAttributeList, and Total (24) equals the number of
	/// entries CreateBlocks appends.
	/// </summary>
	public enum Type:int
	{
		Normal,
		SameColorRelease,
		AutoReleaseSameColorRelease,
		Bomb,
		AutoReleaseBomb,
		LineXRelease,
		LineYRelease,
		AutoReleaseLineXRelease,
		AutoReleaseLineYRelease,
		CrossRelease,
		AutoReleaseCrossRelease,
		AddTime,
		Clear,
		Hinder,
		Hinder2,
		Empty,
		Lock,
		Hide,
		Wall,
		SameColorReleaseBox,
		AutoMoveBlock,
		RandomBox,
		Slow,
		SpecialBlockToHinder,
		Total
	}

	//ブロックの入れ替え
	public void BlockSwap(Block blockA, Block blockB)
	{
		// Swaps data and also updates the sprites.
		BlockSwap(blockA, blockB, true);
	}
	
	/// <summary>
	/// Exchanges everything that describes a block's content and motion (color, status, release
	/// flag, change type, target position, scale, type) but not indexX, indexY or transform
	/// position. The GameObjects stay in their cells while their content moves. Passing false
	/// changes only data, as the trial swaps in SwapSuccess need.
	/// </summary>
	public void BlockSwap(Block blockA, Block blockB, bool spriteChangeFlag)
	{
		intTemp = blockA.blockColor;
		//表示しているスプライトを入れ替える
		if (spriteChangeFlag) {
			// ChangeBlockColor is used when the sprite must change; the else branch only rewrites
			// the number.
			blockA.ChangeBlockColor(blockB.blockColor);
			blockB.ChangeBlockColor(intTemp);
		} else {
			blockA.blockColor = blockB.blockColor;
			blockB.blockColor = intTemp;
		}
		//状態を入れ替える
		statusTemp = blockA.status;
		blockA.status = blockB.status;
		blockB.status = statusTemp;
		//ブロックの消去済みかをを入れ替える
		bool boolTemp = blockA.releaseFlag;
		blockA.releaseFlag = blockB.releaseFlag;
		blockB.releaseFlag = boolTemp;
		//ブロック変化タイプを入れ替える
		intTemp = blockA.changeType;
		blockA.changeType = blockB.changeType;
		blockB.changeType = intTemp;
		//停止座標情報を入れ替える
		vecTemp = blockA.blockPos;
		blockA.blockPos = blockB.blockPos;
		blockB.blockPos = vecTemp;
		//スケールを入れ替える
		vecTemp = blockA.transform.localScale;
		blockA.transform.localScale = blockB.transform.localScale;
		blockB.transform.localScale = vecTemp;
		//ブロックタイプを入れ替える
		intTemp = blockA.type;
		// SetType runs last, after every other field has been exchanged.
		blockA.SetType(blockB.type, spriteChangeFlag);
		blockB.SetType(intTemp, spriteChangeFlag);
	}
	#endregion

	#region ブロックの消去、生成
	/// <summary>
	/// Set by ReleaseFinish to request a full Judge once falls and swaps finish. fallTotal counts
	/// cells that BlockReleaseAndCreate moved from Wait to Fall.
	/// </summary>
	public bool judgeFlag { get; set; }
	public int fallTotal { get; set; }
	/// <summary>
	/// Seconds between the forced gravity passes, which run even when judgeFlag is false.
	/// </summary>
	private float judgeSpan = 1;
	
	private float judgeTimer;
	private float fallWaitTime;
	public List<CallMethod> judgeTimingCallMethodList = new List<CallMethod>();

	void InitJudge()
	{
		this.judgeFlag = false;
		this.fallTotal = 0;
	}
	
	/// <summary>
	/// Runs gravity on every tick of judgeSpan and whenever judgeFlag is set. Then, if judgeFlag is
	/// set, it waits for all falls and swaps to finish before calling Judge.
	/// </summary>
	private void UpdateJudge()
	{
		bool flag = false;
		this.judgeTimer += Time.deltaTime;
		//一定間隔で判定する
		if (this.judgeTimer >= this.judgeSpan) {
			this.judgeTimer = 0;
			flag = true;
		}
		//判定フラグを得て判定開始
		if (flag || judgeFlag) {
			int col = 0;
			int row = 0;
			Block block = null;
			//下がり
			for (col = 0; col < this.blockTotalX; col++) {
				for (row = this.blockTotalY - 1; row >= 0; row--) {
					if (blockAttributeList[blocks[row, col].type].emptyFlag && blocks[row, col].status == Block.Status.Wait) {
						this.BlockReleaseAndCreate(col,row);
					}
				}
			}
			// Blocks that can fall and are not on the bottom row may slide diagonally into an
			// empty cell below.
			for (col = 0; col < this.blockTotalX; col++) {
				for (row = this.blockTotalY - 1; row >= 0; row--) {
					if (blockAttributeList[blocks[row, col].type].fallFlag && row < this.blockTotalY-1) {
						//重力で斜めに下がる
						bool fall = false;
						// Coin flips choose the down-right cell first and then the down-left one.
						// A slide is refused while the side neighbor in the same row is falling.
						if (col < blockTotalX-1 && Random.Range(0, 2) == 0) {
							block = blocks[row+1, col+1];
							if (blockAttributeList[block.type].emptyFlag && block.status == Block.Status.Wait && blocks[row, col + 1].status != Block.Status.Fall) {
								fall = true;
							}
						}
						if (!fall && col > 0 && Random.Range(0, 2) == 0) {
							block = blocks[row+1, col-1];
							if (blockAttributeList[block.type].emptyFlag && block.status == Block.Status.Wait && blocks[row, col - 1].status != Block.Status.Fall) {
								fall = true;
							}
						}
						if (!fall) {
							continue;
						}
						if (this.blocks[row, col].status == Block.Status.Wait
						    && block.status == Block.Status.Wait)
						{
							this.BlockSwap(this.blocks[row, col], block);
							//自然落下時の移動なので直線で
							this.blocks[row, col].SwapStart(block, true, iTween.EaseType.linear);
							// The blocks are swapped in data first, and then the two animations
							// run with a linear ease.
							block.SwapStart(this.blocks[row, col], true, iTween.EaseType.linear);
						}
					}
				}
			}
		}
		//判定開始から、下がってきたブロックとスワップ終了まで待つ
		if (judgeFlag) {
			// Judge runs only once nothing is falling or swapping, so runs are read from settled
			// cells.
			if (fallTotal <= 0 && swapTotal <= 0) {
				//アニメーションを終了し判定
				if (fallTotal < 0) {
					Debug.LogError("fallTotal = " + fallTotal);
				}
				if (swapTotal < 0) {
					Debug.LogError("swapTotal = " + swapTotal);
				}
				// Negative counts are logged and then reset, so they cannot block later judges.
				fallTotal = 0;
				swapTotal = 0;
				fallWaitTime = 0;
				judgeFlag = false;
				this.Judge();
				for (int i = 0; i < judgeTimingCallMethodList.Count; i++) {
					judgeTimingCallMethodList[i].Send();
				}
			} else {
				// After 7 seconds of waiting, all tweens stop and every block is forced to Wait.
				// With the counters zeroed, the next frame reaches Judge.
				fallWaitTime += Time.deltaTime;
				float fallWaitLimit = 7;
				if (fallWaitTime > fallWaitLimit) {
					Debug.LogError("fallWaitTime > " + fallWaitLimit);
					fallTotal = 0;
					swapTotal = 0;
					for (int col = 0; col < this.blockTotalX; col++) {
						for (int row = 0; row < this.blockTotalY; row++) {
							iTween.Stop(this.blocks[row, col].gameObject);
							blocks[row, col].status = Block.Status.Wait;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies pending type changes and automatic releases, then scans rows and columns for runs.
	/// The horizontal pass must run before the vertical one, because it only marks cells and the
	/// vertical pass reads those marks to place cross specials.
	/// </summary>
	private void Judge()
	{
		int col = 0;
		int same = 0;
		int color = 0;
		int row = 0;

		//自動ブロック変化型Tween
		//前フレームでブロック変化タイプが定められていたら変化させる
		for (row = 0; row < this.blockTotalY; row++) {
			// A change type left over from the previous pass starts its change animation now.
			for (col = 0; col < blockTotalX; col++) {
				if (blocks[row, col].changeTypeTemp != 0) {
					blocks[row, col].TypeChangeTweenStart(blocks[row, col].changeTypeTemp);
				}
			}
		}
		
		//自動で消えるブロック
		for (row = 0; row < this.blockTotalY; row++) {
			for (col = 0; col < blockTotalX; col++) {
				// Types with autoRelease (indices 2, 4, 7, 8 and 10) start releasing on every
				// judge.
				if (blockAttributeList[blocks[row, col].type].autoRelease) {
					blocks[row, col].ReleaseTweenStart();
				}
			}
		}
		
		//横
		for (row = 0; row < this.blockTotalY; row++) {
			// Example: in a row A A A A A B, the B at column 5 breaks the run, so
			// BlockReleaseStartX(5, row, 5) handles columns 0 to 4.
			for (col = 0; col < blockTotalX; col++) {
				if (same == 0) {
					color = blocks[row, col].blockColor;
				}
				if (blocks[row, col].blockColor == color && blocks[row, col].status == Block.Status.Wait && blockAttributeList[blocks[row, col].type].sameCheckFlag) {
					same++;
				} else {
					//横列同色判定からの予約
					this.BlockReleaseStartX(col, row, same);
					// A breaking cell that takes part in matching starts a new run of 1; one that
					// does not resets to 0, so the next cell sets the color.
					same = blockAttributeList[blocks[row, col].type].sameCheckFlag == false ? 0 : 1;
					color = blocks[row, col].blockColor;
				}
			}
			// Flushes a run that reaches the row end; col equals blockTotalX at this point.
			this.BlockReleaseStartX(col, row, same);
			same = 0;
		}

		//縦
		for (col = 0; col < this.blockTotalX; col++) {
			// The same scan down each column; runs go to BlockReleaseStartY.
			for (row = 0; row < this.blockTotalY; row++) {
				if (same == 0) {
					color = blocks[row, col].blockColor;
				}
				if (blocks[row, col].blockColor == color && blocks[row, col].status == Block.Status.Wait && blockAttributeList[blocks[row, col].type].sameCheckFlag) {
					same++;
				} else {
					//縦列同色判定からの予約
					this.BlockReleaseStartY(col, row, same);
					same = blockAttributeList[blocks[row, col].type].sameCheckFlag == false ? 0 : 1;
					color = blocks[row, col].blockColor;
				}
			}
			this.BlockReleaseStartY(col, row, same);
			same = 0;
		}
		
		//X列が消えるブロックが現れた時Tween
		for (row = 0; row < this.blockTotalY; row++) {
			// Marks from the horizontal pass that the vertical pass did not turn into a special
			// are released now and then cleared.
			for (col = 0; col < blockTotalX; col++) {
				if (blocks[row, col].xReleaseFlag) {
					blocks[row, col].ReleaseTweenStart();
				}
				blocks[row, col].xReleaseFlag = false;
			}
		}
		
		judgeFlag = false;
	}
	
	/// <summary>
	/// Cell x is just past the run, so the run covers columns x-1 down to x-same. The cell that
	/// became special is skipped; every other cell is marked for release.
	/// </summary>
	private void BlockReleaseStartX(int x, int y, int same)
	{
		//スペシャルブロック変化Tween
		bool flag = false;
		if (same >= this.blockReleaseCount) {
			for (int i = 0; i < same; i++) {
				bool changed = false;
				for (int j = 0; j < blockAttributeList.Count; j++) {
					// Attributes are tried in list order and the first whose threshold is met
					// wins; one special at most per run. With no previous swap pair, no special is
					// created.
					if (blockAttributeList[j].specialCreateSameX <= same && flag == false && this.swapBlockPrev != null && this.catchBlockPrev != null) {
						// The special goes on a cell of the last swap if one is in the run;
						// otherwise it falls to the last cell tried, the leftmost of the run.
						if ((blocks[y,x-i-1].indexX == this.swapBlockPrev.indexX && blocks[y,x-i-1].indexY == this.swapBlockPrev.indexY)
						    || (blocks[y,x-i-1].indexX == this.catchBlockPrev.indexX && blocks[y,x-i-1].indexY == this.catchBlockPrev.indexY)
						    || i == same - 1) {
							//スワップで呼ばれた場合か最後ブロックならばスペシャルブロックが現れるようにする
							this.blocks[y,x-i-1].TypeChangeTweenStart(j);
							flag = true;
							changed = true;
							break;
						}
					}
				}
				//消える場合は消える手続きへ
				if (!changed) {
					// Marked rather than released, so the vertical pass can see the cell and Judge
					// can release it afterwards.
					this.blocks[y,x-i-1].xReleaseFlag = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Like BlockReleaseStartX but for rows y-1 up to y-same in column x; the fallback cell is the
	/// topmost one, and cells that are not changed are released at once.
	/// </summary>
	private void BlockReleaseStartY(int x, int y, int same)
	{
		//スペシャルブロック変化Tween
		bool flag = false;
		if (same >= this.blockReleaseCount) {
			for (int i = 0; i < same; i++) {
				bool changed = false;
				for (int j = 0; j < blockAttributeList.Count; j++) {
					if (blockAttributeList[j].specialCreateSameY <= same && flag == false && this.swapBlockPrev != null && this.catchBlockPrev != null) {
						if ((blocks[y-i-1,x].indexX == this.swapBlockPrev.indexX && blocks[y-i-1,x].indexY == this.swapBlockPrev.indexY)
						    || (blocks[y-i-1,x].indexX == this.catchBlockPrev.indexX && blocks[y-i-1,x].indexY == this.catchBlockPrev.indexY)
						    || i == same - 1) {
							//スワップで呼ばれた場合か最後ブロックならばスペシャルブロックが現れるようにする
							this.blocks[y-i-1,x].TypeChangeTweenStart(j);
							flag = true;
							changed = true;
							break;
						}
					}
					// A cell that both runs share becomes a cross special, which in list order is
					// Bomb.
					if (blockAttributeList[j].specialCreateCross && this.blocks[y-i-1,x].xReleaseFlag) {
						//クロスブロックが同時に消えているブロック配置にあったらクロスブロック生成
						this.blocks[y-i-1,x].TypeChangeTweenStart(j);
						flag = true;
						changed = true;
						break;
					}
				}
				//消える場合は消える手続きへ
				if (!changed) {
					this.blocks[y-i-1,x].ReleaseTweenStart();
				}
			}
		}
	}
	#endregion
	
	#region ブロック消去
	/// <summary>
	/// While true, SwapJudge returns without swapping; ReleaseFinish clears it.
	/// </summary>
	public bool releaseFlag { get; set; }
	public int releaseFinish { get; set; }
	public int releaseTotal { get; set; }
	
	public AudioSource releaseSound;
	/// <summary>
	/// Extra actions invoked once per ReleaseFinish, after refill and before the sound plays.
	/// </summary>
	public List<System.Action> blockReleaseFuncs = new List<System.Action>();

	private List<int> colorReleaseCountsValue = new List<int>();
	
	/// <summary>
	/// Number of released matching blocks per color, one slot per color sprite name.
	/// </summary>
	public List<int> colorReleaseCounts
	{
		get { return this.colorReleaseCountsValue; }
	}
	
	void InitBlockRelease()
	{
		this.releaseFlag = false;
		this.releaseFinish = 0;
		this.releaseTotal = 0;
		this.colorReleaseCounts.Clear();
		for (int i = 0; i < this.spriteNames.Count; i++) {
			this.colorReleaseCounts.Add(0);
		}
	}
	
	private void UpdateBlockRelease()
	{
		// Waits for swaps to finish and for every release tween counted in releaseTotal to report.
		if (this.swapTotal == 0 && this.releaseTotal > 0) {
			if (this.releaseFinish >= this.releaseTotal) {
				//全ブロックの消えるTween終了した判定の時だけ入る
				this.releaseWaitTime = 0;
				// Each completed release wave adds one to the combo, which raises the release
				// sound's pitch.
				this.comboCount++;
				this.ReleaseFinish();
			} else {
				this.releaseWaitTime += Time.deltaTime;
				if (this.releaseWaitTime > 3) {
					Debug.LogError("releaseWaitTime > 3");
					Debug.LogError("releaseFinish = " + releaseFinish);
					Debug.LogError("releaseTotal = " + releaseTotal);
					// After 3 seconds, the wave is forced complete so the next frame proceeds.
					this.releaseFinish = this.releaseTotal;
				}
			}
		}
	}
	
	private float releaseWaitTime;
	public float blockReleaseTime = 0.2f;
	
	/// <summary>
	/// Extends the release to side-release blocks, plays effects, refills every released cell, and
	/// resets the counters. It then sets judgeFlag so that falling blocks are judged for chains.
	/// </summary>
	private void ReleaseFinish()
	{
		int col = 0;
		int row = 0;
		List<Block> specialHinderReleaseList = null;
		
		//周りから吹き飛ぶブロックの判定
		for (col = 0; col < this.blockTotalX; col++) {
			for (row = 0; row < this.blockTotalY; row++) {
				// A side-release block is released when an orthogonal neighbor is released and is
				// not itself side-released, so side releases never chain from one to the next.
				if (blockAttributeList[blocks[row, col].type].sideReleaseFlag) {
					if (row > 0 && this.blocks[row-1, col].releaseFlag && !blockAttributeList[blocks[row-1, col].type].sideReleaseFlag) {
						// Blocks with a hinder list are only queued; their tween starts at the end
						// of this method.
						if (blockAttributeList[blocks[row, col].type].specialBlockToHinderList.Count > 0) {
							if (specialHinderReleaseList == null) {
								specialHinderReleaseList = new List<Block>();
							}
							specialHinderReleaseList.Add(blocks[row, col]);
						} else {
							blocks[row, col].releaseFlag = true;
						}
					} else if (row < blockTotalY-1 && this.blocks[row+1, col].releaseFlag && !blockAttributeList[blocks[row+1, col].type].sideReleaseFlag) {
						if (blockAttributeList[blocks[row, col].type].specialBlockToHinderList.Count > 0) {
							if (specialHinderReleaseList == null) {
								specialHinderReleaseList = new List<Block>();
							}
							specialHinderReleaseList.Add(blocks[row, col]);
						} else {
							blocks[row, col].releaseFlag = true;
						}
					} else if (col > 0 && this.blocks[row, col-1].releaseFlag && !blockAttributeList[blocks[row, col-1].type].sideReleaseFlag) {
						if (blockAttributeList[blocks[row, col].type].specialBlockToHinderList.Count > 0) {
							if (specialHinderReleaseList == null) {
								specialHinderReleaseList = new List<Block>();
							}
							specialHinderReleaseList.Add(blocks[row, col]);
						} else {
							blocks[row, col].releaseFlag = true;
						}
					} else if (col < blockTotalX-1 && this.blocks[row, col+1].releaseFlag && !blockAttributeList[blocks[row, col+1].type].sideReleaseFlag) {
						if (blockAttributeList[blocks[row, col].type].specialBlockToHinderList.Count > 0) {
							if (specialHinderReleaseList == null) {
								specialHinderReleaseList = new List<Block>();
							}
							specialHinderReleaseList.Add(blocks[row, col]);
						} else {
							blocks[row, col].releaseFlag = true;
						}
					}
				}
			}
		}

		//ブロックが消えたときブロックからパーティクルを出す
		for (col = 0; col < this.blockTotalX; col++) {
			for (row = 0; row < this.blockTotalY; row++) {
				if (blocks[row, col].releaseFlag) {
					// Effects are skipped the first time a cell is released, and particleFlag is
					// then set.
					if (blocks[row, col].particleFlag) {
						//プレート生成時の一回目は出さない
						if (blockAttributeList[blocks[row, col].type].particleMaterialList.Count > 0) {
							// The material is chosen by blockColor, so a type's particle list
							// needs an entry for every color it can have.
							blocks[row, col].particle.renderer.material = blockAttributeList[blocks[row, col].type].particleMaterialList[blocks[row, col].blockColor];
							blocks[row, col].particle.Play();
						}
						if (blockAttributeList[blocks[row, col].type].explosionMaterial != null) {
							blocks[row, col].plateExplosion.renderer.material = blockAttributeList[blocks[row, col].type].explosionMaterial;
							blocks[row, col].plateExplosion.Play();
						}
						if (blockAttributeList[blocks[row, col].type].bigParticleMaterialList.Count > 0) {
							blocks[row, col].bigParticle.renderer.material = blockAttributeList[blocks[row, col].type].bigParticleMaterialList[blocks[row, col].blockColor];
							blocks[row, col].bigParticle.Play();
						}
					}
					blocks[row, col].particleFlag = true;
				}
			}
		}

		//穴埋め用特別ブロックが消えたときブロック移動手続きへ
		for (col = 0; col < this.blockTotalX; col++) {
			for (row = 0; row < this.blockTotalY; row++) {
				// Every Empty cell is marked so that the refill below fills it too.
				if (blockAttributeList[blocks[row, col].type].emptyFlag) {
					blocks[row, col].releaseFlag = true;
				}
			}
		}
		
		//消えたブロックを作り変えて落とす
		for (col = 0; col < this.blockTotalX; col++) {
			// Bottom-up per column. BlockReleaseAndCreate passes the release flag up the column,
			// so the while loop repeats on a cell that still holds a released block. Example: rows
			// 5 and 4 both released, so the first call leaves row 5 with row 4's released data and
			// a second call runs.
			for (row = this.blockTotalY - 1; row >= 0; row--) {
				if (this.blocks[row, col].releaseFlag) {
					this.BlockReleaseAndCreate(col, row);
					while (this.blocks[row, col].releaseFlag) {
						this.BlockReleaseAndCreate(col, row);
					}
				}
			}
		}
		
		//追加で行う消える時メソッド
		for (int i = 0; i < blockReleaseFuncs.Count; i++) {
			blockReleaseFuncs[i]();
		}

		if (!SaveData.instance.data.muteFlag) {
			// Example: a combo of 1 gives 0.8, and a combo of 6 or more gives the 1.3 cap.
			releaseSound.pitch = 0.7f + 0.1f * comboCount;
			if (releaseSound.pitch > 1.3f) {
				releaseSound.pitch = 1.3f;
			}
			releaseSound.PlayDelayed(0.1f);
		}

		//消えた判定用Tweenが終了した判定をリセット
		this.releaseFinish = 0;
		// Zeroing the counters before the queued tweens start keeps them out of the wave just
		// finished.
		this.releaseTotal = 0;
		//消えたブロックの割合数表示消えたよーの合図のスタート
		this.releaseFlag = false;
		// Makes UpdateJudge run Judge once the refill falls land, which is how chains form.
		this.judgeFlag = true;

		if (specialHinderReleaseList != null) {
			for (int i = 0; i < specialHinderReleaseList.Count; i++) {
				specialHinderReleaseList[i].ReleaseTweenStart();
			}
		}
	}
	
	/// <summary>
	/// Handles one released cell. Release callbacks run first. Then the cell becomes its pending
	/// change type or a random release type. If it is neither, the column above shifts down one
	/// block at a time, with a fall animation for each, and the top gets a new random block.
	/// </summary>
	public void BlockReleaseAndCreate(int idxX, int idxY)
	{
		for (int i = 0; i < blockAttributeList[blocks[idxY, idxX].type].releaseFinishMethodList.Count; i++) {
			blockAttributeList[blocks[idxY, idxX].type].releaseFinishMethodList[i].Send();
		}
		//位置取得タイプの場合は指定したブロックに変わる
		if (blocks[idxY, idxX].changeType != 0) {
			// A pending changeType takes priority and the cell stays in place.
			blocks[idxY, idxX].releaseFlag = false;
			blocks[idxY, idxX].sprite.transform.localEulerAngles = Vector3.zero;
			blocks[idxY, idxX].sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
			blocks[idxY, idxX].SetType(blocks[idxY, idxX].changeType);
			blocks[idxY, idxX].changeType = 0;
			return;
		}
		//消えるときに別のブロックに変化するタイプの場合
		if (blockAttributeList[blocks[idxY, idxX].type].releaseChangeType.Count > 0) {
			// Random.Range with integers excludes the upper bound, so each listed type is equally
			// likely.
			int randomCount = Random.Range(0, blockAttributeList[blocks[idxY, idxX].type].releaseChangeType.Count);
			blocks[idxY, idxX].releaseFlag = false;
			blocks[idxY, idxX].sprite.transform.localEulerAngles = Vector3.zero;
			blocks[idxY, idxX].sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
			blocks[idxY, idxX].SetType(blockAttributeList[blocks[idxY, idxX].type].releaseChangeType[randomCount]);
			return;
		}
		//同色消えでなくなるやつは数える
		if (blockAttributeList[blocks[idxY, idxX].type].sameCheckFlag) {
			// Only matching blocks are counted, by the color they had when released.
			this.colorReleaseCounts[blocks[idxY, idxX].blockColor]++;
		}
		//消えたブロックを作り直す手続き
		Block curBlock = blocks[idxY, idxX];
		//列の上から確認する
		for (int i = idxY - 1; i >= 0; i--) {
			//すり抜けブロックはスルー
			if (blockAttributeList[blocks[i, idxX].type].throughFlag) { continue; }
			//上が透明ブロックじゃないか、スワップ動作中のブロックなら
			//消えたブロックの色を生成する更新
			if (!blockAttributeList[blocks[i, idxX].type].fallFlag || blocks[i, idxX].status == Block.Status.Swap) {
				// A fixed or swapping block above stops the shift: this cell becomes Empty, and
				// gravity in UpdateJudge fills it later.
				curBlock.SetType((int)Type.Empty);
				curBlock.releaseFlag = false;
				curBlock.sprite.transform.localEulerAngles = Vector3.zero;
				curBlock.sprite.transform.localPosition = blocks[i, idxX].blockPos;
				curBlock.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
				return;
			}
			//消えたブロックの上が正常なら入れ替え動作を行う
			this.BlockSwap(curBlock, blocks[i, idxX]);
			//変化開始
			if (curBlock.status == Block.Status.Wait) {
				// Only a transition from Wait is counted, so a cell already falling is not counted
				// twice.
				this.fallTotal++;
			}
			//この状態の時のみ変更が可能
			curBlock.status = Block.Status.Fall;
			// Raises the start height by the rows skipped. Example: with a see-through cell in
			// between, the block comes from 2 rows up and starts 20 units higher with an offset of
			// 10.
			curBlock.blockPosY += this.blockOffsetY * (curBlock.indexY - i);
			curBlock.sprite.transform.localEulerAngles = Vector3.zero;
			curBlock.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
			curBlock.sprite.transform.localPosition = curBlock.blockPos;
			//hideする
			vecTemp = curBlock.hideSprite.transform.localPosition;
			vecTemp = curBlock.blockPos;
			vecTemp.z -= 2;
			curBlock.hideSprite.transform.localPosition = vecTemp;
			curBlock = blocks[i, idxX];
		}
		//一番上まで達したら生成処理
		//変化開始
		if (curBlock.status == Block.Status.Wait) {
			this.fallTotal++;
		}
		//色生成
		curBlock.ChangeBlockColor(Random.Range(0, this.blockColorTotal));
		// The top cell gets a random color and a random type before it starts falling.
		curBlock.TypeRandom();
		//この状態の時のみ変更が可能
		curBlock.status = Block.Status.Fall;
		curBlock.releaseFlag = false;
		// Example: with an offset of 10 and a create height of 180, the new block starts 190 units
		// above its cell.
		curBlock.blockPosY += this.blockOffsetY + this.blockCreateHeight;
		curBlock.sprite.transform.localEulerAngles = Vector3.zero;
		curBlock.sprite.transform.localPosition = curBlock.blockPos;
		curBlock.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
		//hideする
		vecTemp = curBlock.hideSprite.transform.localPosition;
		vecTemp = curBlock.blockPos;
		vecTemp.z -= 2;
		curBlock.hideSprite.transform.localPosition = vecTemp;
		// When the cap allows, the new top block may instead become a clear block of a kind still
		// short of its total, chosen at random.
		if (clearBlockExist < clearBlockExistMax) {
			List<int> clearBlockRandom = new List<int>();
			if (clearBlockATotal > clearBlockAExist) {
				clearBlockRandom.Add(0);
			}
			if (clearBlockBTotal > clearBlockBExist) {
				clearBlockRandom.Add(1);
			}
			if (clearBlockCTotal > clearBlockCExist) {
				clearBlockRandom.Add(2);
			}
			if (clearBlockRandom.Count > 0) {
				int randomNum = clearBlockRandom[Random.Range(0, clearBlockRandom.Count)];
				curBlock.ChangeBlockColor(randomNum);
				curBlock.SetType((int)Type.Clear);
				switch (randomNum) {
				case 0:
					clearBlockAExist++;
					break;
				case 1:
					clearBlockBExist++;
					break;
				case 2:
					clearBlockCExist++;
					break;
				}
			}
			clearBlockExist++;
		}
	}
	#endregion

	#region コンボ
	public int comboCount { get; set; }
	public List<CallMethod> comboFinishCallMethodList;

	void InitCombo()
	{
		comboCount = 0;
	}

	/// <summary>
	/// When a combo is active and everything is idle, it ends the combo, lets each waiting
	/// AutoMoveBlock swap with a random neighbor, and sends the finish callbacks.
	/// </summary>
	void UpdateCombo()
	{
		//コンボを終了するか続くかの判定
		if (comboCount > 0 && fallTotal == 0 && releaseTotal == 0 && swapTotal == 0) {
			comboCount = 0;
			for (int i = 0; i < blockTotalX; i++) {
				for (int j = 0; j < blockTotalY; j++) {
					if (blockAttributeList[blocks[j, i].type].autoMoveFlag && blocks[j, i].status == Block.Status.Wait) {
						// Up to 10 random directions are tried. Edges, busy neighbors and
						// unswappable neighbors are skipped, and the first valid neighbor is
						// swapped.
						for (int k = 0; k < 10; k++) {
							Block block = blocks[j, i];
							Block autoBlock = null;
							switch (Random.Range(0, 4)) {
							case 0:
								if (j > 0) {
									autoBlock = blocks[j-1, i];
								}
								break;
							case 1:
								if (j < blockTotalY - 1) {
									autoBlock = blocks[j+1, i];
								}
								break;
							case 2:
								if (i > 0) {
									autoBlock = blocks[j, i-1];
								}
								break;
							case 3:
								if (i < blockTotalX - 1) {
									autoBlock = blocks[j, i+1];
								}
								break;
							}
							if (autoBlock == null) {
								continue;
							}
							if (autoBlock.status != Block.Status.Wait || !blockAttributeList[autoBlock.type].swapPossible) {
								continue;
							}

							BlockSwap(block, autoBlock);
							block.SwapStart(autoBlock, true);
							autoBlock.SwapStart(block, true);
							break;
						}
					}
				}
			}
			for (int i = 0; i < comboFinishCallMethodList.Count; i++) {
				comboFinishCallMethodList[i].Send();
			}
		}
	}
	#endregion

	#region ヒント消去
	/// <summary>
	/// Hint state: the chosen pair, the idle delay before showing it, and how many blocks were
	/// reset when no move existed.
	/// </summary>
	public UISprite hintMark;
	[HideInInspector]
	public Block hintBlockA;
	[HideInInspector]
	public Block hintBlockB;
	public float hintTime = 3;
	public int resetBlockCount { get; set; }

	private float hintTimer;
	/// <summary>
	/// True when the board must be searched again for a hint; set by any activity, cleared after
	/// one search.
	/// </summary>
	private bool cantSameCheckFlag = true;
	private List<Block> hintBlockAList = new List<Block>();
	private List<Block> hintBlockBList = new List<Block>();

	/// <summary>
	/// Restores the scale of any hinted pair and hides the mark, so a re-Init starts without a
	/// stale hint.
	/// </summary>
	void InitHint() {
		if (hintBlockA != null) {
			hintBlockA.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
			hintBlockB.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
			hintBlockA = null;
			hintBlockB = null;
		}
		if (hintMark.gameObject.activeSelf) {
			hintMark.gameObject.SetActive(false);
		}
		hintTimer = 0;
	}

	/// <summary>
	/// Searches once per idle period for every adjacent pair that SwapSuccess accepts and picks one
	/// at random. If none exists, every Normal block is reset. After hintTime of idling, the pair
	/// pulses and the mark is shown.
	/// </summary>
	void UpdateHint()
	{
		//ヒント判定
		if (fallTotal == 0 && releaseTotal == 0 && swapTotal == 0) {
			if (cantSameCheckFlag) {
				bool flag = false;
				// Vertical pairs are added first, then horizontal pairs; the two lists stay
				// index-aligned.
				for (int i = 1; i < blockTotalY; i++) {
					for (int j = 0; j < blockTotalX; j++) {
						if (SwapSuccess(blocks[i, j], blocks[i-1, j])) {
							hintBlockAList.Add(blocks[i, j]);
							hintBlockBList.Add(blocks[i-1, j]);
							flag = true;
						}
					}
				}
				for (int i = 0; i < blockTotalY; i++) {
					for (int j = 1; j < blockTotalX; j++) {
						if (SwapSuccess(blocks[i, j], blocks[i, j-1])) {
							hintBlockAList.Add(blocks[i, j]);
							hintBlockBList.Add(blocks[i, j-1]);
							flag = true;
						}
					}
				}
				if (flag) {
					int index = Random.Range(0, hintBlockAList.Count);
					hintBlockA = hintBlockAList[index];
					hintBlockB = hintBlockBList[index];
					hintBlockAList.Clear();
					hintBlockBList.Clear();
				} else {
					// With no possible move, every Normal block starts a reset animation and is
					// flagged released, so the next release wave replaces it.
					for (int i = 0; i < blockTotalY; i++) {
						for (int j = 0; j < blockTotalX; j++) {
							if (blocks[i, j].type == (int)Type.Normal) {
								blocks[i, j].ResetTweenStart();
								blocks[i, j].releaseFlag = true;
								resetBlockCount++;
							}
						}
					}
				}
				cantSameCheckFlag = false;
			}
			if (hintBlockA != null) {
				hintTimer += Time.deltaTime;
				if (hintTimer >= hintTime) {
					//四角揺らし
					if (!hintMark.gameObject.activeSelf) {
						hintMark.gameObject.SetActive(true);
						vecTemp = hintMark.transform.localPosition;
						// The mark sits midway between the pair, 10 units nearer the camera on z.
						vecTemp = (hintBlockA.transform.localPosition + hintBlockB.transform.localPosition) / 2;
						vecTemp.z += -10;
						hintMark.transform.localPosition = vecTemp;
						// A pair with equal indexX is vertical, so the mark is not rotated; a
						// horizontal pair rotates it 90 degrees.
						hintMark.transform.localEulerAngles = hintBlockA.indexX - hintBlockB.indexX == 0 ? Vector3.zero : Vector3.forward * 90;
					}
					float curve = Mathf.Sin(catchCurve);
					hintBlockA.sprite.transform.localScale = this.blockBase.sprite.transform.localScale * (1.0f + curve * 0.25f);
					hintBlockB.sprite.transform.localScale = this.blockBase.sprite.transform.localScale * (1.0f + curve * 0.25f);
					// Alpha follows the same sine as the pulse, from 0 to 1.
					hintMark.color = new Color(1, 1, 1, 0.5f + curve * 0.5f);
				}
			}
		} else {
			// Any activity clears the hint and its timer and requests a new search.
			cantSameCheckFlag = true;
			hintTimer = 0;
			if (hintBlockA != null) {
				hintBlockA.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
				hintBlockB.sprite.transform.localScale = this.blockBase.sprite.transform.localScale;
				hintBlockA = null;
				hintBlockB = null;
				if (hintMark.gameObject.activeSelf) {
					hintMark.gameObject.SetActive(false);
				}
			}
		}
	}
	#endregion

	#region ピンチ
	[HideInInspector]
	public bool stopFlag;
	
	/// <summary>
	/// Length of the current slow period and the time left; the gauge shows the ratio of the two.
	/// </summary>
	private float slowTime = 0;
	private float slowTimer = 0;
	private bool showSlowGauge = false;
	public ParticleSystem slowParticle;
	public UISprite slowTimeLogo;
	public GameObject slowGauge;
	public GameObject slowUI;
	private Vector3 defSlowGaugeScale;
	public GameObject Moves5Left;

	private void InitStop()
	{
		stopFlag = false;
	}

	private void InitSlow()
	{
		if (slowUI.activeSelf) {
			slowUI.SetActive(false);
		}
		defSlowGaugeScale = slowGauge.transform.localScale;
	}

	/// <summary>
	/// Counts down with Time.deltaTime, which is scaled by timeScale. Example: a scale of 0.2 over
	/// a time of 2 lasts 10 real seconds. At zero it restores a timeScale of 1 and hides the
	/// effects.
	/// </summary>
	private void UpdateSlow()
	{
		if (slowTimer > 0) {
			slowTimer -= Time.deltaTime;
			if (showSlowGauge) {
				// The logo starts at alpha 4 and loses 3 per scaled second, so it reaches 1 after
				// one second and fades from there.
				slowTimeLogo.color -= new Color(0f, 0f, 0f, 3) * Time.deltaTime;
				// Gauge width is the fraction of time left: 0.5 when half the time remains.
				slowGauge.transform.localScale = new Vector3(slowTimer / slowTime, 1, 1);
			}
			if (slowTimer <= 0) {
				slowTimer = 0;
				slowTimeLogo.color = new Color(1f, 1f, 1f, 0);
				Time.timeScale = 1f;
				slowParticle.Stop();
				if (slowUI.activeSelf) {
					slowUI.SetActive(false);
				}
			}
		}
	}

	public void SlowStart(float timeScale, float time)
	{
		SlowStart(timeScale, time, false);
	}

	/// <summary>
	/// Sets the global Time.timeScale at once and restarts the countdown, replacing any slow period
	/// still running.
	/// </summary>
	public void SlowStart(float timeScale, float time, bool showSlowGauge)
	{
		Time.timeScale = timeScale;
		slowTime = slowTimer = time;
		slowParticle.Play();
		this.showSlowGauge = showSlowGauge;
		if (showSlowGauge) {
			if (!slowUI.activeSelf) {
				slowUI.SetActive(true);
			}
			slowTimeLogo.color = new Color(1f, 1f, 1f, 4);
			slowGauge.transform.localScale = defSlowGaugeScale;
		}
	}

	/// <summary>
	/// Shows the notice and restarts its scale and alpha tweens from the beginning, even if it is
	/// already visible.
	/// </summary>
	public void SetMoves5Left()
	{
		if (!Moves5Left.activeSelf) {
			Moves5Left.SetActive(true);
		}
		Moves5Left.GetComponent<TweenScale>().Reset();
		Moves5Left.GetComponent<TweenAlpha>().Reset();
		Moves5Left.GetComponent<TweenScale>().Play(true);
		Moves5Left.GetComponent<TweenAlpha>().Play(true);
	}

	private void FinishMoves5Left()
	{
		if (Moves5Left.activeSelf) {
			Moves5Left.SetActive(false);
		}
	}
	#endregion
}
