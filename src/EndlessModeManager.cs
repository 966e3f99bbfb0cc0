using UnityEngine;

public class EndlessModeManager : GameManager 
{

	void Awake()
	{
		StageData.stageNumber = -1;
	}
	
	void Start () 
	{
		// Init sets the score to 0, so the saved score must be restored after it.
		Init();
		
		//スコアを引き継ぐ
		score.currentValue = SaveData.instance.data.endressScore;
	}
	void Update () 
	{
		base.Update();
		
		//スコアを記録する
		SaveData.instance.data.endressScore = score.currentValue;
	}
	
	void OpenResult()
	{
		resultWindow.Open();
		blockManager.stopFlag = true;
	}
	
	void CloseResult()
	{
		resultWindow.InitOpenAnimation();
		blockManager.stopFlag = false;
	}
}
