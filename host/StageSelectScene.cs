using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// StageSelect000: the stage map (StageSelectManager with ten StageIcon templates it copies into
	/// rows), the life display, world buttons and the ready, level check, facebook and life buy windows.
	/// </summary>
	static void BuildStageSelect()
	{
		GameObject root = Build.UIRoot();
		StageSelectManager manager = Build.Child<StageSelectManager>(root, "StageSelectManager");
		GameObject go = manager.gameObject;

		manager.background = Build.Sprite(root, "background", "bg_3");

		// The map: a camera the player drags up and down over the icons, and its drag area.
		manager.dragCamera = Build.Child<UIDraggableCamera>(root, "dragCamera");
		manager.dragCamera.gameObject.AddComponent<Camera>();
		manager.cameraDragCollider = Build.Child<UIDragCamera>(root, "cameraDragCollider");
		manager.cameraDragCollider.draggableCamera = manager.dragCamera;
		manager.cameraDragCollider.gameObject.AddComponent<BoxCollider>();
		manager.cameraDragCollider.transform.localScale = new Vector3(480, 800, 1);

		// Ten icons climbing one screen in a zigzag; each copied row sits copyOffsetY above the last.
		GameObject stages = Build.Object("Stages", root);
		float[] iconX = { -120, 0, 120, 60, -60, -120, 0, 120, 60, -60 };
		manager.stageIcons = new List<StageIcon>();
		manager.stageIconsAll = new List<StageIcon>();
		for (int j = 0; j < 10; j++)
		{
			StageIcon icon = StageIconTemplate(stages, "StageIcon" + j);
			icon.transform.localPosition = new Vector3(iconX[j], -315 + j * 70, 0);
			manager.stageIcons.Add(icon);
		}
		manager.copyOffsetY = 700;
		manager.iconParticle = Build.Child<ParticleSystem>(go, "iconParticle");
		manager.stageParticle = Build.Child<ParticleSystem>(stages, "stageParticle");
		manager.animeFilter = Build.Sprite(root, "animeFilter", "filter").gameObject;
		manager.animeFilter.SetActive(false);

		// Lives: the surplus count, the refill timer, the heart and the button that offers more.
		GameObject life = Build.Object("Life", root);
		manager.heart = Build.Sprite(life, "Heart", "heart").gameObject.AddComponent<Heart>();
		manager.restLifeText = Build.Label(life, "restLifeText");
		manager.timerLabel = Build.Label(life, "timerLabel");
		MessageWindow buyWindow = SelectBuild.Window(root, "lifePointBuyWindow", "5 lives");
		TouchMessage lifeButton = SelectBuild.Button(life, "LifePointBuyButton", "shop_button", go, "OpenLifePointBuyWindow");
		manager.lifePointBuyButton = lifeButton.gameObject.AddComponent<BuyButton>();
		manager.lifePointBuyButton.productId = ProductList.LIFE_POINT_5X;
		manager.lifePointBuyButton.buyWindow = buyWindow;
		manager.lifePointBuyButton.successObject = go;
		manager.lifePointBuyButton.successMethod = "BuySuccessLifePoint";
		SelectBuild.WindowButton(buyWindow, "BuyButton", manager.lifePointBuyButton.gameObject, "Buy");
		manager.lifePointBuyButton.closeButton = SelectBuild.WindowButton(buyWindow, "CloseButton", buyWindow.gameObject, "Close").gameObject;

		// World paging and the switch between the normal and difficult maps; each reloads the map.
		manager.nextWorldButton = SelectBuild.Button(root, "NextWorldButton", "arrow_next", go, "SetNextWorld", "StageSelect000").gameObject;
		manager.prevWorldButton = SelectBuild.Button(root, "PrevWorldButton", "arrow_prev", go, "SetPrevWorld", "StageSelect000").gameObject;
		manager.difficultWorldButton = SelectBuild.Button(root, "DifficultWorldButton", "stage_icon_2", go, "SetDifficultWorld", "StageSelect000").gameObject;

		manager.backButton = SelectBuild.Button(root, "BackButton", "back_button", null, null, "Home").GetComponent<UISprite>();

		// The ready window, opened by an unlocked icon: play, close, the treasure of a difficult
		// stage and the two icon ad spots.
		manager.readyWindow = SelectBuild.Window(root, "readyWindow", "READY");
		SelectBuild.WindowButton(manager.readyWindow, "PlayButton", go, "Play");
		SelectBuild.WindowButton(manager.readyWindow, "CloseButton", manager.readyWindow.gameObject, "Close");
		manager.treasureWindow = Build.Object("treasureWindow", manager.readyWindow.gameObject);
		manager.treasureSprite = Build.Sprite(manager.treasureWindow, "treasureSprite", "frame_6_5");
		manager.treasureItem = Build.Sprite(manager.treasureWindow, "treasureItem", "dragon_egg");
		manager.treasureItem.transform.localPosition = new Vector3(32, 0, 0);
		manager.treasureNum = Build.Label(manager.treasureWindow, "treasureNum", "x1");
		manager.treasureNum.transform.localPosition = new Vector3(80, 0, 0);
		manager.directTapIconTarget = Build.Child<ObveZa.Android.Ad.DirectTapIconTarget>(manager.readyWindow.gameObject, "directTapIconTarget");
		manager.nendAdIconTarget = Build.Child<ObveZa.Android.Ad.NendAdIconTarget>(manager.readyWindow.gameObject, "nendAdIconTarget");

		// Opened by Play with only its first button when the dragons' rarity is too low.
		manager.levelCheckWindow = SelectBuild.Window(root, "levelCheckWindow", "");
		SelectBuild.WindowButton(manager.levelCheckWindow, "OkButton", manager.levelCheckWindow.gameObject, "Close");

		// Opened by Play with no lives left: a facebook post refills them.
		manager.facebookSendWindow = SelectBuild.Window(root, "facebookSendWindow", "");
		TouchMessage yes = SelectBuild.WindowButton(manager.facebookSendWindow, "YesButton", go, "OpenFacebook");
		Build.Send(yes, manager.facebookSendWindow.gameObject, "Close");
		SelectBuild.WindowButton(manager.facebookSendWindow, "NoButton", manager.facebookSendWindow.gameObject, "Close");
	}

	/// <summary>
	/// One stage icon: frame, three digits, lock, clear mark and three stars; a button once unlocked.
	/// </summary>
	static StageIcon StageIconTemplate(GameObject parent, string name)
	{
		GameObject o = Build.Object(name, parent);
		o.AddComponent<BoxCollider>();
		o.AddComponent<TouchMessage>();
		StageIcon icon = o.AddComponent<StageIcon>();
		icon.sprite = Build.Sprite(o, "sprite", "frame_6_1");
		icon.num3 = Build.Sprite(o, "num3", "num_0");
		icon.num3.transform.localPosition = new Vector3(-24, 0, 0);
		icon.num2 = Build.Sprite(o, "num2", "num_0");
		icon.num1 = Build.Sprite(o, "num1", "num_0");
		icon.num1.transform.localPosition = new Vector3(24, 0, 0);
		icon.lockObject = Build.Sprite(o, "lockObject", "clear_mark").gameObject;
		icon.lockIcon = Build.Sprite(o, "lockIcon", "frame_6_lock").gameObject;
		icon.star1 = Build.Sprite(o, "star1", "star_0");
		icon.star1.transform.localPosition = new Vector3(-24, -36, 0);
		icon.star2 = Build.Sprite(o, "star2", "star_0");
		icon.star2.transform.localPosition = new Vector3(0, -40, 0);
		icon.star3 = Build.Sprite(o, "star3", "star_0");
		icon.star3.transform.localPosition = new Vector3(24, -36, 0);
		return icon;
	}
}

