using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts numberStart down to zero, one step each time backSprite's fill drains from 1 (about one
/// second), then sends each SendObject's message.
/// </summary>
public class CountDown : MonoBehaviour 
{
	[System.Serializable]
	public class SendObject
	{
		public GameObject sendObject;
		public string methodName;
		public string stringParam;
	}
	
	
	
	public UISprite backSprite;
	public UISprite numberSprite;
	
	public int numberStart;
	
	int numberCurrent;
	
	bool countDownFlag = true;
	
	public GameObject frontObject;
	
	
	public List<SendObject> sendObjects;
	
	void Awake()
	{

	}


	/// <summary>
	/// Restarts the count each time the object is enabled.
	/// </summary>
	void OnEnable()
	{
		Init();
	}
	
	public void Init()
	{
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		numberCurrent = numberStart;
		numberSprite.spriteName = "num_" + numberCurrent;
		backSprite.fillAmount = 1;
		countDownFlag = true;
	}
	
	public void End()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Update () 
	{
		if(frontObject != null)
		{
			if(!frontObject.activeSelf && countDownFlag)
			{
				backSprite.fillAmount -= Time.deltaTime;
			}
		}
		else
		{
			if(countDownFlag)
			{
				backSprite.fillAmount -= Time.deltaTime;
			}
		}
		
		// Each wrap resets the fill to 1, so the count keeps going below zero unless CountDownStop
		// is received; the messages are sent only when it reaches exactly 0.
		if(backSprite.fillAmount <= 0)
		{
			backSprite.fillAmount = 1;
			numberCurrent --;
			numberSprite.spriteName = "num_" + numberCurrent;
			
			if(numberCurrent == 0)
			{
				for(int i = 0;i < sendObjects.Count;i++)
				{
					if(sendObjects[i].sendObject != null)
					{
						sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reached only by message, since it is private; Init (on enable) starts the count again.
	/// </summary>
	void CountDownStop()
	{
		countDownFlag = false;
	}
}
