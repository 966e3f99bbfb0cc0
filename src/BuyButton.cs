using UnityEngine;

/// <summary>
/// 課金アイテムの購入ボタン
/// OpenBuyWindow opens the buy window; its buy button calls Buy, which pays with coins when the
/// button has a coin price and asks the store otherwise, and sends the success message only when
/// it was paid.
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
	/// コインでの価格（0 ならストアで購入）
	/// </summary>
	public int coinPrice;
	/// <summary>
	/// 購入ウインドウの閉じるボタン
	/// </summary>
	public GameObject closeButton;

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
		// An unpaid purchase, or too few coins, grants nothing and leaves the window open for
		// another try or a close.
		if(coinPrice > 0)
		{
			if(SaveData.instance.data.coin < coinPrice)
			{
				return;
			}
			SaveData.instance.data.coin -= coinPrice;
			SaveData.instance.Save();
		}
		else if(!Store.Purchase(productId))
		{
			return;
		}
		successObject.SendMessage(successMethod);
		// Closed by its Close button, so the game goes on as when the player closes it.
		closeButton.SendMessage("OnClick");
	}
}
