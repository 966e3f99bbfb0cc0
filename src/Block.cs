/*
 * Runs one cell of a grid held by BlockManager in blocks[indexY,indexX], animating its sprite and
 * reporting progress back through counters and flags it shares with the manager and with other
 * blocks. The integer type indexes blockManager.blockAttributeList, and that entry decides the
 * sprite, whether the block may swap or release, and which chain effects it sets off. Update
 * drives per-frame movement by status: Swap ends in SwapFinish, either through an iTween callback
 * or a timer, and Fall ends once the offset reaches zero. SwapFinish compares the partner's type
 * with the attribute lists and may change or release blocks anywhere in the grid. Every release or
 * type change raises releaseTotal, and its end callback raises releaseFinish, while swaps and
 * falls pair swapTotal and fallTotal increments with decrements.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Block : MonoBehaviour
{
	public BlockManager blockManager;
	
	public enum Status{Wait,Swap,Fall,};
	/// <summary>
	/// Column and row of this block in blockManager.blocks, which is indexed [row, column].
	/// </summary>
	[HideInInspector] public int indexX;
	[HideInInspector] public int indexY;
	
	/// <summary>
	/// Shared scratch vector used only inside the blockPos setter.
	/// </summary>
	static Vector3 pos;
	/// <summary>
	/// Settings for one block type; BlockManager.blockAttributeList holds one entry per type, and a
	/// block reads the entry at its own type index.
	/// </summary>
	[System.Serializable]
	public class Attribute
	{
		public List<string> spriteNames=new List<string>();
		public Material explosionMaterial;
		public bool swapPossible=true;
		public bool releasePossible=true;
		public bool clearBlockFlag;
		public bool emptyFlag;
		public bool sideReleaseFlag;
		public bool lineXReleaseFlag;
		public bool lineYReleaseFlag;
		public bool sameColorReleaseFlag;
		public bool sameCheckFlag = true;
		public bool nineReleaseFlag;
		public bool specialCreateCross;
		public int specialCreateSameX = 100;
		public int specialCreateSameY = 100;
		/// <summary>
		/// Read by TypeRandom: a value p other than 0 picks this type with odds 1 in p.
		/// </summary>
		public int autoCreateProbability;
		public string onSpriteName;
		/// <summary>
		/// When this list is empty, finishing a release or type change takes one point of plate
		/// life.
		/// </summary>
		public List<int> releaseChangeType = new List<int>();
		/// <summary>
		/// Blocks of this type below a clear block, at higher indexY, do not stop it from clearing
		/// after a fall.
		/// </summary>
		public bool throughFlag;
		public bool autoRelease;
		public bool autoMoveFlag;
		public bool fallFlag = true;
		/// <summary>
		/// A slow effect runs at the end of a release only when this is above 0.1.
		/// </summary>
		public float slowTime;
		public bool backgroundUse = true;
		public float slowScale = 1;
		/// <summary>
		/// The swapRelease lists below are matched against the partner's type in SwapFinish, and
		/// each matching entry runs its effect once.
		/// </summary>
		public List<int> swapPossibleTypeList = new List<int>();
		public bool swapReleaseFlag;
		public bool swapPossibleAllFlag;
		public List<int> swapReleaseTypeCrossReleaseList = new List<int>();
		public List<int> swapReleaseTypeNineCrossReleaseList = new List<int>();
		public List<int> swapReleaseTypeNineBombList = new List<int>();
		public List<int> swapReleaseTypeSameColorList=new List<int>();
		public List<int> swapReleaseTypeSameColorLineReleaseList=new List<int>();
		public List<int> swapReleaseTypeDoubleSameColorReleaseList=new List<int>();
		public List<int> swapReleaseTypeAllReleaseList = new List<int>();
		public List<int> specialBlockToHinderList = new List<int>();
		public List<Material> particleMaterialList = new List<Material>();
		public List<Material> bonusParticleMaterialList = new List<Material>();
		public List<Material> bigParticleMaterialList = new List<Material>();
		public List<CallMethod> releaseTweenStartMethodList = new List<CallMethod>();
		public List<CallMethod> releaseFinishMethodList = new List<CallMethod>();
	}
	
	/// <summary>
	/// Backing field for status, set only through the property so the tween-stopping rule in its
	/// setter applies.
	/// </summary>
	Status statusValue;
	
	[HideInInspector] public bool swapSuccess;
	/// <summary>
	/// Advances on every frame in Swap status but is read only by the failed-swap bounce, and
	/// SwapFinish resets it.
	/// </summary>
	[HideInInspector] public float swapTimer;
	[HideInInspector] public Block swapBlock;
	
	/// <summary>
	/// Fall speed built up by gravity each frame, and set back to zero on landing.
	/// </summary>
	float posMoveY;
	
	/// <summary>
	/// Set when a release or type change begins and blocks any second one, and ResetTweenEnd clears
	/// it.
	/// </summary>
	[HideInInspector] public bool releaseFlag;
	
	public TimeGauge timeGauge;
	
	[HideInInspector] public bool xReleaseFlag;
	
	[HideInInspector] public int type;
	public UISprite sprite;
	[HideInInspector] public int blockColor;
	[HideInInspector] public int changeType;
	public GameObject background;
	public UISprite hideSprite;
	public ParticleSystem particle;
	public ParticleSystem bonusParticle;
	public ParticleSystem bigParticle;
	public UISprite plateSprite;
	public ParticleSystem plateExplosion;
	public int changeTypeTemp{get;set;}

	void Start ()
	{
		InitMove();
		
		InitRelease();

		InitPlate();
	}
	
	void Update ()
	{
		UpdateMove();
		
		UpdateParticle();
	}
	
	public Status status
	{
		set
		{
			// Assigning any status other than Swap cancels every iTween on the sprite, so a swap
			// move tween lives only while the block stays in Swap.
			if(value!=Status.Swap)iTween.Stop(sprite.gameObject);
			
			statusValue=value;
		}
		get
		{
			return statusValue;
		}
	}
	
	Vector3 blockPosValue = Vector3.zero;
	/// <summary>
	/// Offset of the sprite from the block's own transform, where zero means resting in its cell;
	/// the hide sprite follows at the same spot, 2 units lower in z.
	/// </summary>
	public Vector3 blockPos
	{
		set
		{
			blockPosValue=value;
			sprite.transform.localPosition=blockPosValue;
			
			pos=hideSprite.transform.localPosition;
			pos=blockPos;
			pos.z-=2;
			hideSprite.transform.localPosition=pos;
		}
		get
		{
			return blockPosValue;
		}
	}
	/// <summary>
	/// The single-axis setters write one component and then pass through blockPos, so the sprite
	/// and hide sprite move with them.
	/// </summary>
	public float blockPosX
	{
		set
		{
			blockPosValue.x=value;
			blockPos=blockPosValue;
		}
		get
		{
			return blockPosValue.x;
		}
	}
	public float blockPosY
	{
		set
		{
			blockPosValue.y=value;
			blockPos=blockPosValue;
		}
		get
		{
			return blockPosValue.y;
		}
	}
	public float blockPosZ
	{
		set
		{
			blockPosValue.z=value;
			blockPos=blockPosValue;
		}
		get
		{
			return blockPosValue.z;
		}
	}
	
	Hashtable tweenSwapTable = new Hashtable();
	/// <summary>
	/// Built once at Start: the tween moves the sprite to local (0,0), back into its own cell, and
	/// calls SwapFinish when done. The time is the swapTime value read at that moment.
	/// </summary>
	void InitMove ()
	{
		tweenSwapTable.Add("x",0);
		tweenSwapTable.Add("y",0);
		tweenSwapTable.Add("time",blockManager.swapTime);
		tweenSwapTable.Add("islocal",true);
		tweenSwapTable.Add("easetype",iTween.EaseType.easeInOutCubic);
		tweenSwapTable.Add("oncomplete","SwapFinish");
		tweenSwapTable.Add("oncompletetarget",gameObject);
	}
	void UpdateMove ()
	{
		switch (status)
		{
			case Status.Swap:
			swapTimer+=Time.smoothDeltaTime;
			
			if(swapSuccess)
			{
				// In a successful swap iTween moves the sprite, and this copies its position back
				// into blockPos so the hide sprite follows.
				blockPos=sprite.transform.localPosition;
			}
			else
			{
				// The swap fails as a bounce: journey rises from 0 to 1 by swapTime and falls back
				// to 0 by twice swapTime. With swapTime 0.2, the sprite reaches the partner's cell
				// at 0.2s and is home at 0.4s, when SwapFinish runs.
				float journey=Mathf.Sin(swapTimer*Mathf.PI/(blockManager.swapTime*2));
				blockPosX=(swapBlock.transform.localPosition.x-transform.localPosition.x)*journey;
				blockPosY=(swapBlock.transform.localPosition.y-transform.localPosition.y)*journey;
				
				if(swapTimer>=blockManager.swapTime*2)SwapFinish();
			}
			break;

			case Status.Fall:
			// Simple Euler step: gravity adds to the speed, then the speed moves the offset.
			posMoveY+=blockManager.gravity*Time.smoothDeltaTime;
			blockPosY+=posMoveY*Time.smoothDeltaTime;
			
			// The block at indexY+1 in the same column is compared by offset, so this block never
			// drops below that block's offset and cannot pass through it.
			if(indexY<blockManager.blockTotalY-1)
			{
				if(blockManager.blocks[indexY+1,indexX].blockPos.y>blockPos.y)
				{
					blockPosY=blockManager.blocks[indexY+1,indexX].blockPos.y;
				}
			}
			
			sprite.transform.localScale=blockManager.blockBase.sprite.transform.localScale;
			sprite.transform.localEulerAngles=Vector3.zero;
			sprite.transform.localPosition=blockPos;
			
			// Landing: the offset snaps to zero, the manager's fall count drops, and judgeFlag
			// asks the manager to look for matches again.
			if(blockPos.y<=0)
			{
				posMoveY=0;
				blockPosY=0;
				
				blockManager.fallTotal--;
				blockManager.judgeFlag=true;
				status=Status.Wait;
				
				if(!SaveData.instance.data.muteFlag&&!blockManager.fallFinishSound.isPlaying)blockManager.fallFinishSound.Play();
				
				// A clear block clears only when every block at higher indexY in its column has
				// throughFlag; on the last row the loop is empty, so it clears.
				if(blockManager.blockAttributeList[type].clearBlockFlag)
				{
					bool clearFlag=true;
					for(int i=indexY+1;i<blockManager.blockTotalY;i++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[i,indexX].type].throughFlag)
						{
							continue;
						}
						clearFlag=false;
						break;
					}
					if(clearFlag)ClearBlockTweenStart();
				}


			}
			break;
		}
	}
	public void SwapStart (Block swapBlock, bool swapSuccess)
	{
		SwapStart(swapBlock,swapSuccess,iTween.EaseType.easeInOutCubic);
	}
	/// <summary>
	/// Starts the sprite drawn at the partner's cell. A successful swap tweens it home with the
	/// given ease, and a failed one resets the offset and lets UpdateMove bounce it toward the
	/// partner and back. Each call raises swapTotal, and SwapFinish lowers it again.
	/// </summary>
	public void SwapStart (Block swapBlock, bool swapSuccess, iTween.EaseType easeType)
	{
		status=Status.Swap;
		this.swapSuccess=swapSuccess;
		this.swapBlock=swapBlock;
		
		sprite.transform.localPosition=swapBlock.transform.localPosition-transform.localPosition;
		
		blockManager.swapTotal++;
		
		if(swapSuccess)
		{
			tweenSwapTable.Remove("easetype");
			tweenSwapTable.Add("easetype",easeType);
			iTween.MoveTo(sprite.gameObject,tweenSwapTable);
		}
		else
		{
			blockPosX=0;
			blockPosY=0;
		}
	}
	
	public void SwapFinish ()
	{
		// Status goes back to Wait before the combo checks below, because ReleaseTweenStart and
		// TypeChangeTweenStart do nothing for a block that is not waiting.
		status=Status.Wait;
		swapTimer=0;
		blockPos=Vector3.zero;
		blockManager.judgeFlag=true;
		blockManager.swapTotal--;
		
		sprite.transform.localScale=blockManager.blockBase.sprite.transform.localScale;
		sprite.transform.localEulerAngles=Vector3.zero;
		sprite.transform.localPosition=blockPos;
		
		// Each combo loop below looks for the partner's type in one list of this type's attribute
		// entry.
		for(int i=0;i<blockManager.blockAttributeList[type].swapReleaseTypeSameColorLineReleaseList.Count;i++)
		{
			if(blockManager.blockAttributeList[type].swapReleaseTypeSameColorLineReleaseList[i]==swapBlock.type)
			{
				blockManager.SlowStart(0.4f,1f);
				TypeChangeTweenStart(15,false);
				for(int j=0;j<blockManager.blockTotalY;j++)
				{
					for(int k=0;k<blockManager.blockTotalX;k++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[j,k].type].sameCheckFlag
						&&blockManager.blocks[j,k].blockColor==swapBlock.blockColor)
						{
							// Random.Range with ints leaves out the upper bound, so each matching
							// block gets type 7 or 8 with even odds.
							if(Random.Range(0,2)==0)blockManager.blocks[j,k].TypeChangeTweenStart(7,false);
							else blockManager.blocks[j,k].TypeChangeTweenStart(8,false);
						}
					}
				}
			}
		}
		
		for(int i=0;i<blockManager.blockAttributeList[type].swapReleaseTypeDoubleSameColorReleaseList.Count;i++)
		{
			if(blockManager.blockAttributeList[type].swapReleaseTypeDoubleSameColorReleaseList[i]==swapBlock.type)
			{
				blockManager.SlowStart(0.4f,1f);
				swapBlock.TypeChangeTweenStart(15,false);
				TypeChangeTweenStart(2,false);
				for(int j=0;j<blockManager.blockTotalY;j++)
				{
					for(int k=0;k<blockManager.blockTotalX;k++)
					{
						if(blockManager.blockAttributeList[blockManager.blocks[j,k].type].sameCheckFlag
						&&blockManager.blocks[j,k].blockColor==swapBlock.blockColor)
						{
							blockManager.blocks[j,k].ReleaseTweenStart();
						}
					}
				}
				Debug.LogError(string.Empty);
			}
		}
		
		for(int i=0;i<blockManager.blockAttributeList[type].swapReleaseTypeCrossReleaseList.Count;i++)
		{
			if(blockManager.blockAttributeList[type].swapReleaseTypeCrossReleaseList[i]==swapBlock.type)
			{
				// swapBlockPrev and catchBlockPrev come from the manager, not from this block's
				// own swapBlock.
				blockManager.swapBlockPrev.TypeChangeTweenStart(10,false);
				blockManager.catchBlockPrev.TypeChangeTweenStart(10,false);
			}
		}
		
		for(int i=0;i<blockManager.blockAttributeList[type].swapReleaseTypeNineCrossReleaseList.Count;i++)
		{
			if(blockManager.blockAttributeList[type].swapReleaseTypeNineCrossReleaseList[i]==swapBlock.type)
			{
				// 3x3 area around swapBlockPrev, with cells outside the grid skipped, so a corner
				// gives 4 cells and an edge gives 6.
				for(int j=0;j<3;j++)
				{
					int y=blockManager.swapBlockPrev.indexY-1+j;
					if(y<0||y>=blockManager.blockTotalY)continue;
					for(int k=0;k<3;k++)
					{
						int x=blockManager.swapBlockPrev.indexX-1+k;
						if(x<0||x>=blockManager.blockTotalX)continue;
						
						blockManager.blocks[y,x].TypeChangeTweenStart(10,false);
					}
				}
			}
		}
		
		for(int i=0;i<blockManager.blockAttributeList[type].swapReleaseTypeNineBombList.Count;i++)
		{
			if(blockManager.blockAttributeList[type].swapReleaseTypeNineBombList[i]==swapBlock.type)
			{
				for(int j=0;j<3;j++)
				{
					int y=blockManager.swapBlockPrev.indexY-1+j;
					if(y<0||y>=blockManager.blockTotalY)continue;
					for(int k=0;k<3;k++)
					{
						int x=blockManager.swapBlockPrev.indexX-1+k;
						if(x<0||x>=blockManager.blockTotalX)continue;
						
						blockManager.blocks[y,x].TypeChangeTweenStart(3,false);
						// The color changes at once, even for a block whose type change was only
						// stored in changeTypeTemp because it was busy.
						blockManager.blocks[y,x].ChangeBlockColor(swapBlock.blockColor);
					}
				}
			}
		}
		
		for(int i=0;i<blockManager.blockAttributeList[type].swapReleaseTypeAllReleaseList.Count;i++)
		{
			if(blockManager.blockAttributeList[type].swapReleaseTypeAllReleaseList[i]==swapBlock.type)
			{
				blockManager.SlowStart(0.2f,0.8f);
				
				for(int j=0;j<blockManager.blockTotalY;j++)
				{
					for(int k=0;k<blockManager.blockTotalX;k++)
					{
						blockManager.blocks[j,k].TypeChangeTweenStart(2,false);
					}
				}
			}
		}
		
		for(int i=0;i<blockManager.blockAttributeList[type].swapReleaseTypeSameColorList.Count;i++)
		{
			if(blockManager.blockAttributeList[type].swapReleaseTypeSameColorList[i]==swapBlock.type)
			{
				// For this type SpecialRelease takes its color from swapBlock, so this clears
				// every block with the partner's color.
				ReleaseTweenStart();
			}
		}
		
		if(blockManager.blockAttributeList[type].swapReleaseFlag)
		{
			ReleaseTweenStart();
		}
		
		if(indexY==blockManager.blockTotalY-1&&blockManager.blockAttributeList[type].clearBlockFlag)
		{
			ClearBlockTweenStart();
		}
		
		//emptyFlag
		if(blockManager.blockAttributeList[type].emptyFlag)
		{
			blockManager.BlockReleaseAndCreate(indexX,indexY);
		}
	}
	void InitRelease ()
	{
		// Release tween: the sprite shrinks to a local scale of 0.5 and spins to a random z angle,
		// and ReleaseTweenEnd runs when the scale tween ends.
		tweenScaletable.Add("x",0.5f);
		tweenScaletable.Add("y",0.5f);
		tweenScaletable.Add("islocal",true);
		tweenScaletable.Add("easetype",iTween.EaseType.easeInOutCubic);
		tweenScaletable.Add("oncomplete","ReleaseTweenEnd");
		tweenScaletable.Add("oncompletetarget",gameObject);
		
		tweenRotatetable.Add("z",Random.Range(-180,180));
		tweenRotatetable.Add("easetype",iTween.EaseType.easeInOutCubic);
		tweenRotatetable.Add("islocal",true);
	}
	Hashtable tweenScaletable = new Hashtable();
	Hashtable tweenRotatetable = new Hashtable();
	public void ReleaseTweenStart ()
	{
		// Three guards: a block already releasing or changing type, a type that cannot release,
		// and a block that is not waiting are all skipped.
		if(releaseFlag||!blockManager.blockAttributeList[type].releasePossible||status!=Status.Wait)return;
		
		// releaseFlag is set before SpecialRelease, so when a line or area chain comes back to
		// this block, its guard stops endless recursion.
		releaseFlag=true;
		blockManager.releaseFlag=true;
		blockManager.releaseTotal++;
		
		// The time is refreshed on every call, since blockReleaseTime is read now and not at
		// Start.
		tweenScaletable.Remove("time");
		tweenScaletable.Add("time",blockManager.blockReleaseTime);

		iTween.ScaleTo(sprite.gameObject,tweenScaletable);
		
		tweenRotatetable.Remove("z");
		tweenRotatetable.Remove("time");
		tweenRotatetable.Add("z",Random.Range(-180,180));
		tweenRotatetable.Add("time",blockManager.blockReleaseTime);
		iTween.RotateTo(sprite.gameObject,tweenRotatetable);
		
		for(int i=0;i<blockManager.blockAttributeList[type].releaseTweenStartMethodList.Count;i++)
		{
			blockManager.blockAttributeList[type].releaseTweenStartMethodList[i].Send();
		}
		
		SpecialRelease();
		

	}
	
	void ReleaseTweenEnd ()
	{
		blockManager.releaseFinish++;

		// A block losing plate life here is paired with a release counted in releaseFinish.
		if(blockManager.blockAttributeList[type].releaseChangeType.Count==0)
		{
			AddPlateLife(-1);
		}
		
		if(blockManager.blockAttributeList[type].slowTime>0.1f)
		{
			blockManager.SlowStart(blockManager.blockAttributeList[type].slowScale,blockManager.blockAttributeList[type].slowTime,true);
		}
		
		// Every block on the grid whose type is in specialBlockToHinderList loses its particle
		// flag and changes to type 13, and a short slow effect runs if at least one was found.
		if(blockManager.blockAttributeList[type].specialBlockToHinderList.Count>0)
		{
			bool heavyFlag=false;
			for(int i=0;i<blockManager.blockTotalY;i++)
			{
				for(int j=0;j<blockManager.blockTotalX;j++)
				{
					for(int k=0;k<blockManager.blockAttributeList[type].specialBlockToHinderList.Count;k++)
					{
						if(blockManager.blocks[i,j].type==blockManager.blockAttributeList[type].specialBlockToHinderList[k])
						{
							blockManager.blocks[i,j].particleFlag=false;
							blockManager.blocks[i,j].TypeChangeTweenStart(13,false);
							heavyFlag=true;
						}
					}
				}
			}
			if(heavyFlag)blockManager.SlowStart(0.2f,0.4f);
		}
	}
	/// <summary>
	/// Chain effects of a release, chosen by this type's flags. Neighbours are released with
	/// ReleaseTweenStart, so each one may run its own SpecialRelease in turn.
	/// </summary>
	private void SpecialRelease ()
	{
		//lineXReleaseFlag
		if(blockManager.blockAttributeList[type].lineXReleaseFlag)
		{
			for(int i=0;i<blockManager.blockTotalX;i++)
			{
				blockManager.blocks[indexY,i].ReleaseTweenStart();
			}
		}
		
		//lineYReleaseFlag
		if(blockManager.blockAttributeList[type].lineYReleaseFlag)
		{
			for(int i=0;i<blockManager.blockTotalY;i++)
			{
				blockManager.blocks[i,indexX].ReleaseTweenStart();
			}
		}
		
		//sameColorReleaseFlag
		if(blockManager.blockAttributeList[type].sameColorReleaseFlag)
		{
			for(int i=0;i<blockManager.blockTotalY;i++)
			{
				for(int j=0;j<blockManager.blockTotalX;j++)
				{
					if(blockManager.blocks[i,j].blockColor==blockColor
					&&blockManager.blockAttributeList[blockManager.blocks[i,j].type].sameCheckFlag)
					{
						blockManager.blocks[i,j].ReleaseTweenStart();
					}
				}
			}
		}
		
		//sameColorReleaseFlag2
		if(blockManager.blockAttributeList[type].swapReleaseTypeSameColorList.Count>0)
		{
			// With no partner stored, the block falls back to its own color.
			if(swapBlock==null)
			{
				swapBlock=this;
			}
			for(int i=0;i<blockManager.blockTotalY;i++)
			{
				for(int j=0;j<blockManager.blockTotalX;j++)
				{
					if(blockManager.blocks[i,j].blockColor==swapBlock.blockColor
					&&blockManager.blockAttributeList[blockManager.blocks[i,j].type].sameCheckFlag)
					{
						blockManager.blocks[i,j].ReleaseTweenStart();
					}
				}
			}
		}
		
		//nineReleaseFlag
		if(blockManager.blockAttributeList[type].nineReleaseFlag)
		{
			for(int i=indexY-1;i<=indexY+1;i++)
			{
				if(i<0||i>=blockManager.blockTotalY)continue;
				
				for(int j=indexX-1;j<=indexX+1;j++)
				{
					if(j<0||j>=blockManager.blockTotalX)continue;
					
					blockManager.blocks[i,j].ReleaseTweenStart();
				}
			}
		}
	}
	/// <summary>
	/// Scales the sprite to twice the base scale and throws it to local (-300,300,-100). fallTotal
	/// stays raised until ClearBlockTweenEnd, so the manager sees the board as busy.
	/// </summary>
	public void ClearBlockTweenStart ()
	{
		Hashtable tweenTable = new Hashtable();
		tweenTable.Add("x",blockManager.blockBase.sprite.transform.localScale.x*2);
		tweenTable.Add("y",blockManager.blockBase.sprite.transform.localScale.y*2);
		tweenTable.Add("time",0.6f);
		tweenTable.Add("islocal",true);
		tweenTable.Add("easetype",iTween.EaseType.linear);
		tweenTable.Add("oncompletetarget",gameObject);
		iTween.ScaleTo(sprite.gameObject,tweenTable);

		tweenTable = new Hashtable();
		tweenTable.Add("x",-300);
		tweenTable.Add("y",300);
		tweenTable.Add("z",-100);
		tweenTable.Add("time",1f);
		tweenTable.Add("islocal",true);
		tweenTable.Add("easetype",iTween.EaseType.easeInBack);
		tweenTable.Add("oncomplete","ClearBlockTweenEnd");
		tweenTable.Add("oncompletetarget",gameObject);
		iTween.MoveTo(sprite.gameObject,tweenTable);
		
		blockManager.fallTotal++;
	}
	public void ClearBlockTweenEnd ()
	{
		// Colors 0 to 2 have their own clear counters, and any other color lowers only
		// clearBlockExist.
		switch(blockColor)
		{
			case 0: blockManager.clearBlockATotal--;blockManager.clearBlockAExist--;break;
			case 1: blockManager.clearBlockBTotal--;blockManager.clearBlockBExist--;break;
			case 2: blockManager.clearBlockCTotal--;blockManager.clearBlockCExist--;break;
		}
		blockManager.clearBlockExist--;
		blockManager.BlockReleaseAndCreate(indexX,indexY);
		blockManager.fallTotal--;
	}
	
	/// <summary>
	/// With no sprite names, the sprite turns fully transparent. A color past the end of the list
	/// shows the first name but is still stored: with 3 names and color 5, names[0] is shown and
	/// blockColor is 5.
	/// </summary>
	public void ChangeBlockColor(int color)
	{
		blockColor = color;
		if(blockManager.blockAttributeList[type].spriteNames.Count == 0)
			sprite.color = Color.white * 0;
		else if(blockManager.blockAttributeList[type].spriteNames.Count>color)
		{
			sprite.spriteName = blockManager.blockAttributeList[type].spriteNames[color];
			sprite.color = Color.white * 1f;
		}		
		else
		{
			sprite.spriteName = blockManager.blockAttributeList[type].spriteNames[0];
			sprite.color = Color.white * 1f;
		}
	}
	
	public void SetType(int type)
	{
		SetType(type,true);
	}
	
	public void SetType(int type,bool spriteChangeFlag)
	{
		this.type = type;
		// The color resets to 0 when the new type has no sprite for it, so a type with no sprite
		// names always ends at 0.
		if(blockManager.blockAttributeList[type].spriteNames.Count<=blockColor)blockColor=0;
		if(spriteChangeFlag)
		{
			ChangeBlockColor(blockColor);
			if(blockManager.blockAttributeList[type].bonusParticleMaterialList.Count>0)
			{
				// The bonus material is swapped only when a material exists for this color, but
				// the bonus particle plays whenever the list has any entry.
				if(blockManager.blockAttributeList[type].bonusParticleMaterialList.Count>blockColor)
				{
					bonusParticle.renderer.material=blockManager.blockAttributeList[type].bonusParticleMaterialList[blockColor];
				}
				bonusParticle.Play();
			}
			else
			{
				bonusParticle.Stop();
			}
			
			if(!string.IsNullOrEmpty(blockManager.blockAttributeList[type].onSpriteName))
			{
				// The hide sprite is shown only for types with onSpriteName, and active state and
				// sprite name change only when they differ.
				if(!hideSprite.gameObject.activeSelf)
				{
					hideSprite.gameObject.SetActive(true);
				}
				if(hideSprite.spriteName!=blockManager.blockAttributeList[type].onSpriteName)
				{
					hideSprite.spriteName=blockManager.blockAttributeList[type].onSpriteName;
				}
			}
			else if(hideSprite.gameObject.activeSelf)
			{
				hideSprite.gameObject.SetActive(false);
			}
			if(background.activeSelf!=blockManager.blockAttributeList[type].backgroundUse)
			{
				background.SetActive(blockManager.blockAttributeList[type].backgroundUse);
			}
		}
	}
	/// <summary>
	/// Starts at type 0, then gives each type with p not 0 a 1-in-p draw. A later passing type
	/// overrides an earlier one: with type 4 at p=5 and type 6 at p=2, type 6 wins half the time
	/// whatever type 4 rolls.
	/// </summary>
	public void TypeRandom ()
	{
		SetType(0);
		for(int i=0;i<blockManager.blockAttributeList.Count;i++)
		{
			if(blockManager.blockAttributeList[i].autoCreateProbability!=0
			&&Random.Range(0,blockManager.blockAttributeList[i].autoCreateProbability)==0)
			{
				SetType(i);
			}
		}
	}

	public void TypeChangeTweenStart (int changeType)
	{
		TypeChangeTweenStart(changeType,true);
	}
	/// <summary>
	/// A busy block stores the requested type in changeTypeTemp and returns, and a start that goes
	/// ahead clears it to 0. The type itself is not applied here; only changeType is recorded.
	/// SwapFinish passes false so that the changed blocks do not set off their own chain effects.
	/// </summary>
	public void TypeChangeTweenStart (int changeType,bool specialReleaseFlag)
	{
		if(releaseFlag||!blockManager.blockAttributeList[type].releasePossible||status!=Status.Wait)
		{
			changeTypeTemp=changeType;
			return;
		}
		else changeTypeTemp=0;
		
		this.changeType=changeType;
		
		releaseFlag=true;
		blockManager.releaseFlag=true;
		blockManager.releaseTotal++;
		
		// This stops tweens on the block's own object, not on its sprite.
		iTween.Stop(gameObject);

		Hashtable tweenTable = new Hashtable();
		tweenTable.Add("x",blockManager.blockBase.sprite.transform.localScale.x*1.5f);
		tweenTable.Add("y",blockManager.blockBase.sprite.transform.localScale.y*1.5f);
		tweenTable.Add("time",blockManager.blockReleaseTime);
		tweenTable.Add("islocal",true);
		tweenTable.Add("easetype",iTween.EaseType.easeInOutCubic);
		tweenTable.Add("oncomplete","TypeChangeTweenEnd");
		tweenTable.Add("oncompletetarget",gameObject);
		// ScaleFrom starts the sprite at 1.5 times the base scale and shrinks it back to its
		// current scale.
		iTween.ScaleFrom(sprite.gameObject,tweenTable);
		
		if(specialReleaseFlag)SpecialRelease();
	}

	void TypeChangeTweenEnd ()
	{
		blockManager.releaseFinish++;
		
		if(blockManager.blockAttributeList[type].releaseChangeType.Count==0)
		{
			AddPlateLife(-1);
		}
	}

	/// <summary>
	/// Shrinks the sprite to 0.01 over 2 seconds while it spins, and the spin ends 0.2 seconds
	/// sooner.
	/// </summary>
	public void ResetTweenStart ()
	{
		float resetTime=2;
		Hashtable tweenTable = new Hashtable();
		tweenTable.Add("x",0.01f);
		tweenTable.Add("y",0.01f);
		tweenTable.Add("time",resetTime);
		tweenTable.Add("islocal",true);
		tweenTable.Add("easetype",iTween.EaseType.easeInOutCubic);
		tweenTable.Add("oncomplete","ResetTweenEnd");
		tweenTable.Add("oncompletetarget",gameObject);
		iTween.ScaleTo(sprite.gameObject,tweenTable);

		tweenTable = new Hashtable();
		tweenTable.Add("z",Random.Range(-180,180));
		tweenTable.Add("time",resetTime-0.2f);
		tweenTable.Add("easetype",iTween.EaseType.easeInOutCubic);
		tweenTable.Add("islocal",true);
		iTween.RotateTo(sprite.gameObject,tweenTable);
	}
	void ResetTweenEnd ()
	{
		blockManager.resetBlockCount--;
		releaseFlag=false;
		sprite.transform.localScale=blockManager.blockBase.sprite.transform.localScale;
		sprite.transform.localEulerAngles=blockManager.blockBase.sprite.transform.localEulerAngles;
		particle.Play();
		
		// Only the block whose callback brings resetBlockCount to zero rebuilds the grid and
		// starts falling, adding one to fallTotal.
		if(blockManager.resetBlockCount==0)
		{
			blockManager.CreateBlocks();
			status=Status.Fall;
			blockManager.fallTotal++;
		}
	}
	
	bool particleFlagValue = true;
	/// <summary>
	/// Turned off for blocks changed to type 13 at the end of a release.
	/// </summary>
	public bool particleFlag
	{
		set{particleFlagValue=value;}
		get{return particleFlagValue;}
	}
	void UpdateParticle ()
	{
		// The material is swapped only while the particle is stopped, so the next play uses the
		// current color's material.
		if(particle.isStopped)
		{
			particle.renderer.material=blockManager.particleMaterials[blockColor];
		}
	}

	/// <summary>
	/// Starts at 0, and InitPlate hides the plate for a block with no life.
	/// </summary>
	public int plateLife{private set;get;}
	void InitPlate ()
	{
		if(plateLife<=0&&plateSprite!=null&&plateSprite.gameObject.activeSelf)
		{
			plateSprite.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Adds to the plate life and keeps it at least 0. Going from positive to 0 lowers plateTotal
	/// and plays the explosion if the plate was visible, and going from 0 to positive shows the
	/// plate. Example: life 1 with -1 gives 0 and an explosion, and life 0 with -1 stays 0.
	/// </summary>
	public void AddPlateLife (int point)
	{
		if(plateSprite==null)return;

		if(plateLife>0)
		{
			plateLife+=point;
			
			if(plateLife<=0)
			{
				blockManager.plateTotal--;
				if(plateSprite.gameObject.activeSelf)
				{
					plateSprite.gameObject.SetActive(false);
					plateExplosion.renderer.material=blockManager.plateExplosionMaterial;
					plateExplosion.Play();
				}
			}
		}
		else
		{
			plateLife+=point;
			if(plateLife>0&&!plateSprite.gameObject.activeSelf)
			{
				plateSprite.gameObject.SetActive(true);
			}
		}
		if(plateLife<0)plateLife=0;
		
		UpdatePlateSprite();
	}
	/// <summary>
	/// Sets the life directly: it shows or hides the plate like AddPlateLife, but never touches
	/// plateTotal or plays the explosion.
	/// </summary>
	public void SetPlateLife (int point)
	{
		if(plateSprite==null)return;

		if(plateLife>0)
		{
			plateLife=point;
			
			if(plateLife<=0)
			{
				if(plateSprite.gameObject.activeSelf)
				{
					plateSprite.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			plateLife=point;
			if(plateLife>0&&!plateSprite.gameObject.activeSelf)
			{
				plateSprite.gameObject.SetActive(true);
			}
		}
		if(plateLife<0)plateLife=0;
		
		UpdatePlateSprite();
	}

	void UpdatePlateSprite ()
	{
		switch(plateLife)
		{
			case 0:plateSprite.color=new Color(1,1,1,0);break;
			
			// A life of N shows plateSpriteNames[N-1], so N must not be larger than the number of
			// names, and makes the plate opaque again. At 0 the plate is made transparent instead.
			default: plateSprite.color=new Color(1,1,1,1);plateSprite.spriteName=blockManager.plateSpriteNames[plateLife-1];break;
		}
	}
}
