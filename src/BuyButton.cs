using UnityEngine;

/// <summary>
/// 課金アイテムの購入ボタン
/// OpenBuyWindow opens the buy window; its buy button calls Buy, which asks the store and sends the
/// success message only when the product was paid.
/// </summary>
public class BuyButton : MonoBehaviour
{
	/// <summary>
	/// 商品ID（ProductList）
	/// </summary>
	public string productId;
	/// <summary>
	/// 購入ウインドウ
	/// </summary>
	public MessageWindow buyWindow;
	/// <summary>
	/// 購入成功時にメッセージを送る先
	/// </summary>
	public GameObject successObject;
	/// <summary>
	/// 購入成功時に送るメソッド名
	/// </summary>
	public string successMethod;

	/// <summary>
	/// 購入ウインドウを開く
	/// </summary>
	public void OpenBuyWindow()
	{
		buyWindow.openFlag = true;
	}

	/// <summary>
	/// 購入（購入ウインドウの購入ボタンから）
	/// </summary>
	public void Buy()
	{
		// An unpaid purchase grants nothing and leaves the window open for another try or a close.
		if(!Store.Purchase(productId))
		{
			return;
		}
		successObject.SendMessage(successMethod);
		buyWindow.openFlag = false;
	}
}
