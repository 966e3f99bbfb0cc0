using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ボタンのスクリプト
/// On click it plays the touch sound, sends each message, then loads nextSceneName when it is set.
/// </summary>
public class TouchMessage : MonoBehaviour
{
	[System.Serializable]
	public class SendObject
	{
		public GameObject sendObject;
		public string methodName;
		public string stringParam;
	}

	/// <summary>
	/// クリック時にメッセージを送る先
	/// </summary>
	public List<SendObject> sendObjects = new List<SendObject>();
	/// <summary>
	/// クリック時に読み込むシーン（空なら読み込まない）
	/// </summary>
	public string nextSceneName;

	void OnClick()
	{
		//ボタン音
		if(!SaveData.instance.data.muteFlag && MainManager.instance != null && MainManager.instance.touchSound != null)
		{
			MainManager.instance.touchSound.Play();
		}

		for(int i = 0; i < sendObjects.Count; i++)
		{
			if(sendObjects[i].sendObject == null || string.IsNullOrEmpty(sendObjects[i].methodName))
			{
				continue;
			}
			if(string.IsNullOrEmpty(sendObjects[i].stringParam))
			{
				sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
			}
		}

		//シーン移動
		if(!string.IsNullOrEmpty(nextSceneName))
		{
			SceneManager2.instance.Load(nextSceneName);
		}
	}
}
