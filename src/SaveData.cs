using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// セーブデータ　起動シーンのMainオブジェクトにあり、Awakeでファイルから読み込む
/// The save lives in one JSON file, save.json in Application.persistentDataPath, holding both
/// data and stageStarsData.
/// </summary>
public class SaveData : MonoBehaviour
{
	/// <summary>
	/// 回数ポイント（ライフ）の上限。StageSelectManager shows only lives above 5 as a surplus.
	/// </summary>
	public const int ChanceMaxDefault = 5;
	/// <summary>
	/// 回数ポイント１つの回復秒数（30分）
	/// </summary>
	public const int AddChanceTimeDefault = 30 * 60;

	public const string FileName = "save.json";

	/// <summary>
	/// インスタンス
	/// </summary>
	public static SaveData instance { get; private set; }

	/// <summary>
	/// セーブデータ本体
	/// </summary>
	[System.Serializable]
	public class Data
	{
		public int coin;
		// Soul
		public int energyPoint;
		public int endressScore;
		public int continueLoginTotal;
		public int totalLoginDay;
		public int loginTotal;
		public int continuePoint;
		public int chancePoint;
		public int chanceMax;
		public int hammerPoint;
		public int rainbowPoint;
		public int tutorialCount;
		public int user_id;
		// 秒
		public float playTime;
		// 次の回数ポイント回復までの秒数
		public float addChanceTimer;
		// DateTime.Ticks
		public long logoutTime;
		public bool muteFlag;
		// true turns the life notification off (MainManager.SetNotification sets one only while
		// it is false; Setting shows its check mark while it is false).
		public bool notificationFlag;
		public string userName;
		public string deviceId;
		// クリア済みステージの★数（ステージ番号-1が添字、クリアするたびに伸びる）
		public List<int> stageStars;
		// [0] 未回収のドロップアイテム数
		public List<int> intDataList;
		// 一度OKを押したインフォメーションダイアログのID
		public List<int> dialogOkIdList;
		public List<RankingManager.RankList.Rank> localScoreList;
		// One entry per dragon, in MonsterData order.
		public List<Monster.Attribute> monsters;

		public Data()
		{
			coin = 0;
			// The first Home visit asks the player to give the egg Soul, and the next hint comes
			// once it runs out: 10 is what the first dragon needs for its first level.
			energyPoint = 10;
			chanceMax = ChanceMaxDefault;
			chancePoint = chanceMax;
			addChanceTimer = AddChanceTimeDefault;
			logoutTime = System.DateTime.Now.Ticks;
			muteFlag = false;
			notificationFlag = false;
			userName = string.Empty;
			deviceId = string.Empty;
			stageStars = new List<int>();
			intDataList = new List<int>() { 0 };
			dialogOkIdList = new List<int>();
			localScoreList = new List<RankingManager.RankList.Rank>();
			monsters = new List<Monster.Attribute>();
			for (int i = 0; i < MonsterData.attributeArray.Length; i++)
			{
				monsters.Add(new Monster.Attribute());
			}
		}
	}

	/// <summary>
	/// 難しいステージの★数
	/// </summary>
	[System.Serializable]
	public class StageStarsData
	{
		public List<int> difficult = new List<int>();
	}

	/// <summary>
	/// ファイルの中身
	/// </summary>
	private class SaveFile
	{
		public Data data;
		public StageStarsData stageStarsData;
	}

	public Data data = new Data();
	public StageStarsData stageStarsData = new StageStarsData();
	/// <summary>
	/// 回数ポイント１つの回復秒数
	/// </summary>
	public int addChanceTime = AddChanceTimeDefault;

	void Awake()
	{
		// The kept Main object owns the save; a second copy of the boot scene must not reload it.
		if (instance != null && instance != this)
		{
			return;
		}
		instance = this;
		Load();
	}

	public static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, FileName); }
	}

	/// <summary>
	/// 読み込み　ファイルが無ければ初期データ
	/// </summary>
	public void Load()
	{
		data = new Data();
		stageStarsData = new StageStarsData();
		string path = FilePath;
		if (!File.Exists(path))
		{
			return;
		}
		try
		{
			JsonSerializerSettings settings = new JsonSerializerSettings();
			// The constructors fill the lists; the file's lists must replace them, not be added.
			settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
			SaveFile file = JsonConvert.DeserializeObject<SaveFile>(File.ReadAllText(path), settings);
			if (file != null && file.data != null)
			{
				data = file.data;
			}
			if (file != null && file.stageStarsData != null)
			{
				stageStarsData = file.stageStarsData;
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError("SaveData: " + path + " could not be read (" + e.Message + "); starting anew");
			data = new Data();
			stageStarsData = new StageStarsData();
		}
	}

	/// <summary>
	/// 書き込み
	/// </summary>
	public void Save()
	{
		SaveFile file = new SaveFile();
		file.data = data;
		file.stageStarsData = stageStarsData;
		string path = FilePath;
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		// Written beside the file and moved over it, so a stop halfway leaves the old save.
		string temp = path + ".tmp";
		File.WriteAllText(temp, JsonConvert.SerializeObject(file, Formatting.Indented));
		File.Move(temp, path, true);
	}
}
