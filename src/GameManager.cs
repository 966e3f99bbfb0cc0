using UnityEngine;
using ObveZa.MonoBehaviour.Singleton;
using ObveZa.Android.Ad;

public class GameManager : MonoBehaviour 
{
	public BlockManager blockManager;
	public ResultWindow resultWindow;
	
	public UISprite resultLogo;
	
	public UISprite clearLogo;
	
	public UISprite gameOverLogo;
	
	//Stage開始前のメニュー
	public Window menuWindow;
	
	bool timeStopTemp;
	// Set from Stop until StopFinish, so that only the first Stop saves the timer's state.
	bool timeStopTempFlag;
	
	public TimeGauge timeGauge;
	
	public Score score;
	
	public float timeBonus = 0.175f;
	
	public Effect effect;
	
	void Start () 
	{		
		Init ();
		
	}
	
	protected void Init()
	{		
		InitBlockManager();
		InitWindow();
		InitBlockReleaseBonus();
		InitAdmob();
		
		MainManager.instance.OpenInformationDialog(1);
	}

	protected void Update()
	{
		UpdateMenuWindow();
	}
	
	
	//blockManager
	void InitBlockManager()
	{
		blockManager.Init();
	}
	
	void InitWindow()
	{
		resultWindow.InitOpenAnimation();
		menuWindow.Init();
		
		if(!resultLogo.gameObject.activeSelf)
		{
			resultLogo.gameObject.SetActive(true);
		}
		
		if(!clearLogo.gameObject.activeSelf)
		{
			clearLogo.gameObject.SetActive(true);
		}
		
		if(!gameOverLogo.gameObject.activeSelf)
		{
			gameOverLogo.gameObject.SetActive(true);
		}
		
		resultLogo.alpha = 0;
		clearLogo.alpha = 0;
		gameOverLogo.alpha = 0;
	}
	




	#region Stop/Resume
	
	/// <summary>
	/// 停止
	/// </summary>
	protected void Stop()
	{
		blockManager.stopFlag = true;
		
		// Keeps the timer's own stopped state so that StopFinish restores it rather than always
		// starting it; a second Stop (Escape with the menu open) keeps what the first one saved.
		if(!timeStopTempFlag)
		{
			timeStopTemp = timeGauge.stop;
			timeStopTempFlag = true;
		}
		
		timeGauge.stop = true;
	}
	
	/// <summary>
	/// ゲームを停止した後の再開
	/// </summary>
	void StopFinish()
	{
		blockManager.stopFlag = false;
		
		timeGauge.stop = timeStopTemp;
		timeStopTempFlag = false;
	}
	
	#endregion
	
	void OnApplicationPause()
	{
	}
	
	/// <summary>
	/// ブロックが抜けたのでボーナスを払う
	/// </summary>
	void InitBlockReleaseBonus()
	{
		// Removing first keeps repeated Init calls from registering the bonus more than once.
		blockManager.blockReleaseFuncs.Remove(BlockReleaseBonus);
		blockManager.blockReleaseFuncs.Add(BlockReleaseBonus);
		
		score.currentValue = 0;	
		
		timeGauge.stop = true;
	}
	
	void BlockReleaseBonus()
	{
		// Score rises with the square of blocks released, times combo: 4 blocks at combo 2 gives
		// 32 points and 1.4 seconds.
		score.currentValue += blockManager.releaseTotal * blockManager.releaseTotal * blockManager.comboCount;
		
		timeGauge.AddTime(blockManager.releaseTotal * timeBonus * blockManager.comboCount);
		
		effect.TweenEffect(blockManager.releaseTotal * blockManager.comboCount);
	}
	
	void UpdateMenuWindow()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!resultWindow.gameObject.activeSelf)
			{
				menuWindow.Open();
			}

			// Stop runs even when the result window is open, though then no menu opens.
			Stop ();
		}
	}
	
	void InitAdmob()
	{
		MainManager.AdList.Ad ad = MainManager.instance.GetAdFlag(6);
		if(ad != null)
		{
			if(DontDestroySingleton<InterstitialAdManager>.Instance != null
			   && Random.Range (0, 100) < ad.percentage)
			{
				DontDestroySingleton<InterstitialAdManager>.Instance.AutoShowCreate();
			}
				
		}
		else
		{
			//デフォルト
			int percentage = 0;
			if(DontDestroySingleton<InterstitialAdManager>.Instance != null
			   && Random.Range (0, 100) < percentage)
			{
				DontDestroySingleton<InterstitialAdManager>.Instance.AutoShowCreate();
			}
		}
	}
}