/// <summary>
/// Small scene parts shared by the stage select, ranking and record builders.
/// </summary>
static class SelectBuild
{
	/// <summary>
	/// A button whose own object carries its sprite and collider, sending the method to the target
	/// and then loading the next scene, when given.
	/// </summary>
	public static TouchMessage Button(GameObject parent, string name, string spriteName, GameObject target = null, string method = null, string nextScene = null, string param = null)
	{
		GameObject o = Build.Object(name, parent);
		o.AddComponent<UISprite>().spriteName = spriteName;
		o.AddComponent<BoxCollider>();
		TouchMessage touch = o.AddComponent<TouchMessage>();
		if (target != null)
		{
			Build.Send(touch, target, method, param);
		}
		touch.nextSceneName = nextScene;
		return touch;
	}

	/// <summary>
	/// A closed MessageWindow with its text label; buttons are added with WindowButton.
	/// </summary>
	public static MessageWindow Window(GameObject parent, string name, string text)
	{
		GameObject o = Build.Object(name, parent, false);
		Build.Sprite(o, "frame", "window_frame");
		MessageWindow window = o.AddComponent<MessageWindow>();
		window.textMesh = Build.Label(o, "text", text);
		return window;
	}

	/// <summary>
	/// A button of the window, in the order Open(int[]) numbers them.
	/// </summary>
	public static TouchMessage WindowButton(MessageWindow window, string name, GameObject target, string method)
	{
		TouchMessage touch = Button(window.gameObject, name, "button", target, method);
		Build.Label(touch.gameObject, "Label", name.Replace("Button", ""));
		window.buttons.Add(touch.gameObject);
		return touch;
	}
}
