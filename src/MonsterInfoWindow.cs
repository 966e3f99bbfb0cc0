/*
 * Shows one level page of a monster, from level 0 up to the level it has reached, filling name,
 * description, experience, rarity and sprite from the Monster's lists and MonsterData. OpenNext
 * and OpenPrev page by reopening with the stored monster and level, and each button shows only
 * when the neighbouring page exists.
 */
using UnityEngine;

/// <summary>
/// モンスター情報Window
/// </summary>
public class MonsterInfoWindow : MonoBehaviour
{
	public MessageWindow window;
	public UILabel monsterNameLabel;
	public UILabel descriptionLabel;
	public UILabel levelLabel;
	public UILabel expLabel;
	public UILabel rarityLabel;
	public UISprite monsterSprite;
	public GameObject prevButton;
	public GameObject nextButton;

	Monster monster;
	int level;

	void Start()
	{
	}

	void Update()
	{
	}

	public void Open(Monster monster, int level)
	{
		this.monster = monster;
		this.level = level;

		monsterNameLabel.text = Global.country == "JP" ? monster.monsterNameJpList[level] : monster.monsterNameEnList[level];
		descriptionLabel.text = Global.country == "JP" ? monster.descriptionJpList[level] : monster.descriptionEnList[level];
		// Total levels are thresholds plus one, so 9 thresholds on page 2 reads Level 3/10.
		levelLabel.text = "Level: " + (level + 1) + "/" + (MonsterData.attributeArray[monster.id].wantExperienceArray.Length + 1);
		if(MonsterData.attributeArray[monster.id].wantExperienceArray.Length > level)
		{
			// Pages below the reached level show the threshold as full, the current page shows
			// live experience, and the last level shows 0/0.
			if(monster.attribute.level > level)
			{
				expLabel.text = "Next level: " + (MonsterData.attributeArray[monster.id].wantExperienceArray[level]) + "/" + (MonsterData.attributeArray[monster.id].wantExperienceArray[level]);
			}
			else
			{
				expLabel.text = "Next level: " + (monster.attribute.experiencePoint) + "/" + (MonsterData.attributeArray[monster.id].wantExperienceArray[level]);
			}
		}
		else
		{
			expLabel.text = "Next level: 0/0";
		}
		rarityLabel.text = "Rarity: " + MonsterData.attributeArray[monster.id].rarityArray[level];
		monsterSprite.atlas = monster.sprite.atlas;
		monsterSprite.spriteName = MonsterData.attributeArray[monster.id].textureArray[level];

		bool activeFlag = level < monster.attribute.level;
		if(nextButton.gameObject.activeSelf != activeFlag)
			nextButton.SetActive(activeFlag);
		activeFlag = level > 0;
		if(prevButton.gameObject.activeSelf != activeFlag)
			prevButton.SetActive(activeFlag);
		window.openFlag = true;
	}

	public void OpenNext()
	{
		Open(monster, level + 1);
	}
	
	public void OpenPrev()
	{
		Open(monster, level - 1);
	}
}
