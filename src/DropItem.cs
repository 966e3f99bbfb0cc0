using UnityEngine;
using System.Collections;
using ObveZa.MonoBehaviour.WWW.Json;

public class DropItem : MonoBehaviour {
	
	//エネルギーポイント加算処理用
	private enum ItemType
	{
		Coin_A,
		Coin_B,
		Energy_A,
		Energy_B
	}
	
	private ItemType itemType;
	
	public GameObject coin;
	public GameObject energyPoint;
	
	public ParticleSystem destroyParticle;	
		
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Overall odds: 85% 250 coins, about 10% 1500 coins, about 4% 10 energy, about 1% 50 energy.
	/// Each later branch uses a new roll on what is left.
	/// </summary>
	void OnClick()
	{
		Vector3 targetPos;
		
		//コイン獲得(確立85％で250)
		if(Random.Range(0, 100) < 85)
		{
			itemType = ItemType.Coin_A;
			targetPos = coin.transform.position + (Vector3.back * 10f);
		}
		//コイン獲得(確立10％で1500)
		else if(Random.Range(0, 15) < 10)
		{
			itemType = ItemType.Coin_B;			
			targetPos = coin.transform.position + (Vector3.back * 10f);
		}
		//エネルギー獲得(確立80％で10)
		else if(Random.Range(0, 5) < 4)
		{
			itemType = ItemType.Energy_A;
			targetPos = energyPoint.transform.position + (Vector3.back * 10f);
		}
		//エネルギー獲得(確立20％で50)
		else
		{
			itemType = ItemType.Energy_B;
			targetPos = energyPoint.transform.position + (Vector3.back * 10f);
		}
		
		Hashtable _iTweenData = new Hashtable();
		_iTweenData.Add ("x", targetPos.x);
		_iTweenData.Add ("y", targetPos.y);
		_iTweenData.Add ("z", targetPos.z);
		_iTweenData.Add("time", 1);
		_iTweenData.Add("oncomplete", "GetTweenEnd");
		_iTweenData.Add("easetype", iTween.EaseType.easeInBack);
		iTween.MoveTo (this.gameObject, _iTweenData);
	}
	
	private void GetTweenEnd()
	{
		switch(itemType)
		{
		case ItemType.Coin_A:
			SaveData.instance.data.coin += 250;
			break;
			
		case ItemType.Coin_B:
			SaveData.instance.data.coin += 1500;
			break;
			
		case ItemType.Energy_A:
			SaveData.instance.data.energyPoint += 10;
			break;
			
		case ItemType.Energy_B:
			SaveData.instance.data.energyPoint += 50;
			break;
		}

		// Matches the increment in LoginBonus, so the stored count equals the uncollected items.
		SaveData.instance.data.intDataList[0]--;
		
		destroyParticle.transform.position = transform.position;
		destroyParticle.Play();
		// The particle system must be outside this object for it to keep playing after Destroy.
		Destroy(gameObject);
	}
}
