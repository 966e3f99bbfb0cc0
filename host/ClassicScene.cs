using UnityEngine;

/// <summary>
/// The "Classic" scene: the board against the clock. A tap starts the timer, each level's score
/// raises its speed, and the result opens when time runs out.
/// </summary>
public static partial class Scenes
{
	public static void BuildClassic()
	{
		GameObject root = Build.UIRoot();
		root.SetActive(false);
		// The manager wakes last, when the pieces it starts are awake.
		GameObject managerObject = Build.Object("ClassicModeManager", root, false);
		ClassicModeManager manager = StageParts.Add<ClassicModeManager>(managerObject);

		GameObject header = Build.Object("Header", root);
		header.transform.localPosition = new Vector3(0, 370, 0);
		Build.At(Build.Label(header, "LevelTitle", "Level"), -200, 0);
		manager.levelLabel = Build.At(Build.Label(header, "levelLabel", "1"), -140, 0);

		TimeGauge timeGauge = StageParts.NewTimeGauge(root, 100, 2);
		BlockManager blockManager = BuildBoard(root, timeGauge);
		Score score = StageParts.NewScore(root);
		Effect effect = StageParts.NewEffect(root);

		// The level-up logo waits above the screen; a level up brings it down over the board.
		UISprite clearLogo = Build.Sprite(root, "ClearLogo", "logo_level_up");
		clearLogo.transform.localPosition = new Vector3(0, 800, -50);
		manager.ClearLogo = clearLogo.gameObject;
		manager.levelUpScore = new int[] { 300, 500, 700, 900, 1100 };
		manager.levelUpAddTimerSpeed = 0.5f;
		manager.maxTimerSpeed = 5;

		Window resultInner;
		ResultWindow resultWindow = StageParts.NewResultWindow(root, manager, out resultInner);
		TouchMessage retry = StageParts.Captioned(Build.Button(resultInner.gameObject, "RetryButton", null, null, null, "Classic"), -80, -120, "Retry");
		resultWindow.retryLogo = retry.transform.FindChild("Sprite").GetComponent<UISprite>();
		resultWindow.retryLogo.spriteName = "logo_19";
		TouchMessage back = StageParts.Captioned(Build.Button(resultInner.gameObject, "BackButton", null, null, null, "Home"), 80, -120, "Back");
		resultInner.tweenInvisibleObjects.Add(retry.gameObject);
		resultInner.tweenInvisibleObjects.Add(back.gameObject);

		Window menu = StageParts.NewMenu(root, managerObject);
		TouchMessage menuBack = StageParts.Captioned(Build.Button(menu.gameObject, "BackButton", null, null, null, "Home"), 0, -60, "Back");
		menu.tweenInvisibleObjects.Add(menuBack.gameObject);

		StageParts.SetGame(manager, blockManager, resultWindow, menu, timeGauge, score, effect);
		root.SetActive(true);
		managerObject.SetActive(true);
	}
}
