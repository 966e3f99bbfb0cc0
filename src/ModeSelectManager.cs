using UnityEngine;
using System.Collections.Generic;

public class ModeSelectManager : MonoBehaviour 
{
	public List<UISprite> touchModeButtons = new List<UISprite>();
	public LoginBonus loginBonusWindow;
	public UILabel energyPoint;
	public int energyMoveWork;
	public List<UILabel> coinText;
	public int coinMoveWork;
	public DropItem dropItemOriginal;
	
	void Start () 
	{
		InitLoginBonus();
		
		//タッチモードのボタンを設定する
		SetTouchModeActive("EnergyButtonSprite");
		
		InitDropItem();
		
		InitEnergyPoint();
		InitCoin();
	}
	
	void Update () 
	{
		UpdateEnergyPoint();
		UpdateCoin();
	}
	
	//Loginボーナス　回数が2回以上あればウインドウに飛ばす
	void InitLoginBonus()
	{
		// loginTotal, not totalLoginDay, gates the window; the window itself then checks the
		// server.
		if(SaveData.instance.data.loginTotal > 1 
			&& !loginBonusWindow.gameObject.activeSelf)
		{
			loginBonusWindow.gameObject.SetActive(true);
		}
	}
	
	void InitEnergyPoint()
	{
		energyMoveWork = SaveData.instance.data.energyPoint;
	}
	
	void UpdateEnergyPoint()
	{
		// Integer steps of one ninth of the gap. Once the remaining step would be under 1 (gap
		// under 9), the value jumps straight to the target. From 0 to 100: 11, 20, 29…
		energyMoveWork += (SaveData.instance.data.energyPoint - energyMoveWork) / 9;
		//１以下で差し引きしたら表示が上がるまで時間がかかるため１以下の場合全て加算する
		if((SaveData.instance.data.energyPoint - energyMoveWork) / 9 < 1)
		{
			energyMoveWork = SaveData.instance.data.energyPoint;
		}
		
		energyPoint.text = energyMoveWork.ToString();
	}
	
	void SetTouchModeActive(string activeButtonName)
	{
		Color inActiveColor = new Color(0.5f, 0.5f, 0.5f, 1);
		
		for(int i = 0; i < touchModeButtons.Count; i++)
		{
			if(touchModeButtons[i].name == activeButtonName)
			{
				touchModeButtons[i].color = Color.white;
			}
			else
			{
				touchModeButtons[i].color = inActiveColor;
			}
		}
	}
	
	void InitCoin()
	{
		coinMoveWork = SaveData.instance.data.coin;
	}
	
	void UpdateCoin()
	{
		coinMoveWork += (SaveData.instance.data.coin - coinMoveWork) / 9;
		
		//１以下で差し引きしたら表示が上がるまで時間がかかるため１以下の場合全て加算する
		if((SaveData.instance.data.coin - coinMoveWork) / 9 < 1)
		{
			coinMoveWork = SaveData.instance.data.coin;
		}
		
		for(int i = 0; i < coinText.Count; i++)
		{
			coinText[i].text = "" + coinMoveWork;
		}
	}
	
	//Drop Item
	//アイテム産出処理
	void InitDropItem()
	{
		//オリジナルを非表示に
		if(dropItemOriginal.gameObject.activeSelf)
		{
			dropItemOriginal.gameObject.SetActive(false);
		}
		
		//ドロップアイテムが存在している分だけドロップボタンを生成
		for(int i = 0; i < SaveData.instance.data.intDataList[0]; i++)
		{
			CreateDropItem();
		}
	}
	
	public void CreateDropItem()
	{
		// The template is turned on only while it is copied so the copy starts active, then off
		// again.
		if(!dropItemOriginal.gameObject.activeSelf)
		{
			dropItemOriginal.gameObject.SetActive(true);
		}
		
		//オリジナルを生成、必要なデータを変更
		DropItem item = Instantiate(dropItemOriginal) as DropItem;
		item.transform.parent = dropItemOriginal.transform.parent;
		item.transform.localScale = dropItemOriginal.transform.localScale;
		item.transform.localPosition = new Vector3(Random.Range(-200.0f, 200.0f),Random.Range(-200.0f, 200.0f),dropItemOriginal.transform.localPosition.z);
		if(dropItemOriginal.gameObject.activeSelf)
		{
			dropItemOriginal.gameObject.SetActive(false);
		}
	}
}
