using UnityEngine;

/// <summary>
/// リザルトウインドウ
/// Open fades resultLogo in, then opens the window. The result counts as open while this object is
/// active.
/// </summary>
public class ResultWindow : MonoBehaviour
{
	/// <summary>
	/// フェードインするロゴ（クリア・ゲームオーバーで差し替える）
	/// </summary>
	public UISprite resultLogo;
	/// <summary>
	/// リトライボタンのロゴ
	/// </summary>
	public UISprite retryLogo;
	/// <summary>
	/// ランキング送信フラグ
	/// </summary>
	public bool rankingSendFlag;
	/// <summary>
	/// ロゴの後に開くウインドウ
	/// </summary>
	public Window window;

	private bool resultLogoFade = false;

	void Update()
	{
		UpdateOpenAnimation();
	}

	/// <summary>
	/// 非表示にして初期状態に戻す
	/// </summary>
	public void InitOpenAnimation()
	{
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}

		resultLogo.alpha = 0;
		resultLogoFade = false;
		// A window left open by an earlier result is closed first, so the next Open opens it again.
		window.Close();
		window.Init();
	}

	/// <summary>
	/// 表示してロゴのフェードを始める
	/// </summary>
	public void Open()
	{
		if(resultLogoFade)
		{
			return;
		}

		resultLogoFade = true;
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	void UpdateOpenAnimation()
	{
		if(resultLogoFade)
		{
			resultLogo.alpha += Time.deltaTime;
			// Stops once alpha reaches 1, then opens the window.
			if(resultLogo.alpha >= 1)
			{
				resultLogoFade = false;
				ResultFadeFinish();
			}
		}
	}

	void ResultFadeFinish()
	{
		//リザルトウインドウ表示
		window.Open();
	}
}
