using UnityEngine;

/// <summary>
/// The "Endless" scene: the board with no goal; the score carries over between visits, and a
/// button shows the result and closes it again to play on.
/// </summary>
public static partial class Scenes
{
	public static void BuildEndless()
	{
		GameObject root = Build.UIRoot();
		root.SetActive(false);
		// The manager wakes last, when the pieces it starts are awake.
		GameObject managerObject = Build.Object("EndlessModeManager", root, false);
		EndlessModeManager manager = StageParts.Add<EndlessModeManager>(managerObject);

		TimeGauge timeGauge = StageParts.NewTimeGauge(root, 100, 0.01f);
		// Endless play has no clock: the gauge is kept for the manager but not shown.
		timeGauge.gameObject.SetActive(false);
		BlockManager blockManager = BuildBoard(root, timeGauge);
		Score score = StageParts.NewScore(root);
		Effect effect = StageParts.NewEffect(root);
		StageParts.Captioned(Build.Button(root, "ResultButton", managerObject, "OpenResult"), 0, -330, "Result");

		Window resultInner;
		ResultWindow resultWindow = StageParts.NewResultWindow(root, manager, out resultInner);
		TouchMessage close = StageParts.Captioned(Build.Button(resultInner.gameObject, "CloseButton", managerObject, "CloseResult"), -80, -120, "Close");
		resultWindow.retryLogo = close.transform.FindChild("Sprite").GetComponent<UISprite>();
		resultWindow.retryLogo.spriteName = "logo_close";
		TouchMessage back = StageParts.Captioned(Build.Button(resultInner.gameObject, "BackButton", null, null, null, "Home"), 80, -120, "Back");
		resultInner.tweenInvisibleObjects.Add(close.gameObject);
		resultInner.tweenInvisibleObjects.Add(back.gameObject);

		Window menu = StageParts.NewMenu(root, managerObject);
		TouchMessage menuBack = StageParts.Captioned(Build.Button(menu.gameObject, "BackButton", null, null, null, "Home"), 0, -60, "Back");
		menu.tweenInvisibleObjects.Add(menuBack.gameObject);

		StageParts.SetGame(manager, blockManager, resultWindow, menu, timeGauge, score, effect);
		root.SetActive(true);
		managerObject.SetActive(true);
	}
}
