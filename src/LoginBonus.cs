using UnityEngine;
using System.IO;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// Asks the server whether a login bonus is due, then lays out a grid of day icons and grants the
/// item for the current day.
/// </summary>
public class LoginBonus : MonoBehaviour 
{
	//通算ログイン
	private const string totalText1Jp = "通算ログイン";
	//日目
	private const string totalText2Jp = "日目";
	
	//en
	//通算ログイン
	private const string totalText1En = "Day ";
	//日目
	private const string totalText2En = " total login.";
	
	//連続ログイン
	private const string continueText1Jp = "連続ログイン";
	//日目
	private const string continueText2Jp = "日目";
	
	//en
	//連続ログイン
	private const string continueText1En = "Day ";
	//日目
	private const string continueText2En = " consecutive login.";
	
	
	[System.Serializable]
	public class LoginBonusFlag
	{
		public int bonus_flg;
		public int is_renzoku;
		public bool eof;
	}
	
	public enum Items {None, Heart, Continue, Coin, Energy}
	
	public UISprite loginBonusLogo;
	public bool loginBonusLogoFade;
	public Window window;
	public GameObject Filter;
	
	private LoginBonusFlag loginBonusFlag;
	private JsonOperation loginBonusOperation;
	
	private int bonusFlag;
	private int continueFlag;
	
	private GameObject particle;
	
	//ボーナスの原点
	public GameObject bonusBase;
	//それぞれの間隔
	public Vector3 offsetPos;
	//Ｙ軸　１列当たりのカウント
	public int bonusTotalY;
	public int ContinuDay;
	
	private Vector3 pos;
	
	private bool particleFlag = false;
	
	private List<GameObject> bonusList = new List<GameObject>();
	private List<string> spriteItemNames = new List<string>(){
		string.Empty,
		"life",
		"continue",
		"coin",
		"soul"
	};
	
	public UILabel totalLabel;
	public UILabel continueLabel;
	
	public List<Items> items;
	public List<Vector2> spriteScls;

	void Awake()
	{
	}
	void Start()
	{
		InitOpenAnimation();
	}

	void Update()
	{
		UpdateOpenAnimation();
	}
	
	public void InitOpenAnimation()
	{
		//フラグが立ってたら初期化する
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
			Filter.gameObject.SetActive(false);
		}
		
		loginBonusLogo.alpha = 0;
		loginBonusLogoFade = false;
		window.Init();
		
