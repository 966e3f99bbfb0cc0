/*
 * Holds the fixed per-monster table that Monster, the info window and the manager read by index,
 * kept apart from the Monster component. An entry's position is the monster id, parsed from the
 * Monster GameObject name. Each entry lists sprite names and rarities per level plus the
 * experience thresholds between levels, so both per-level arrays hold one more element than the
 * thresholds, the extra slot being the last level. unlockStage below 2000 compares with the normal
 * stage count, and above 2000 with the difficult count after subtracting 2000.
 */
using UnityEngine;
using SimpleSQL;

/// <summary>
/// Monsterクラスは100byteあるらしいので、最小限のデータに分離
/// </summary>
public class MonsterData
{
	/// <summary>
	/// モンスターのステータス配列
	/// </summary>
	static Attribute[] attributeArrayValue = new Attribute[]
	{
		new Attribute(new string[]{"dragon_1_1", "dragon_1_1", "dragon_1_2_1", "dragon_1_2_1", "dragon_1_2", "dragon_1_2", "dragon_1_2", "dragon_1_2", "dragon_1_2", "dragon_1_2"},
			new int[]{10, 20, 30, 40, 50, 60, 70, 80, 90},
			new int[]{1, 1, 2, 2, 3, 3, 4, 4, 5, 5}, 0),

		new Attribute(new string[]{"dragon_2_1", "dragon_2_1", "dragon_2_2_1", "dragon_2_2_1", "dragon_2_2", "dragon_2_2", "dragon_2_2", "dragon_2_2", "dragon_2_2", "dragon_2_2"},
			new int[]{15, 30, 45, 60, 75, 90, 105, 120, 135},
			new int[]{2, 2, 3, 3, 4, 4, 5, 5, 6, 6}, 15),

		new Attribute(new string[]{"dragon_3_1", "dragon_3_1", "dragon_3_1", "dragon_3_1", "dragon_3_1", "dragon_3_2", "dragon_3_2", "dragon_3_2", "dragon_3_2", "dragon_3_2"},
			new int[]{20, 40, 60, 80, 100, 120, 140, 160, 180},
			new int[]{3, 3, 4, 4, 5, 5, 5, 6, 6, 7}, 35),

		new Attribute(new string[]{"dragon_9_1", "dragon_9_1", "dragon_9_1", "dragon_9_1", "dragon_9_1", "dragon_9_2", "dragon_9_2", "dragon_9_2", "dragon_9_2", "dragon_9_2"},
			new int[]{30, 60, 90, 120, 150, 180, 210, 240, 270},
			new int[]{5, 5, 6, 6, 6, 7, 7, 7, 8, 9}, 55),
		
		new Attribute(new string[]{"dragon_18_1", "dragon_18_1", "dragon_18_1", "dragon_18_1", "dragon_18_1", "dragon_18_2", "dragon_18_2", "dragon_18_2", "dragon_18_2", "dragon_18_2"},
			new int[]{35, 70, 105, 140, 175, 210, 245, 280, 315},
			new int[]{5, 5, 6, 6, 6, 7, 7, 7, 8, 9}, 105),
		
		new Attribute(new string[]{"dragon_14_1", "dragon_14_1", "dragon_14_1", "dragon_14_1", "dragon_14_1", "dragon_14_2", "dragon_14_2", "dragon_14_2", "dragon_14_2", "dragon_14_2"},
			new int[]{35, 70, 105, 140, 175, 210, 245, 280, 315},
			new int[]{5, 5, 6, 6, 6, 7, 7, 7, 8, 9}, 135),
		
		new Attribute(new string[]{"dragon_13_1", "dragon_13_2"},
			new int[]{30},
			new int[]{1, 1}, 2020),

		new Attribute(new string[]{"dragon_11_1", "dragon_11_1", "dragon_11_1", "dragon_11_1", "dragon_11_1", "dragon_11_2", "dragon_11_2", "dragon_11_2", "dragon_11_2", "dragon_11_2"},
			new int[]{40, 80, 120, 160, 200, 240, 280, 320, 360},
			new int[]{6, 6, 6, 7, 7, 7, 8, 8, 9, 10}, 170),
		
		new Attribute(new string[]{"dragon_7_1", "dragon_7_2"},
			new int[]{30},
			new int[]{1, 1}, 2030),

		new Attribute(new string[]{"dragon_20_1", "dragon_20_2"},
			new int[]{30},
			new int[]{1, 1}, 2030),

		new Attribute(new string[]{"dragon_12_1", "dragon_12_1", "dragon_12_1", "dragon_12_1", "dragon_12_1", "dragon_12_2", "dragon_12_2", "dragon_12_2", "dragon_12_2", "dragon_12_2"},
			new int[]{45, 80, 120, 160, 200, 240, 280, 320, 360},
			new int[]{6, 6, 6, 7, 7, 7, 8, 8, 9, 10}, 205),

		new Attribute(new string[]{"dragon_21_1", "dragon_21_1", "dragon_21_1", "dragon_21_1", "dragon_21_1", "dragon_21_2", "dragon_21_2", "dragon_21_2", "dragon_21_2", "dragon_21_2"},
			new int[]{65, 130, 195, 260, 325, 390, 455, 520, 585},
			new int[]{7, 7, 7, 8, 8, 8, 9, 9, 11, 12}, 235),
	};

	/// <summary>
	/// モンスターのステータス配列
	/// </summary>
	public static Attribute[] attributeArray
	{
		// Returns the same static array on every call, so all callers share the same entries.
		get{ return attributeArrayValue; }
	}

	// モンスターが持つステータス
	public class Attribute
	{
		public Attribute(string[] textureArray, int[] wantExperienceArray, int[] rarityArray, int unlockStage)
		{
			this.textureArray = textureArray;
			this.wantExperienceArray = wantExperienceArray;
			this.rarityArray = rarityArray;
			this.unlockStage = unlockStage;
		}
		
		/// <summary>
		/// Indexed by level 0 through wantExperienceArray.Length; repeated names keep one picture
		/// across several levels.
		/// </summary>
		public string[] textureArray{ get; set; }
		/// <summary>
		/// Entry i is the experience needed to go from level i to i + 1; for example {30} gives two
		/// levels, 0 and 1.
		/// </summary>
		public int[] wantExperienceArray{ get; set; }
		/// <summary>
		/// Indexed by level like textureArray; summed for active monsters by
		/// MonsterManager.monstersRarityTotal.
		/// </summary>
		public int[] rarityArray{ get; set; }
		/// <summary>
		/// For example 15 needs 15 entries in stageStars, 2020 needs 20 difficult stages, and 0 is
		/// met from the start.
		/// </summary>
		public int unlockStage{ get; set; }
	}
}
