/*
 * Owns the monster list as the single scene instance: its first Init copies saved attributes into
 * each Monster by list position, then rebuilds the save list from those same objects so later
 * changes reach SaveData. It also holds the shared UI and effects the monsters use, the touch mode
 * set from buttons by enum name, a pool of touch particle effects, and totals over the saved
 * monsters. Start shows the first tutorial text once, while tutorialCount is 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// モンスター管理
/// </summary>
public class MonsterManager : MonoBehaviour
{
	public enum TouchMode
	{
		Infomation,
		Energy,
		Total
	}

	public static MonsterManager instance
	{
		private set;
		get;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public bool initCompletion{ get; private set; }

	public List<Monster> monsters;
	public ParticleSystem touchEffect;
	public ParticleSystem levelUpEffect;
	public MonsterInfoWindow infoWindow;
	List<ParticleSystem> touchEffects = new List<ParticleSystem>();
	public UISprite LevelUpLogo;

	public MessageWindow infomationWindow;
	public TouchMode touchMode;
	public BuyButton energyBuyButton;
	/// <summary>
	/// ショップで買うSoulの数
	/// </summary>
	public int buyEnergyPoint;
	public MessageWindow shopWindow;

	/// <summary>
	/// A second manager removes only this component, leaving the first as instance.
	/// </summary>
	void Awake()
	{
		// 既にインスタンスがあれば破棄
		if(instance != null)
		{
			Destroy(this);
			return;
		}
		
		instance = this;
	}
	
	void Start()
	{
		Init();

		// チュートリアルの案内画面がアニメーションしながら表示する為のテキストだけ渡してあって、Openして
		if(SaveData.instance.data.tutorialCount == 0)
		{
			SaveData.instance.data.tutorialCount++;
			infomationWindow.textMesh.maxLineCount = 5;
			infomationWindow.text = Global.country == "JP" ? 
				"ドラゴンライフはパズルを楽しみながら\nドラゴンを育てるゲームです\n卵をタッチしてSoulを与えてみましょう" : 
				"Dragon Life is a game grow dragon\nwhile enjoying the puzzle\nLet's give the Soul by touching the egg";
			infomationWindow.openFlag = true;
		}
	}
	
	public void Init()
	{
		if(initCompletion)
			return;
		initCompletion = true;

		InitMonsters();
	}
	
	void Update()
	{
		UpdateMonsters();
	}

	/// <summary>
	/// Monsters beyond the saved count keep their scene values; the new list has one entry per
	/// monster, in list order.
	/// </summary>
	void InitMonsters()
	{
		// 保存しているステータスをモンスターに送ってから初期化
		if(SaveData.instance.data.monsters != null)
		{
			for(int i = 0; i < SaveData.instance.data.monsters.Count; i++)
				monsters[i].attribute = SaveData.instance.data.monsters[i];
		}
		SaveData.instance.data.monsters = new List<Monster.Attribute>();
		for(int i = 0; i < monsters.Count; i++)
		{
			SaveData.instance.data.monsters.Add(monsters[i].attribute);
			// Monster.Init returns early for the monster whose own Init started this call.
			monsters[i].Init();
		}
	}

	void UpdateMonsters()
	{
		// The level-up logo, set to alpha 1, fades out over about 3.3 seconds.
		if(0 < LevelUpLogo.alpha)
			LevelUpLogo.alpha -= Time.deltaTime * 0.3f;
	}
	
	/// <summary>
	/// ドラゴンライフでSaveDataのドラゴンモンスターの更新
	/// </summary>
	/// <param name="commitFlag">Trueならそのままファイルを書き込む</param>
	public void SaveMonsters(bool commitFlag)
	{
		SaveData.instance.data.monsters = new List<Monster.Attribute>();
		for(int i = 0; i < monsters.Count; i++)
			SaveData.instance.data.monsters.Add(monsters[i].attribute);
		if(commitFlag)
			SaveData.instance.Save();
	}
	
	void BuySuccessEnergy()
	{
		SaveData.instance.data.energyPoint += buyEnergyPoint;
		SaveData.instance.Save();
	}

	/// <summary>
	/// Reuses the first idle effect; the template is cloned under the same parent and added to the
	/// pool only when every existing effect is still playing.
	/// </summary>
	public void PlayTouchEffect(Vector3 position)
	{
		for(int i = 0; i < touchEffects.Count; i++)
		{
			if(!touchEffects[i].isPlaying)
			{
				touchEffects[i].transform.position = position;
				touchEffects[i].Play();
				return;
			}
		}
		ParticleSystem effect = Instantiate(touchEffect) as ParticleSystem;
		effect.transform.parent = touchEffect.transform.parent;
		effect.transform.localPosition = touchEffect.transform.localPosition;
		effect.transform.localScale = touchEffect.transform.localScale;
		effect.transform.position = position;
		effect.Play();
		touchEffects.Add(effect);
	}

	/// <summary>
	/// ボタンアウトプットから呼ばれるメソッド
	/// </summary>
	/// <param name="modeName">Enumのメンバ名</param>
	void SetTouchMode(string modeName)
	{
		// Total only counts the modes and is never chosen; an unknown name leaves touchMode
		// unchanged.
		for(int i = 0; i < (int)TouchMode.Total; i++)
		{
			TouchMode mode = (TouchMode)i;
			if(mode.ToString() == modeName)
			{
				touchMode = mode;
				break;
			}
		}
	}

	public static int monstersLevelTotal
	{
		get
		{
			int total = 0;
			for(int i = 0; i < SaveData.instance.data.monsters.Count; i++)
			{
				total += SaveData.instance.data.monsters[i].level;
			}
			return total;
		}
	}

	public static int monstersRarityTotal
	{
		get
		{
			int total = 0;
			for(int i = 0; i < SaveData.instance.data.monsters.Count; i++)
			{
				if(SaveData.instance.data.monsters[i].active)
				{
					// Rarity is looked up by list position, so the save-list order must match
					// MonsterData ids.
					total += MonsterData.attributeArray[i].rarityArray[SaveData.instance.data.monsters[i].level];
				}
			}
			return total;
		}
	}
}