		// A failed request does nothing, so the window stays hidden.
		loginBonusOperation = JsonManager.Create(URL.UtilFlags,
			LoginBonusFlagSuccess,
			LoginBonusFlagFailure,
			Post.DeviceID, Global.deviceId, 
			Post.CountryCode, Global.country.ToLower()
			);
		loginBonusOperation.Start();
	}
	
	void UpdateOpenAnimation()
	{
		if(loginBonusLogoFade)
		{
			loginBonusLogo.alpha += Time.deltaTime;
			// Stops once alpha reaches 1, then opens the window.
			if(loginBonusLogo.color.a >= 1)
			{
				loginBonusLogoFade = false;
				ResultFadeFinish();
			}
		}
	}
	
	private void LoginBonusFlagSuccess()
	{
		loginBonusFlag = loginBonusOperation.GetJson<LoginBonusFlag>();
		bonusFlag = loginBonusFlag.bonus_flg;
		continueFlag = loginBonusFlag.is_renzoku;
		
		if(bonusFlag == 1)
		{
			InitLoginBonus();
			Open();
		}
	}
	
	private void LoginBonusFlagFailure()
	{
	}
	
	public void Open()
	{
		if(loginBonusLogoFade)
		{
			return;
		}
		
		loginBonusLogoFade = true;
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		if(!Filter.gameObject.activeSelf)
		{
			Filter.gameObject.SetActive(true);
		}
	}
	
	private void ResultFadeFinish()
	{
		//ボーナスウインドウ表示
		window.Open();
		// particle is set only in InitLoginBonus, which runs before Open, so it is always assigned
		// by the time this runs.
		if(!particle.activeSelf && particleFlag)
		{
			particle.SetActive(true);
		}
	}
	
	public void InitLoginBonus()
	{
		int j = 0;

		GameObject bonusIcon,bonusFilter,bonusFrame,bonusCheck;
		// Integer division: item counts not divisible by bonusTotalY lose the remainder, and those
		// icons are never built.
		int bonusTotalX = items.Count / bonusTotalY;
		particleFlag = false;
		// Each login adds one pending drop item; DropItem takes one away when collected.
		SaveData.instance.data.intDataList[0]++;
						
		//ドロップアイテム（パーツ集め）
		ModeSelectManager modeSelectManager = FindObjectOfType(typeof(ModeSelectManager)) as ModeSelectManager;
		// Needs a ModeSelectManager in the scene.
		modeSelectManager.CreateDropItem();
		
		
		//連続ログイン
		if(continueFlag == 1)
		{
			SaveData.instance.data.continueLoginTotal++;
			ContinuDay = SaveData.instance.data.continueLoginTotal;
		}
		else
		{
			SaveData.instance.data.continueLoginTotal = 1;
			ContinuDay = 1;
		}
		
		SaveData.instance.data.totalLoginDay++;
		
		if(Global.country == "JP")
		{
			//ログインする度にラベルの中身が更新される
			continueLabel.text = continueText1Jp + SaveData.instance.data.continueLoginTotal.ToString() + continueText2Jp;
			
			//ログインする度にラベルの中身が更新される
			totalLabel.text = totalText1Jp + SaveData.instance.data.totalLoginDay.ToString() + totalText2Jp;
		}
		else
		{
			continueLabel.text = continueText1En + SaveData.instance.data.continueLoginTotal.ToString() + continueText2En;
			
			//ログインする度にラベルの中身が更新される
			totalLabel.text = totalText1En + SaveData.instance.data.totalLoginDay.ToString() + totalText2En;
		}

		particle = gameObject.transform.FindChild("Panel/Window/BonusParticle").gameObject;
		
		for(int i = 0; i < bonusTotalY; i++)
		{
			for(int x = 0; x < bonusTotalX; x++)
			{
				bonusList.Add((GameObject)Instantiate(bonusBase));
				j = x + i * bonusTotalX;
				
				//全体から見た座標
				pos = Vector3.zero;
				// Centers the grid on bonusBase: with 7 columns, x runs from -3 to +3 offsets.
				pos.x = (float)(offsetPos.x * (x - System.Math.Floor( bonusTotalX /2f)))+bonusBase.transform.localPosition.x;
				pos.y = (float)(offsetPos.y * -(i - System.Math.Floor( bonusTotalY /2f)))+bonusBase.transform.localPosition.y;
				pos.z = offsetPos.z;
				
				bonusList[j].transform.parent = bonusBase.transform.parent;
				bonusList[j].transform.localScale = bonusBase.transform.localScale;
				bonusList[j].transform.localRotation = bonusBase.transform.localRotation;
				bonusList[j].transform.localPosition = pos;
				
				bonusList[j].name = "bonus_" +x +"_"+ i;
				bonusIcon = bonusList[j].transform.FindChild("BonusIcon").gameObject;
								
				//ログイン済みの効果
				if(j > ((ContinuDay - 1) % items.Count))
				{
					bonusFilter = bonusList[j].transform.FindChild("BonusFilter").gameObject;
					bonusCheck = bonusList[j].transform.FindChild("BonusCheck").gameObject;
					
					if(bonusFilter.activeSelf)
					{
						bonusFilter.SetActive(false);
					}
					if(bonusCheck.activeSelf)
					{
						bonusCheck.SetActive(false);
					}
					Destroy(bonusIcon.gameObject.GetComponent<BreathMove>());
					
				}
				//今回ログイン分の動き
				else if(j == ((ContinuDay - 1) % items.Count))
				{
					bonusFilter = bonusList[j].transform.FindChild("BonusFilter").gameObject;
					bonusCheck = bonusList[j].transform.FindChild("BonusCheck").gameObject;
					bonusFrame = bonusList[j].transform.FindChild("BonusFrame").gameObject;

					if(bonusFilter.activeSelf)
					{
						bonusFilter.SetActive(false);
					}
					
					if(bonusCheck.activeSelf)
					{
						bonusCheck.SetActive(false);
					}
					
					bonusFrame.GetComponent<UISprite>().spriteName = "login_bonus_frame_2";
					pos = bonusList[j].transform.localPosition;
					
					//ログインしたアイコンより上に表示するためのZ値
					pos.z = -100;
					particle.transform.localPosition = pos;
					
					// Grants the item for today's slot. This runs once per successful server
					// check.
					presentBonus(items[j]);
					
					if(items[j] != Items.None)
					{
						//ログインボーナスあり
						particleFlag = true;
					}
				}
				else
				{
					Destroy(bonusIcon.gameObject.GetComponent<BreathMove>());
				}
				
				//各種ログインボーナスアイコンを更新
				if(j < items.Count)
				{
					if(items[j] == Items.None)
					{
						if(bonusIcon.activeSelf)
						{
							bonusIcon.SetActive(false);
						}
					}
					else
					{
						if(!bonusIcon.activeSelf)
						{
							bonusIcon.SetActive(true);
						}
						
						// spriteItemNames follows the order of the Items enum, so both must change
						// together.
						bonusIcon.GetComponent<UISprite>().spriteName = spriteItemNames[(int)items[j]];
					}
				}
			}
		}
		
		if(bonusBase.activeSelf)
		{
			bonusBase.SetActive(false);
		}
	}
	
	void close()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
		
		if(Filter.gameObject.activeSelf)
		{
			Filter.gameObject.SetActive(false);
		}
	}

	void presentBonus(Items item)
	{
		switch(item)
		{
		case Items.Continue:
			
			SaveData.instance.data.continuePoint ++;
			
			break;
			
		case Items.Heart:
			
			SaveData.instance.data.chancePoint ++;
			
			break;
			
		case Items.Coin:
			
			SaveData.instance.data.coin += 100;
			
			break;
			
		case Items.Energy:
			
			SaveData.instance.data.energyPoint += 5;
			
			break;
		}
	}
}
