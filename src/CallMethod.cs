using UnityEngine;

/// <summary>
/// 後から呼び出すメソッド（送り先、メソッド名、引数）
/// Send messages the method to the object; a missing receiver is not an error.
/// </summary>
[System.Serializable]
public class CallMethod
{
	/// <summary>
	/// メッセージを送る先
	/// </summary>
	public GameObject gameObject;
	/// <summary>
	/// 呼び出すメソッド名
	/// </summary>
	public string method;
	/// <summary>
	/// 引数
	/// </summary>
	public string param;

	public CallMethod(GameObject gameObject, string method, string param)
	{
		this.gameObject = gameObject;
		this.method = method;
		this.param = param;
	}

	/// <summary>
	/// メッセージを送る
	/// </summary>
	public void Send()
	{
		// The receiver may already be gone, e.g. after its scene was left.
		if(gameObject != null)
		{
			gameObject.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
