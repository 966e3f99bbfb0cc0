/*
 * Drives one monster on screen: it takes its saved level and experience, unlocks itself from stage
 * progress, and turns taps or held presses into experience, one Soul energy point per point. Its
 * Attribute object is the same one MonsterManager keeps in SaveData, so changes here are what gets
 * saved. Init calls the manager first so the saved data is assigned before the status is read.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モンスター基礎
/// </summary>
public class Monster : MonoBehaviour
{
	/// <summary>
	/// ステータス
	/// </summary>
	[System.Serializable]
	public class Attribute
	{
		// 表示フラグ
		public bool active;
		// レベル
		public int level;
		// 経験値
		public int experiencePoint;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public bool initCompletion{ get; private set; }
		
	/// <summary>
	/// Shared by reference with SaveData.instance.data.monsters once MonsterManager.InitMonsters
	/// has run.
	/// </summary>
	public Attribute attribute;

	public int id{ get; set; }

	public UISprite sprite;
	// 一時保持用
	public List<Texture2D> textures;

	public List<string> monsterNameJpList;
	public List<string> monsterNameEnList;
	public List<string> descriptionJpList;
	public List<string> descriptionEnList;

	public GameObject levelGauge;
	Vector3 levelGaugeDefaultScale;
	public UILabel levelLabel;
	public UILabel rarityLabel;

	bool onPress;
	float pressTimer;

	void Start()
	{
		Init();
	}

	/// <summary>
	/// The flag is set before MonsterManager.Init because that call runs Init on every monster,
	/// this one included; the early return stops the loop, and InitStatus then runs once with the
	/// saved attribute.
	/// </summary>
	public void Init()
	{
		if(initCompletion)
			return;
		initCompletion = true;
		MonsterManager.instance.Init();

		InitStatus();
	}
	
	void Update()
	{
		UpdateStatus();
	}

	void OnClick()
	{
		switch(MonsterManager.instance.touchMode)
		{
		case MonsterManager.TouchMode.Infomation:
			MonsterManager.instance.infoWindow.Open(this, attribute.level);
			break;
		case MonsterManager.TouchMode.Energy:
			// With no energy, the first time (tutorialCount 1) shows a hint and advances the
			// tutorial; later it opens the shop buy window. AddEnergy still runs but returns at
			// once.
			if(SaveData.instance.data.energyPoint < 1)
			{
				if(SaveData.instance.data.tutorialCount == 1)
				{
					SaveData.instance.data.tutorialCount++;
					MonsterManager.instance.infomationWindow.textMesh.maxLineCount = 2;
					MonsterManager.instance.infomationWindow.text = Global.country == "JP" ? "Soulがなくなりました\nSoulをショップでコインと交換しましょう" : "Let's replace it with a coin shop in the Soul";
					MonsterManager.instance.infomationWindow.Open(new int[]{1});
				}
				else
				{
					MonsterManager.instance.shopWindow.openFlag = true;
					MonsterManager.instance.energyBuyButton.OpenBuyWindow();
				}
			}
			AddEnergy(1);
			break;
		}
	}
	
	void OnPress(bool isDown)
	{
		onPress = isDown;
	}
	
	/// <summary>
	/// The GameObject name must parse as a number; it is the index into MonsterData.attributeArray.
	/// </summary>
	void InitStatus()
	{
		// 初期化
		id = int.Parse(gameObject.name);
		// デバッグ
		if(MainManager.instance.debugFlag)
		{
			attribute.active = true;
			attribute.level = MonsterData.attributeArray[id].wantExperienceArray.Length;
		}

		// 獲得Stage一致
		if((MonsterData.attributeArray[id].unlockStage < 2000 && MonsterData.attributeArray[id].unlockStage <= SaveData.instance.data.stageStars.Count) || 
		   (MonsterData.attributeArray[id].unlockStage > 2000 && MonsterData.attributeArray[id].unlockStage - 2000 <= SaveData.instance.stageStarsData.difficult.Count))
		{
			// Met when unlockStage below 2000 is at most the stageStars count, or unlockStage
			// above 2000, minus 2000, is at most the difficult count; 2020 needs 20, and exactly
			// 2000 matches neither.
			if(!attribute.active)
			{
				attribute.active = true;
				MonsterManager.instance.infomationWindow.text = Global.country == "JP" ? "新しい卵を手に入れました！" : "I got a new egg!";
				MonsterManager.instance.infomationWindow.openFlag = true;
			}
		}

		// 未入手はSetActive(false)
		if(gameObject.activeSelf != attribute.active)
			gameObject.SetActive(attribute.active);

		// 表示
		sprite.spriteName = MonsterData.attributeArray[id].textureArray[attribute.level];
		levelGaugeDefaultScale = levelGauge.transform.localScale;
		UpdateLevelGauge();
	}
	
	void UpdateStatus()
	{
		switch(MonsterManager.instance.touchMode)
		{
		case MonsterManager.TouchMode.Energy:
			if(onPress)
			{
				float wait = 0.15f;
				pressTimer += Time.deltaTime;
				// Subtracting the wait keeps leftover time, so a held press gives about one point
				// per 0.15 seconds at any frame rate.
				if(wait < pressTimer)
				{
					pressTimer -= wait;
					AddEnergy(1);
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Nothing is spent when energy is short or the monster is at its last level.
	/// </summary>
	void AddEnergy(int point)
	{
		// 所持エナジーを使う
		if(SaveData.instance.data.energyPoint < point)
			return;

		// 孵化済み
		if(attribute.level >= MonsterData.attributeArray[id].wantExperienceArray.Length)
			return;

		// エナジーを使ったのでタッチエフェクト再生
		MonsterManager.instance.PlayTouchEffect(transform.position + Vector3.back * 10.0f);
		// 経験値増加
		attribute.experiencePoint += point;
		// エナジー消費
		SaveData.instance.data.energyPoint -= point;

		// 孵化
		int wantEx = MonsterData.attributeArray[id].wantExperienceArray[attribute.level];
		// With thresholds 10, 20, ...: at level 0 the tenth point makes experience 10, so the
		// level becomes 1 and experience returns to 0.
		if(wantEx <= attribute.experiencePoint)
		{
			attribute.experiencePoint -= wantEx;
			attribute.level++;
			// 進化
			sprite.spriteName = MonsterData.attributeArray[id].textureArray[attribute.level];

			MonsterManager.instance.levelUpEffect.Play();
			// カットイン
			MonsterManager.instance.LevelUpLogo.alpha = 1.0f;
			MonsterManager.instance.infoWindow.Open(this, attribute.level);
		}

		UpdateLevelGauge();
	}
	
	void UpdateLevelGauge()
	{
		float ratio = 0.0f;
		// At the last level there is no next threshold, so the gauge is empty; experience 5 of 10
		// gives half the default width.
		if(attribute.level < MonsterData.attributeArray[id].wantExperienceArray.Length)
			ratio = (float)attribute.experiencePoint / MonsterData.attributeArray[id].wantExperienceArray[attribute.level] * levelGaugeDefaultScale.x;
		levelGauge.transform.localScale = new Vector3(ratio, levelGaugeDefaultScale.y, levelGaugeDefaultScale.z);
		
		levelLabel.text = "Lv" + (attribute.level + 1);
		rarityLabel.text = "Rarity" + MonsterData.attributeArray[id].rarityArray[attribute.level];
	}
}
