/*
 * Acts as the single persistent game manager: it fills the Global fields, restores time-based
 * counters from SaveData, and fires JSON requests for user status, ad settings, login and the
 * information dialog, whose callbacks write back into SaveData and the UI. Each frame it advances
 * play time, chance-point regeneration and a delayed dialog timer. On pause or ApplicationQuit it
 * records play time and logout time, posts them and schedules a notification. On resume it
 * rebuilds the counters from that saved logout time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;
using ObveZa.Android;
using ObveZa.Android.Ad;
using ObveZa.MonoBehaviour.Oops;
using ObveZa.MonoBehaviour.Singleton;

/// <summary>
/// ゲーム全体の管理　ゲーム起動時、うっすらと存在してこのゲームObjectを初期化したりしている
/// </summary>
public class MainManager : MonoBehaviour
{
	/// <summary>
	/// インスタンス
	/// </summary>
	public static MainManager instance { get; private set;}
	/// <summary>
	/// BGM
	/// </summary>
	public static AudioSource bgm;
	
	/// <summary>
	/// ユーザーステータスクラス
	/// </summary>
	[System.Serializable]
	public class UserStatus
	{
		/// <summary>
		/// Filled by GetJson from the status response; SaveUserStatusFinish copies user_id and
		/// deviceId and parses user_state01 and user_state04 as integers.
		/// </summary>
		public int user_id;
		public string deviceId;
		public string user_state01;
		public string user_state02;
		public string user_state03;
		public string user_state04;
		public string user_state05;
		public bool status;
		public bool eof;
	}
	private UserStatus userStatus;
	private JsonOperation userStatusOperation;
	/// <summary>
	/// True from sending a status request until SaveUserStatusFinish runs; Wait polls it before
	/// quitting.
	/// </summary>
	private bool sendUserStatus = false;
	
	/// <summary>
	/// 広告リスト
	/// </summary>
	[System.Serializable]
	public class AdList
	{
		/// <summary>
		/// 広告
		/// </summary>
		[System.Serializable]
		public class Ad
		{
			/// <summary>
			/// GetAdFlag matches id; percentage is compared with Random.Range(0, 100), so 30 means
			/// a 30% chance; string01 and string02 are used as label text and URL.
			/// </summary>
			public int id;
			public int appearanceId;
			public int percentage;
			public int state01;
			public int state02;
			public int state03;
			public int state04;
			public int state05;
			public int state06;
			public string string01;
			public string string02;
		}
		public Ad[] adList;
		// 広告ID / 広告の種類（Ad.state01）
		public static class index { public const int BUTTON_02 = 5; }
		public enum type { DIRECT_TAP, NEND }
	}
	/// <summary>
	/// 広告リスト
	/// </summary>
	public AdList adList;
	/// <summary>
	/// Kept so the success and failure callbacks can read the response or log its error.
	/// </summary>
	private JsonOperation adStatusOperation;
	private AndroidBackButton androidBackButton;
	/// <summary>
	/// 広告リンク
	/// </summary>
	[HideInInspector]
	public string backButtonNeutralUrl;
	
	private JsonOperation firstLoginOperation;
	
	private JsonOperation userLoginOperation;
	/// <summary>
	/// Set when a login request is sent and cleared on either success or failure, so Wait never
	/// blocks on a failed login post.
	/// </summary>
	private bool sendUserLogin = false;
	
	[System.Serializable]
	public class IncentiveFlag {
		
		/// <summary>
		/// インセンティブ情報
		/// </summary>
		[System.Serializable]
		public class Attribute
		{
			/// <summary>
			/// LoadIncentiveFlagSuccess uses the first entry with activeFlg 1; intervalType,
			/// intervalVolume and isOneTimeOnly decide whether and when it shows, and incentiveType
			/// 1, 2 or 3 picks the reward.
			/// </summary>
			public int id;
			public int activeFlg;
			public string startDatetime;
			public string endDatetime;
			public int dispType;
			public int intervalType;
			public int intervalVolume;
			public int stateCode;
			public int isOneTimeOnly;
			public int incentiveType;
			public int incentiveVolume;
			public string title;
			public string message;
			public string textOk;
			public string textNg;
			public string imageName;
			public string url;
		}
		
		public Attribute[] incentive_list;
		
	}
	
	/// <summary>
	/// メッセージウインドウ
	/// </summary>
	public MessageWindow messageWindow;
	private IncentiveFlag incentiveFlag;
	private JsonOperation incentiveFlagOperation;
	private int incentiveDispType;
	private float dialogOpenTimer;
	/// <summary>
	/// Index into incentive_list chosen on the last successful load; InformationDialogPositive
	/// reads the same entry.
	/// </summary>
	private int attributeIndex;
	/// <summary>
	/// One flag per dispType 0 to 4; a dispType outside that range throws IndexOutOfRangeException
	/// in OpenInformationDialog.
	/// </summary>
	private bool[] incentiveMessageEndFlags = new bool[5];
	/// <summary>
	/// インフォメーションダイアログ
	/// </summary>
	public MessageWindow informationDialog;
	/// <summary>
	/// インフォメーションダイアログのタイトル
	/// </summary>
	public UILabel informationDialogTitle;
	/// <summary>
	/// インフォメーションダイアログのポジティブボタンのラベル
	/// </summary>
	public UILabel informationDialogPositiveLabel;
	/// <summary>
	/// インフォメーションダイアログのネガティブボタンのラベル
	/// </summary>
	public UILabel informationDialogNegativeLabel;
	
	/// <summary>
	/// デバック
	/// </summary>
	public bool debugFlag;
	/// <summary>
	/// デバック
	/// </summary>
	public bool debugPrintFlag;
	/// <summary>
	/// デバック
	/// </summary>
	public bool clearFlag;
	/// <summary>
	/// セーブデータ
	/// </summary>
	public SaveData saveData;
	/// <summary>
	/// デバッグ表示のオブジェクト
	/// </summary>
	public GameObject debugView;
	
	/// <summary>
	/// ボタン音源
	/// </summary>
	public AudioSource touchSound;
	
	/// <summary>
	/// JSON通信を待機させるためのリスト
	/// </summary>
	private List<JsonOperation> operationList = new List<JsonOperation>();
	
	/// <summary>
	/// InitInstance runs first so a second copy destroys itself.
	/// </summary>
	void Awake() {
		
		// インスタンス化
		InitInstance();
		// Every JSON request reads these Global values, so they are set in Awake, before Start
		// sends anything.
		Global.deviceId = Test.DEVICE_ID;
		Global.country = Test.COUNTRY;
		Global.mono = this;
		// デバッグ
		InitDebug();
		
	}
	// Use this for initialization
	void Start() {
		
		// BGMの初期化処理
		InitBGM();
		// 回数ポイントの初期化 回数ポイント回復の時間差分
		InitChancePoint();
		// プレイ時間の初期化
		InitPlayTime();
		// ユーザー状況の初期化
		InitUserStatus();
		// インフォメーションダイアログを開く処理（オープン時のみ）
		OpenInformationDialog(0);
		// 広告の初期化処理
		InitAdvertisement();
		// ユーザーログインを送信
		InitUserLogin();
		// ファーストログインを送信
		InitFirstLogin();
		// フェイスブックの初期化
		InitFacebook();
		
	}
	
	/// <summary>
	/// Runs only on the surviving instance; the three updates are independent of each other.
	/// </summary>
	void Update() {
		UpdatePlayTime();
		UpdateChancePoint();
		UpdateInformationDialog();
	}

	void LateUpdate(){
		
	}

	void FixedUpdate() {
		
	}

	void OnDestroy() {
		
	}

	void OnEnable() {
		
	}

	void OnDisable() {
		
	}

	/// <summary>
	/// ポーズ処理
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	void OnApplicationPause(bool pause){
				
		// Pausing saves the same state as ApplicationQuit; resuming resets the session start so
		// the next pause counts only time since resume.
		if (pause) {
			// ポーズ
			SaveUserStatus ();
			// Writes logoutTime, which InitChancePoint on resume uses to credit the time spent
			// paused.
			SaveUserLogin ();
			// 回数ポイントの回復時間, 通知OFFの場合
			SetNotification ();
		} else {
			// ポーズ解除
			// ユーザーログイン情報
			startTime = (int)Time.realtimeSinceStartup;
			// プレイ時間の初期化
			InitPlayTime ();
			// 回数ポイントの初期化 回数ポイント回復の時間差分, 通知OFFの場合
			InitChancePoint ();
			// 通知の初期化
			InitNotification ();
		}
	}

	void OnApplicationFocus(bool focus){
		
	}

	void OnApplicationQuit(){
		
	}
	
	/// <summary>
	/// // インスタンスが複数生成されないようにする　複数中身が異なるクラス同じメソッド呼んだら止まる自分で気を付ける
	/// </summary>
	private void InitInstance(){
		// _instanceが二つできないための処理, この処理ないと止まる
		if(instance != null) {
			// Deactivating first stops this copy from running its own Update before Destroy takes
			// effect at the end of the frame.
			gameObject.SetActive(false);
			Destroy(gameObject);
			return;
		}
		instance = this;
	}
	/// <summary>
	/// BGMの初期化処理
	/// </summary>
	private void InitBGM() {
		bgm = gameObject.GetComponent<AudioSource>();
		// BGM starts only when the saved mute flag is off; bgm stays reachable statically for
		// other code to toggle.
		if(!SaveData.instance.data.muteFlag)
			bgm.Play();
	}
	
	/// <summary>
	/// アプリケーション終了処理
	/// </summary>
	public void ApplicationQuit() {
		SaveUserStatus ();
		SaveUserLogin ();
		// 回数ポイントの回復時間, 通知OFFの場合
		SetNotification ();
		// Quitting is deferred to a coroutine so the status and login posts just sent can finish.
		StartCoroutine(Wait());
	}
	public IEnumerator Wait() {
		// Both flags must clear; sendUserStatus clears only when SaveUserStatusFinish runs.
		while (sendUserStatus || sendUserLogin) {
			yield return null;
		}
		MediationAdManager.DestroyAd();
		Application.Quit();
	}
	
	/// <summary>
	/// 回数ポイントの初期化 回数ポイント回復の時間差分
	/// </summary>
	private void InitChancePoint() {
		// 差分時間を計算
		SaveData.instance.data.addChanceTimer -= (System.DateTime.Now.Ticks - SaveData.instance.data.logoutTime) / System.TimeSpan.TicksPerSecond;
		// addChanceTimer is seconds until the next point. Example with addChanceTime 300: timer
		// 100 and 700 s away gives -600, then +1 point and -300, then +1 point and 0, ending the
		// loop with two points gained.
		while (SaveData.instance.data.addChanceTimer < 0) {
			if (SaveData.instance.data.chancePoint < SaveData.instance.data.chanceMax) {
				SaveData.instance.data.chancePoint++;
				SaveData.instance.data.addChanceTimer += SaveData.instance.addChanceTime;
			} else {
				// At the cap the surplus time is discarded and the timer restarts full.
				SaveData.instance.data.addChanceTimer = SaveData.instance.addChanceTime;
				break;
			}
		}
	}
	/// <summary>
	/// 回数ポイントの進数処理
	/// </summary>
	private void UpdateChancePoint() {
		// 回数ポイントの進む処理
		if (SaveData.instance.data.chancePoint < SaveData.instance.data.chanceMax) {
			// Counts down only below the cap; at the cap the timer is held at full so regeneration
			// restarts cleanly after a point is spent.
			SaveData.instance.data.addChanceTimer -= Time.deltaTime;
			if (SaveData.instance.data.addChanceTimer < 0) {
				SaveData.instance.data.chancePoint ++;
				SaveData.instance.data.addChanceTimer = SaveData.instance.addChanceTime;
			}
		} else {
			SaveData.instance.data.addChanceTimer = SaveData.instance.addChanceTime;
		}
	}
	
	/// <summary>
	/// プレイ時間の初期化
	/// </summary>
	private void InitPlayTime() {
		// playTimeTotal is a live counter seeded from the saved total; the saved playTime itself
		// changes only in SaveUserLogin.
		playTimeTotal = SaveData.instance.data.playTime;
	}
	/// <summary>
	/// プレイ時間の更新
	/// </summary>
	private void UpdatePlayTime() {
		playTimeTotal += Time.deltaTime;
	}
	/// <summary>
	/// プレイ時間Get playTimeTotal
	/// </summary>
	public double playTimeTotal { get; private set;}
	
	/// <summary>
	/// JSON通信の終了処理を追記する
	/// </summary>
	/// <param name="operation">Operation.</param>
	private void AddJsonOperation(JsonOperation operation) {
		// Callback lists are created when missing so JsonOperationFinish can be appended to both
		// paths.
		if (operation.success == null) {
			operation.success = new List<System.Action> ();
		}
		if (operation.failure == null) {
			operation.failure = new List<System.Action> ();
		}
		operation.success.Add (JsonOperationFinish);
		operation.failure.Add (JsonOperationFinish);
		operationList.Add (operation);
		// An operation added to an empty queue is started and removed at once; later ones wait
		// until a finishing operation's callback starts and removes the head.
		if (operationList.Count == 1) {
			operationList[0].Start();
			operationList.Remove(operationList[0]);
		}
	}
	// JSON通信の終了処理
	private void JsonOperationFinish () {
		if (operationList.Count > 0) {
			var temp = operationList[0];
			operationList.Remove(operationList[0]);
			temp.Start();
		}
	}
	
	/// <summary>
	/// ユーザーステータス
	/// </summary>
	public void InitUserStatus(){
		// Sends a status update without stage data; the reply may carry a server-assigned id and
		// the server's stage counts.
		SaveUserStatus ();
	}
	private void SaveUserStatus() {
		SaveUserStatus(false);
	}
	private void SaveUserStatus(bool stageDataSendFlag) {
		// user_state01 ステージの★情報
		// user_state02 プレイ時間
		// user_state03 ガチャモンスタの★情報
		// user_state04 難易度ステージの★情報
		if (stageDataSendFlag) {
			// ステージ情報を送る場合の処理
			userStatusOperation = JsonManager.Create(
			URL.UpdateUserStatus, 
			SaveUserStatusFinish,
			Post.DeviceID, Global.deviceId, 
			Post.CountryCode, Global.country, 
			Post.UserName, SaveData.instance.data.userName,
			Post.UserState1, SaveData.instance.data.stageStars.Count.ToString(),
			Post.UserState2, SaveData.instance.data.playTime.ToString(),
			Post.UserState3, MonsterManager.monstersRarityTotal.ToString(),
			Post.UserState4, SaveData.instance.stageStarsData.difficult.Count.ToString(),
			Post.AppVerStr, Post.AppVer);
		} else {
			// JSON通信の作成
			userStatusOperation = JsonManager.Create(
			URL.UpdateUserStatus, 
			SaveUserStatusFinish,
			Post.DeviceID, Global.deviceId, 
			Post.CountryCode, Global.country, 
			Post.UserName, SaveData.instance.data.userName,
			Post.UserState2, SaveData.instance.data.playTime.ToString(),
			Post.UserState3, MonsterManager.monstersRarityTotal.ToString(),
			Post.AppVerStr, Post.AppVer);
		}
		// JSON通信を送る
		userStatusOperation.Start();
		// Set after Start, so the flag is raised even if the request finishes without
		// SaveUserStatusFinish running.
		sendUserStatus = true;
	}
	/// <summary>
	/// ユーザーステータスの通信完了時処理
	/// </summary>
	private void SaveUserStatusFinish() {
		// デバイスIDを需要する場合の処理
		if (string.IsNullOrEmpty(SaveData.instance.data.deviceId)) {
			// JSON通信を受け取る
			UserStatus json = userStatusOperation.GetJson<UserStatus> ();
			// Only when no deviceId is saved yet does the server's user_id and deviceId get stored
			// and saved.
			if (json != null) {
				SaveData.instance.data.user_id = json.user_id;
				SaveData.instance.data.deviceId = json.deviceId;
				// セーブを行う
				SaveData.instance.Save();
			}
		}
		sendUserStatus = false;
		// JSON通信を受け取る
		UserStatus serverStatus = userStatusOperation.GetJson<UserStatus>();
		// ステージ情報同期処理
		if (serverStatus == null) {
			// Without a parsed reply there is nothing to sync, but sendUserStatus has already been
			// cleared above.
			return;
		}
		// int.Parse throws on a null or non-numeric user_state01. Example: local 3 entries, server
		// 5 gives two added 1-star entries; the loop bound only caps iterations.
		int stageTotal = int.Parse(serverStatus.user_state01);
		for (int i = 0;i < stageTotal;i++) {
			if (SaveData.instance.data.stageStars.Count < stageTotal) {
				SaveData.instance.data.stageStars.Add(1);
			} else {
				break;
			}
		}
		int difficultTotal = int.Parse(serverStatus.user_state04);
		for (int i = 0;i < difficultTotal;i++) {
			if (SaveData.instance.stageStarsData.difficult.Count < difficultTotal) {
				SaveData.instance.stageStarsData.difficult.Add(1);
			} else {
				break;
			}
		}
		// If the device holds more stages than the server reports, a stage-data update is sent,
		// and its reply runs this method again; once the server reports at least the local counts,
		// no further send happens.
		if (SaveData.instance.data.stageStars.Count > stageTotal || SaveData.instance.stageStarsData.difficult.Count > difficultTotal) {
			// サーバーへステージ情報を送る場合の処理
			SaveUserStatus(true);
		}
	}
	
	/// <summary>
	/// 広告の初期化処理
	/// </summary>
	private void InitAdvertisement(){
		
		// 広告フラグの読み込み処理
		adStatusOperation =　JsonManager.Create( // JSON通信をする
		URL.LoadAdStatus, 
		LoadAdvertisementFlagSuccess, LoadAdvertisementFlagFailure,
		Post.DeviceID, Global.deviceId, 
		Post.CountryCode, Global.country);
		// The ad request runs directly and is not queued through AddJsonOperation.
		adStatusOperation.Start(); // 広告収入設定取得処理開始

		// Androidのバックボタン
		if (AndroidManager.Instance) {
			// androidBackButton stays null when no AndroidManager exists, and the success callback
			// then skips back-button setup.
			androidBackButton = AndroidManager.Instance.GetComponent<AndroidBackButton>();
		}
	}
	
	/// <summary>
	/// 広告成功時
	/// </summary>
	private void LoadAdvertisementFlagSuccess() {
		// 広告リストを入れる
		adList = adStatusOperation.GetJson<AdList>();
		
		// １の広告を優先的に
		AdList.Ad tempAd = GetAdFlag(1);
		// Example: ad 1 at 30 and ad 7 at 20 gives a 30% interstitial; otherwise a draw in [0, 70)
		// below 20 shows the offer, 20% overall.
		if (tempAd != null) {
			if (InterstitialAdManager.Instance) {
				// フルスクリーン広告を表示させるか確立
				if (UnityEngine.Random.Range(0, 100) < tempAd.percentage) {
					// 広告呼び出し
					InterstitialAdManager.Instance.AutoShowCreate();
				} else {
					// さらにここで半額オファー表示確立
					if (instance.GetAdFlag(7) != null && UnityEngine.Random.Range(0, 100 - tempAd.percentage) < instance.GetAdFlag(7).percentage) {
						ExchangerPluginAndroid.ShowFullScreen(false, false);
					}
				}
			}
		} else {
			// With no ad 1 entry the chance is 0, so neither Random.Range test can pass.
			int percentage = 0;
			if (InterstitialAdManager.Instance) {
				// フルスクリーン広告を表示させるか確立
				if (UnityEngine.Random.Range(0, 100) < percentage) {
					// 広告呼び出し
					InterstitialAdManager.Instance.AutoShowCreate();
				} else {
					// さらにここで半額オファー表示確立
					if (UnityEngine.Random.Range(0, 100 - percentage) < percentage) {
						ExchangerPluginAndroid.ShowFullScreen(false, false);
					}
				}
			}
		}
		
		// neutralGameObject and neutralMethod name this object and its AndroidBackButtonNeutral
		// method, which opens backButtonNeutralUrl.
		if (androidBackButton != null) {
			androidBackButton.neutralGameObject = gameObject;
			androidBackButton.neutralMethod = "AndroidBackButtonNeutral";
			// Japan uses ad entry 2 and every other country entry 3; a missing entry leaves the
			// button text and URL unchanged.
			if (Global.country == "JP") {
				tempAd = GetAdFlag (2);
				if (tempAd != null) {
					androidBackButton.neutralText = tempAd.string01;
					backButtonNeutralUrl = tempAd.string02;
				}
			} else {
				tempAd = GetAdFlag(3);
				if (tempAd != null) {
					androidBackButton.neutralText = tempAd.string01;
					backButtonNeutralUrl = tempAd.string02;
				}
			}
		}

		// Ad entry 4 supplies TitleManager.moreUrl through string02.
		tempAd = GetAdFlag(4);
		if (tempAd != null) {
			TitleManager.moreUrl = tempAd.string02;
		}
	}
	/// <summary>
	/// id(Xmlに入っているやつ) 1~7 を選べる
	/// </summary>
	/// <returns>The ad flag.</returns>
	/// <param name="id">Identifier.</param>
	public AdList.Ad GetAdFlag(int id) {
		// Returns null before the ad list has loaded or when no entry has the id; a response with
		// a null adList array would throw in the loop.
		if (adList == null) {
			return null;
		}
		for (int i = 0;i < adList.adList.Length;i++) {
			if (adList.adList[i].id == id) {
				return adList.adList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// 広告失敗時
	/// </summary>
	private void LoadAdvertisementFlagFailure() {
		// With 100 the test Random.Range(0, 100) < 100 always passes, so a failed load always
		// requests an interstitial when the manager exists.
		int percentage = 100;
		if (InterstitialAdManager.Instance) {
			// フルスクリーン広告を表示させるか確立
			if (UnityEngine.Random.Range(0, 100) < percentage) {
				// 広告呼び出し
				InterstitialAdManager.Instance.AutoShowCreate();
			}
		}
		Debug.Log("LoadAdvertisementFlagFailure");
		// エラーログを出す
		adStatusOperation.DebugLog();
	}
	/// <summary>
	/// AndroidBackButtonを押した時
	/// </summary>
	private void AndroidBackButtonNeutral() {
		Application.OpenURL(backButtonNeutralUrl);
	}
	
	/// <summary>
	/// ファーストログインを送信
	/// </summary>
	private void InitFirstLogin() {
		// InitUserLogin has already incremented loginTotal in Start, so 1 means this is the first
		// launch ever.
		if (SaveData.instance.data.loginTotal == 1) {
			firstLoginOperation = JsonManager.Create(
			URL.InsertUserAction, 
			Post.DeviceID, Global.deviceId, 
			Post.ActionCategory, "0");
			firstLoginOperation.Start();
		}
	}

	/// <summary>
	/// ログイン開始時間
	/// </summary>
	public int startTime { get; private set;}
	/// <summary>
	/// ユーザーログイン情報
	/// </summary>
	private void InitUserLogin() {
		SaveData.instance.data.loginTotal++;
		// Whole seconds since launch; SaveUserLogin subtracts it to get the session length.
		startTime = (int)Time.realtimeSinceStartup;
	}
	/// <summary>
	/// アプリ終了時、アプリバックグランドのタイミング
	/// </summary>
	private void SaveUserLogin() {
		sendUserLogin = true;
		// Example: startTime 10 and now 250 adds 240 s to playTime, and the same 240 is posted as
		// TotalPlaytime.
		SaveData.instance.data.playTime += (int)Time.realtimeSinceStartup - startTime;
		// Stored as DateTime ticks; InitChancePoint divides the difference by TicksPerSecond.
		SaveData.instance.data.logoutTime = System.DateTime.Now.Ticks;
		SaveData.instance.Save ();
		
		userLoginOperation = JsonManager.Create(
		URL.InsertUserLogin, SaveUserLoginSuccess, SaveUserLoginFailure,
		Post.DeviceID, Global.deviceId, 
		Post.TotalPlaytime, ((int)Time.realtimeSinceStartup - startTime).ToString(), 
		Post.AppVerStr, Post.AppVer);
		userLoginOperation.Start();
	}
	/// <summary>
	/// アプリ終了時、アプリバックグランドのタイミング, 成功
	/// </summary>
	private void SaveUserLoginSuccess() {
		sendUserLogin = false;
	}
	/// <summary>
	/// アプリ終了時、アプリバックグランドのタイミング, 失敗
	/// </summary>
	private void SaveUserLoginFailure() {
		sendUserLogin = false;
	}
	
	/// <summary>
	/// お知らせ、推奨アプリ、など全てのダイアログ
	/// 表示タイプ(ゲーム開始時 = 0, 任意のビューから = 1, BGMビュー = 2, 広告ビュー = 3, ガチャビュー = 4)
	/// インフォメーションダイアログの開く処理（オープン時のみ）
	/// </summary>
	public void OpenInformationDialog(int dispType) {
		Debug.Log("OpenInformationDialog");
		// The flag is set before the request, so each dispType is tried at most once per session,
		// even if the request fails.
		if (incentiveMessageEndFlags[dispType]) {
			return;
		}
		incentiveMessageEndFlags[dispType] = true;
		incentiveDispType = dispType;
		incentiveFlagOperation = JsonManager.Create(
		URL.LoadIncentiveFlgResource, LoadIncentiveFlagSuccess, LoadIncentiveFlagFailure,
		Post.DeviceID, Global.deviceId, 
		Post.CountryCode, Global.country.ToLower(),
		Post.DispType, incentiveDispType.ToString()
		);
		incentiveFlagOperation.Start();
		
	}
	
	/// <summary>
	/// インフォメーションダイアログを開く時間側の処理
	/// </summary>
	private void UpdateInformationDialog() {
		// A value of 0 or less means no delayed open is pending.
		if (dialogOpenTimer > 0) {
			dialogOpenTimer -= Time.deltaTime;
			if (dialogOpenTimer <= 0) {
				informationDialog.Open();
			}
		}
	}
	
	/// <summary>
	/// インフォメーション情報の受け取り成功時の処理
	/// </summary>
	private void LoadIncentiveFlagSuccess () {
		Debug.Log("LoadIncentiveFlagSuccess");
		// tempにJsonOperationから受け取る
		incentiveFlag = incentiveFlagOperation.GetJson<IncentiveFlag>();
		// 情報がない場合の処理
		if (incentiveFlag == null || incentiveFlag.incentive_list == null || incentiveFlag.incentive_list.Length <= 0) {
			return;
		}
		// インセンティブフラグの情報を探索
		attributeIndex = -1;
		for (int i = 0;i < incentiveFlag.incentive_list.Length;i++) {
			if (incentiveFlag.incentive_list[i].activeFlg == 1) {
				attributeIndex = i;
				break;
			}
		}
		// インセンティブフラグの情報が無かった場合(ずっと表示しなかった、この情報なかったら処理ない)
		if (attributeIndex == -1) {
			return;
		}
		
		// １つの情報を入れる
		IncentiveFlag.Attribute attribute = incentiveFlag.incentive_list[attributeIndex];
		// ダイアログ表示の集計タイミング(0 = N回毎, 1 = N回後)
		if (attribute.intervalType == 1) {
			// intervalType 1 shows only on logins divisible by intervalVolume + 1; with
			// intervalVolume 2 that is logins 3, 6, 9 and so on.
			if ((SaveData.instance.data.loginTotal % (attribute.intervalVolume + 1)) != 0) {
				return;
			}
		}
		// 一度のみかの処理
		if (attribute.isOneTimeOnly == (-1)) {
			// OKボタンをタップした過去があるかチェックリスト
			if (SaveData.instance.data.dialogOkIdList == null) {
				SaveData.instance.data.dialogOkIdList = new List<int>();
			}
			// 過去にOKを押した情報だったら処理
			for (int i = 0;i < SaveData.instance.data.dialogOkIdList.Count;i++) {
				// 過去にOKを押したか、確認の処理
				if (attribute.id == SaveData.instance.data.dialogOkIdList[i]) {
					return;
				}
			}
		}
		
		// テキスト文を代入
		informationDialogTitle.text = attribute.title;
		informationDialog.text = attribute.message;
		informationDialogPositiveLabel.text = attribute.textOk;
		informationDialogNegativeLabel.text = attribute.textNg;
		
		// 表示タイプ(0 = 指定なし, 1 = 指定時間経過後, X = N回)
		if ((attribute.intervalType == 0) &&(attribute.intervalVolume > 0)) { // ５秒とかの指定なし
			// intervalType 0 with a positive volume delays the open by that many seconds through
			// UpdateInformationDialog; all other cases open at once.
			dialogOpenTimer = attribute.intervalVolume;
		} else {// 操作後
			informationDialog.Open();
		}
	}
	/// <summary>
	/// インフォメーション情報の受け取り失敗時の処理
	/// </summary>
	private void LoadIncentiveFlagFailure () {
		// Failure only logs; the dispType flag stays set, so there is no retry this session.
		Debug.Log ("LoadIncentiveFlagFailure");
		incentiveFlagOperation.DebugLog (); // エラーログが出る
	}
	/// <summary>
	/// ポジティブボタンを押した時
	/// </summary>
	private void InformationDialogPositive() {
		// データ情報にアクセス
		IncentiveFlag.Attribute attribute = incentiveFlag.incentive_list[attributeIndex];
		// OKボタンを押した人リストに入れる
		if (attribute.isOneTimeOnly == (-1)) {
			// Recording the id makes later LoadIncentiveFlagSuccess calls skip this entry; the
			// list exists because the same -1 check created it before the dialog opened.
			SaveData.instance.data.dialogOkIdList.Add(attribute.id);
		}
		// 付与するインセンティブ
		switch (attribute.incentiveType) {
		// incentiveType 1 adds continue points, 2 hammer points, 3 chance points; any other value
		// grants nothing.
		case 1:
			SaveData.instance.data.continuePoint += attribute.incentiveVolume;
			break;
		case 2:
			SaveData.instance.data.hammerPoint += attribute.incentiveVolume;
			break;
		case 3:
			SaveData.instance.data.chancePoint += attribute.incentiveVolume;
			break;
		}
		
		// インターネットに飛びます
		if (!string.IsNullOrEmpty(attribute.url)) {
			Application.OpenURL(attribute.url);
		}
	}
	/// <summary>
	/// ネットラルボタンを押した時
	/// </summary>
	private void InformationDialogNeutral() {
		
	}
	/// <summary>
	/// ネガディブボタンを押した時
	/// </summary>
	private void InformationDialogNegative() {
		
	}
	
	/// <summary>
	/// デバックの初期化
	/// </summary>
	private void InitDebug() {
		// セーブデータをデフォルト投入
		if (clearFlag) {
			// clearFlag replaces the save with a fresh SaveData.Data before debugFlag adds to it.
			saveData.data = new SaveData.Data();
			saveData.Save ();
		}
		// チートモード
		if (debugFlag) {
			// Adds one 1-star entry per stage on top of whatever the save already holds.
			for (int i = 0;i < StageData.stageTotal;i++) {
				saveData.data.stageStars.Add (1);
			}
			for (int i = 0;i < DifficultStageData.stageTotal;i++) {
				saveData.stageStarsData.difficult.Add (1);
			}
			
			saveData.data.chancePoint = 1000;
			saveData.data.hammerPoint = 5;
			saveData.data.continuePoint = 3;
			saveData.data.coin = 300000;
		}
		// デバッグ表示の場合
		if (debugPrintFlag) {
			if (!debugView.gameObject.activeSelf) {
				debugView.gameObject.SetActive(true);
			}
		}
	}
	
	private void SetNotification(){
		if (MyNotificationManager.Instance) {
			if (SaveData.instance.data.chancePoint < SaveData.instance.data.chanceMax) {
				if (!SaveData.instance.data.notificationFlag) {
					// 通知を入れる
					int id = 0;
					// Milliseconds until chance points are full: the remaining whole intervals
					// plus the current timer. Example: max 5, points 3, addChanceTime 300, timer
					// 120 gives (1 × 300 + 120) × 1000 = 420000.
					MyNotificationManager.Instance.SetOneTimeNotificationFromApp (id, (int)(
					(SaveData.instance.data.chanceMax - SaveData.instance.data.chancePoint - 1) * 
					SaveData.instance.addChanceTime + SaveData.instance.data.addChanceTimer) * 1000);
				}
			}
		}
	}
	
	private void InitNotification(){
		if (MyNotificationManager.Instance) {
			MyNotificationManager.Instance.Init (false);
		}
	}
	
	/// <summary>
	/// フェイスブックの初期化
	/// </summary>
	private void InitFacebook(){
		FacebookAndroid.init();
		// Subscribed once in Start; FacebookDialogFinish handles every completed dialog.
		FacebookManager.dialogCompletedWithUrlEvent += FacebookDialogFinish;
	}
	
	/// <summary>
	/// フェイスブックの投稿
	/// </summary>
	public void OpenFacebook() {
		// Name and caption switch between Japanese and English text on the country code.
		Dictionary<string, string> parameters = new Dictionary<string,string>() {
			{ "link", "http://share.example/app" },
			{ "name", Global.country == "JP" ? "ドラゴンライフ" : "Dragon Life" },
			{ "picture", "http://images.example/img/icon.png" },
			{ "caption", Global.country == "JP" ? "コレクション＆パズルゲーム" : "Collection and Puzzle Game" },
		};
		
		FacebookAndroid.showDialog("stream.publish", parameters);
	}
	private void FacebookDialogFinish (string url) {
		// An empty url counts as no post; a non-empty one refills chance points to the cap and
		// saves.
		if (!string.IsNullOrEmpty(url)) {
			if (SaveData.instance.data.chancePoint < SaveData.instance.data.chanceMax) {
				SaveData.instance.data.chancePoint = SaveData.instance.data.chanceMax;
			}
			SaveData.instance.Save();
		}
	}
	
	/// <summary>
	/// Twitterの初期化
	/// </summary>
	private void OpenTwitter() {
	}
	
}
