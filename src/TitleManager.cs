using UnityEngine;

/// <summary>
/// タイトル画面の管理
/// </summary>
public class TitleManager : MonoBehaviour
{
	/// <summary>
	/// 「もっと見る」ボタンのリンク（MainManager が広告4から設定する）
	/// </summary>
	public static string moreUrl;

	/// <summary>
	/// 「もっと見る」ボタンを押した時
	/// </summary>
	public void OnClickMore()
	{
		// The address arrives with the ad list, so before that the button does nothing.
		if(!string.IsNullOrEmpty(moreUrl))
		{
			Application.OpenURL(moreUrl);
		}
	}
}
