/*
 * Runs a full-screen fade as a per-frame state machine. StartFadeOut and StartFadeIn only set
 * mode. The next Update builds a Fade that moves the sprite between transparent and opaque black
 * over FADE_TIME seconds of real time. When the fade completes, the matching SceneManager callback
 * is invoked. Time.realtimeSinceStartup ignores Time.timeScale, so fades still run while the game
 * is time-paused.
 */
using UnityEngine;

/// <summary>
/// 暗転処理 シーンによる切り替えもこれ
/// </summary>
public class LoadManager : MonoBehaviour
{
	/// <summary>
	/// 暗転モードタイプ
	/// </summary>
	public enum Mode
	{
		/// <summary>
		/// 無
		/// </summary>
		None = 0, 
		/// <summary>
		/// フェードイン開始処理
		/// </summary>
		FadeInSet, 
		/// <summary>
		/// フェードイン
		/// </summary>
		FadeIn, 
		/// <summary>
		/// フェードイン終了
		/// </summary>
		FinishFadeIn, 
		/// <summary>
		/// フェードアウト処理
		/// </summary>
		FadeOutSet, 
		/// <summary>
		/// フェードアウト
		/// </summary>
		FadeOut, 
		/// <summary>
		/// フェードアウト終了
		/// </summary>
		FinishFadeOut
	}
	/// <summary>
	/// データ 暗転時間
	/// </summary>
	public const float FADE_TIME = 0.5f;
	/// <summary>
	/// 暗転背景
	/// </summary>
	public UISprite background;
	/// <summary>
	/// 暗転モードタイプ
	/// </summary>
	public Mode mode = Mode.FadeIn;
	/// <summary>
	/// シーンマネージャー
	/// </summary>
	public SceneManager scene;
	/// <summary>
	/// 暗転の処理のデータクラス
	/// </summary>
	public Fade fade;
	

	// Update is called once per frame
	void Update()
	{	
		// One handler runs per frame; the *Set states let callers request a fade from anywhere,
		// and the sprite setup happens on the following Update.
		switch (mode) {
			case Mode.None: //- 無
				None();
				break;
			case Mode.FadeInSet: // フェードイン処理
				FadeInSet();
				break;
			case Mode.FadeIn: //- フェードイン
				FadeIn();
				break;
			case Mode.FinishFadeIn: // フェードインの終了処理
				FinishFadeIn();
				break;
			case Mode.FadeOutSet: //　フェードアウト処理
				FadeOutSet();
				break;
			case Mode.FadeOut: // フェードアウト
				FadeOut();
				break;
			case Mode.FinishFadeOut: // フェードアウトを終了処理
				FinishFadeOut();
				break;
		}
	}
	//- 無
	private void None()
	{

	}
	// フェードイン開始処理
	private void FadeInSet()
	{	
		background.enabled = true;
		// Fade-in goes from opaque black to transparent, and the Fade constructor paints the start
		// colour at once, so the screen is black on this same frame.
		fade = new Fade(background, FADE_TIME, new Color(0, 0, 0, 1), new Color(0, 0, 0, 0));
		mode = Mode.FadeIn;
	}	
	// フェードイン
	private void FadeIn()
	{	
		// The null check covers the initial FadeIn mode, where no Fade exists yet, so nothing
		// happens until a Start method is called.
		if (fade != null && fade.Update()) {
			mode = Mode.FinishFadeIn;
		}
	}
	// フェードイン終了
	private void FinishFadeIn()
	{
		// Only fade-in disables the sprite so it stops covering the screen; fade-out leaves it
		// enabled and opaque.
		background.enabled = false;
		scene.FinishFadeIn();
		mode = Mode.None;
	}	
	//　フェードアウト処理
	private void FadeOutSet()
	{
		background.enabled = true;
		fade = new Fade(background, FADE_TIME, new Color(0, 0, 0, 0), new Color(0, 0, 0, 1));
		mode = Mode.FadeOut;
	}	
	// フェードアウト
	private void FadeOut()
	{	
		if (fade != null && fade.Update()) {
			mode = Mode.FinishFadeOut;
		}
	}
	// フェードアウトを終了処理
	private void FinishFadeOut()
	{
		scene.FinishFadeOut();
	}

	/// <summary>
	/// // 暗転開始
	/// </summary>
	public void StartFadeOut()
	{
		mode = Mode.FadeOutSet;
	}
	/// <summary>
	/// // 暗転終了
	/// </summary>
	public void StartFadeIn()
	{
		mode = Mode.FadeInSet;
	}

	/// <summary>
	/// 暗転の処理のデータクラス
	/// </summary>
	public class Fade
	{
		public UISprite sprite;
		public float time;
		public Color startColor;
		public Color endColor;
		public float startTime;
		public float progressTime;

		public Fade(UISprite sprite, float time, Color startColor, Color endColor)
		{
			this.sprite = sprite;
			this.time = time;
			this.startColor = startColor;
			this.endColor = endColor;
			this.sprite.color = this.startColor;
			progressTime = Time.realtimeSinceStartup;
		}
		public bool Update()
		{
			// Color.Lerp clamps the factor to 0..1: with time 0.5 and 0.25 s elapsed the factor is
			// 0.5, so alpha is halfway, and after 0.5 s it stays at the end colour.
			sprite.color = Color.Lerp(startColor, endColor, (Time.realtimeSinceStartup - progressTime) / time);
			if (time <= (Time.realtimeSinceStartup - progressTime)) {
				return true;
			}
			return false;
		}
	}

}
