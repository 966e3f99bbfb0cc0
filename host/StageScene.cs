using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The "Stage" scene (a numbered stage played by moves) and the board pieces it shares with
/// "Classic" and "Endless": the BlockManager with its block template, the time gauge, the score,
/// the combo effect, the result window and the pause menu.
/// </summary>
public static partial class Scenes
{
	public static void BuildStage()
	{
		GameObject root = Build.UIRoot();
		// Everything is made under an inactive root and woken at the end, as a loaded scene is
		// deserialized before its Awake calls.
		root.SetActive(false);

		// The manager wakes last, when the pieces it starts are awake.
		GameObject managerObject = Build.Object("StageModeManager", root, false);
		StageModeManager manager = StageParts.Add<StageModeManager>(managerObject);

		// header: stage number and moves left
		GameObject header = Build.Object("Header", root);
		header.transform.localPosition = new Vector3(0, 370, 0);
		Build.At(Build.Label(header, "StageTitle", "Stage"), -200, 0);
		manager.stageNumberText = Build.At(Build.Label(header, "stageNumberText", "1"), -140, 0);
		Build.At(Build.Label(header, "MoveTitle", "Moves"), 130, 0);
		manager.restTouchLabel = Build.At(Build.Label(header, "restTouchLabel", "0"), 200, 0);
		GameObject restScoreRoot = Build.Object("restScoreRoot", header, false);
		manager.restScoreRoot = restScoreRoot;
		manager.restScoreLabel = Build.Label(restScoreRoot, "restScoreLabel");
		manager.restScoreLabelMax = Build.Label(restScoreRoot, "restScoreLabelMax");

		// mission icons, laid out left to right while they have something left
		GameObject mission = Build.Object("Mission", root);
		mission.transform.localPosition = new Vector3(0, 290, 0);
		manager.layoutLeftPos = -160;
		manager.layoutWidth = 80;
		manager.clearBlockA = StageParts.MissionIcon(mission, "clearBlockA", "block_8_1", "clearBlockARestLabel", out manager.clearBlockARestLabel);
		manager.clearBlockB = StageParts.MissionIcon(mission, "clearBlockB", "block_9_1", "clearBlockBRestLabel", out manager.clearBlockBRestLabel);
		manager.clearBlockC = StageParts.MissionIcon(mission, "clearBlockC", "block_10_1", "clearBlockCRestLabel", out manager.clearBlockCRestLabel);
		manager.plateIcon = StageParts.MissionIcon(mission, "plateIcon", "block_6_1", "plateRestLabel", out manager.plateRestLabel);
		GameObject colorIcon = Build.Object("colorIconOriginal", mission, false);
		Build.Sprite(colorIcon, "Sprite", "block_1_1");
		Build.At(Build.Label(colorIcon, "Label", "x0"), 30, -20);
		manager.colorIconOriginal = colorIcon;

		TimeGauge timeGauge = StageParts.NewTimeGauge(root, 100, 0.01f);
		// Stages are played by moves: the gauge is kept for the manager but not shown.
		timeGauge.gameObject.SetActive(false);
		BlockManager blockManager = BuildBoard(root, timeGauge);
		Score score = StageParts.NewScore(root);
		Effect effect = StageParts.NewEffect(root);

		// items under the board
		GameObject items = Build.Object("Items", root);
		items.transform.localPosition = new Vector3(0, -330, 0);
		TouchMessage hammerButton = Build.At(Build.Button(items, "HammerButton", managerObject, "OnClickHammerButton"), -120, 0);
		hammerButton.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "item_sword";
		StageParts.Add<BreathMove>(hammerButton.transform.FindChild("Sprite").gameObject);
		manager.restHammerText = Build.At(Build.Label(hammerButton.gameObject, "restHammerText", "x0"), 30, -30);
		TouchMessage rainbowButton = Build.At(Build.Button(items, "RainbowButton", managerObject, "OnClickRainbowButton"), 120, 0);
		rainbowButton.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "item_rainbow";
		manager.rainbowSprite = StageParts.Add<BreathMove>(rainbowButton.transform.FindChild("Sprite").gameObject);
		manager.restRainbowText = Build.At(Build.Label(rainbowButton.gameObject, "restRainbowText", "x0"), 30, -30);
		manager.hammerParticle = Build.Child<ParticleSystem>(root, "hammerParticle");

		// the result: clear or game-over logo, coins, stars, lives left, retry and back
		Window resultInner;
		ResultWindow resultWindow = StageParts.NewResultWindow(root, manager, out resultInner);
		GameObject inner = resultInner.gameObject;
		manager.getCoinLabel = Build.At(Build.Label(inner, "getCoinLabel"), 0, 40);
		manager.restLifeLabel = Build.At(Build.Label(inner, "restLifeLabel", "x0"), -120, -60);
		GameObject starBase = Build.Object("starBase", inner);
		starBase.transform.localPosition = new Vector3(90, 130, 0);
		starBase.AddComponent<UISprite>().spriteName = "star";
		Build.Child<AudioSource>(starBase, "AudioSource");
		manager.starBase = starBase;
		GameObject starWaku = Build.Object("starWaku", inner);
		starWaku.transform.localPosition = new Vector3(0, 130, 0);
		starWaku.AddComponent<UISprite>().spriteName = "star_waku";
		manager.starWaku = starWaku;
		manager.particleDiray = 0.5f;
		TouchMessage retryButton = Build.At(Build.Button(inner, "RetryButton", managerObject, "Retry"), -80, -120);
		// Its sprite is its caption: retry, or next stage once a stage is cleared.
		UISprite retryLogo = retryButton.transform.FindChild("Sprite").GetComponent<UISprite>();
		retryLogo.spriteName = "logo_19";
		resultWindow.retryLogo = retryLogo;
		TouchMessage resultBack = StageParts.Captioned(Build.Button(inner, "BackButton", managerObject, "StageBack"), 80, -120, "Back");
		resultInner.tweenInvisibleObjects.Add(retryButton.gameObject);
		resultInner.tweenInvisibleObjects.Add(resultBack.gameObject);

		Window menu = StageParts.NewMenu(root, managerObject);
		TouchMessage menuBack = StageParts.Captioned(Build.Button(menu.gameObject, "BackButton", managerObject, "StageBack"), 0, -60, "Back");
		menu.tweenInvisibleObjects.Add(menuBack.gameObject);
		manager.backButtons.Add(resultBack);
		manager.backButtons.Add(menuBack);

		// windows in front of the board
		MessageWindow tutorialWindow = StageParts.NewMessageWindow(root, "TutorialWindow");
		GameObject fillter = Build.Object("fillter", tutorialWindow.gameObject);
		UISprite filterSprite = fillter.AddComponent<UISprite>();
		filterSprite.spriteName = "filter";
		filterSprite.depth = 10;
		filterSprite.alpha = 0.5f;
		tutorialWindow.transform.localPosition = new Vector3(0, 230, 0);

		MessageWindow continueWindow = StageParts.NewMessageWindow(root, "ContinueWindow");
		manager.continueWindow = continueWindow;
		TouchMessage continueButton = StageParts.WindowButton(continueWindow, "ContinueButton", managerObject, "Continue", "Continue");
		StageParts.WindowButton(continueWindow, "GiveUpButton", managerObject, "OpenGameOver", "Give up");
		manager.restContinueLabel = Build.At(Build.Label(continueWindow.gameObject, "restContinueLabel", "x0"), 0, -20);
		CountDown countDown = StageParts.Add<CountDown>(Build.Object("CountDown", continueWindow.gameObject));
		countDown.transform.localPosition = new Vector3(0, 80, 0);
		countDown.backSprite = Build.Sprite(countDown.gameObject, "backSprite", "countdown_back");
		countDown.numberSprite = Build.Sprite(countDown.gameObject, "numberSprite", "num_10");
		countDown.numberStart = 10;
		CountDown.SendObject gameOver = new CountDown.SendObject();
		gameOver.sendObject = managerObject;
		gameOver.methodName = "OpenGameOver";
		gameOver.stringParam = "";
		countDown.sendObjects.Add(gameOver);

		manager.infomationWindow = StageParts.NewMessageWindow(root, "InfomationWindow");
		StageParts.WindowButton(manager.infomationWindow, "OkButton", manager.infomationWindow.gameObject, "Close", "OK");
		manager.socialWindow = StageParts.NewMessageWindow(root, "SocialWindow");
		StageParts.WindowButton(manager.socialWindow, "CloseButton", manager.socialWindow.gameObject, "Close", "Close");

		MessageWindow facebookWindow = StageParts.NewMessageWindow(root, "FacebookSendWindow");
		manager.facebookSendWindow = facebookWindow;
		TouchMessage yes = StageParts.WindowButton(facebookWindow, "YesButton", managerObject, "OpenFacebook", "Yes");
		Build.Send(yes, facebookWindow.gameObject, "Close");
		StageParts.WindowButton(facebookWindow, "NoButton", facebookWindow.gameObject, "Close", "No");
		TouchMessage lifeButton = StageParts.WindowButton(facebookWindow, "LifeButton", null, null, "Buy lives");

		// buy windows (last, so they sit in front); each BuyButton is on the button that opens it
		manager.continueTicketBuyButton = StageParts.NewBuyButton(root, continueButton.gameObject, "ContinueBuyWindow", ProductList.CONTINUE_TICKET, managerObject, "BuySccessContinueTicket", "Buy a continue ticket?", null);
		countDown.frontObject = manager.continueTicketBuyButton.buyWindow.gameObject;
		manager.lifeBuyButton = StageParts.NewBuyButton(root, lifeButton.gameObject, "LifeBuyWindow", ProductList.LIFE_POINT_5X, managerObject, "BuySuccessLifePoint", "Buy 5 lives?", null);
		Build.Send(lifeButton, lifeButton.gameObject, "OpenBuyWindow");
		// Both tool buttons stop the board when they open their buy window; closing it resumes.
		manager.hammerIcon = StageParts.NewBuyButton(root, hammerButton.gameObject, "HammerBuyWindow", ProductList.SWORD_3X, managerObject, "BuySuccessHammer", "Buy 3 swords?", managerObject);
		manager.rainbowButton = StageParts.NewBuyButton(root, rainbowButton.gameObject, "RainbowBuyWindow", ProductList.RAINBOW_3X, managerObject, "BuySuccessRainbow", "Buy 3 rainbows?", managerObject);

		Tutorial tutorial = StageParts.Add<Tutorial>(Build.Object("Tutorial", root));
		tutorial.stageModeManager = manager;
		tutorial.blockManager = blockManager;
		tutorial.messageWindow = tutorialWindow;
		tutorial.fillter = fillter;

		manager.analyticsPageView = StageParts.Add<ObveZa.Android.Analytics.AnalyticsPageView>(Build.Object("analyticsPageView", managerObject));
		StageParts.SetGame(manager, blockManager, resultWindow, menu, timeGauge, score, effect);
		blockManager.swapSuccessCallMethodList.Add(new CallMethod(managerObject, "RestTouchDecrement", ""));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(managerObject, "CheckResult", ""));

		root.SetActive(true);
		managerObject.SetActive(true);
	}

	/// <summary>
	/// The board: a BlockManager at the centre of the UI with its Block template (sprites, plate,
	/// particles), materials, sounds, hint mark, slow-time UI, the "5 moves left" logo and the
	/// camera that maps blocks to screen points. 9x9 blocks 50 apart fill 40..440 of the 480
	/// wide screen and 160..560 of its height.
	/// </summary>
	static BlockManager BuildBoard(GameObject root, TimeGauge timeGauge)
	{
		Camera camera = Build.Child<Camera>(root, "Camera");
		GameObject managerObject = Build.Object("BlockManager", root);
		BlockManager manager = StageParts.Add<BlockManager>(managerObject);
		manager.eyeCamera = camera;
		manager.timeGauge = timeGauge;
		manager.blockTotalX = 9;
		manager.blockTotalY = 9;
		manager.blockOffsetX = 50;
		manager.blockOffsetY = 50;
		manager.blockCreateHeight = 180;
		manager.blockReleaseCount = 3;
		manager.blockColorTotal = 5;

		GameObject blockObject = Build.Object("Block", managerObject);
		blockObject.transform.localPosition = new Vector3(-200, 160, 0);
		Block block = StageParts.Add<Block>(blockObject);
		block.blockManager = manager;
		block.timeGauge = timeGauge;
		UISprite background = Build.Sprite(blockObject, "background", "block_back");
		background.depth = -2;
		background.transform.localScale = new Vector3(50, 50, 1);
		block.background = background.gameObject;
		block.plateSprite = Build.Sprite(blockObject, "plateSprite", "block_6_1");
		block.plateSprite.depth = -1;
		block.plateSprite.transform.localScale = new Vector3(50, 50, 1);
		block.sprite = Build.Sprite(blockObject, "sprite", "block_1_1");
		block.sprite.transform.localScale = new Vector3(46, 46, 1);
		block.hideSprite = Build.Sprite(blockObject, "hideSprite");
		block.hideSprite.depth = 1;
		block.hideSprite.transform.localScale = new Vector3(46, 46, 1);
		block.hideSprite.transform.localPosition = new Vector3(0, 0, -2);
		Build.Fill(block);
		manager.blockBase = block;

		for (int i = 0; i < 6; i++)
		{
			manager.particleMaterials.Add(StageParts.NewMaterial("particle_" + (i + 1)));
		}
		manager.sameColorReleaseParticeMaterial = StageParts.NewMaterial("particle_same_color");
		manager.plateExplosionMaterial = StageParts.NewMaterial("explosion_plate");
		manager.hinderExplosionMaterial = StageParts.NewMaterial("explosion_hinder");
		manager.hinder2ExplosionMaterial = StageParts.NewMaterial("explosion_hinder2");
		manager.lockExplosionMaterial = StageParts.NewMaterial("explosion_lock");
		manager.boxExplosionMaterial = StageParts.NewMaterial("explosion_box");
		manager.autoMoveBlockExplosionMaterial = StageParts.NewMaterial("explosion_auto_move");
		manager.slowBlockExplosionMaterial = StageParts.NewMaterial("explosion_slow");

		manager.hintMark = Build.Sprite(managerObject, "hintMark", "hint");
		manager.hintMark.transform.localScale = new Vector3(100, 50, 1);

		GameObject slowUI = Build.Object("slowUI", managerObject);
		slowUI.transform.localPosition = new Vector3(0, 220, 0);
		manager.slowUI = slowUI;
		manager.slowTimeLogo = Build.Sprite(slowUI, "slowTimeLogo", "logo_slow");
		UISprite slowGauge = Build.Sprite(slowUI, "slowGauge", "gauge_slow");
		manager.slowGauge = slowGauge.gameObject;
		manager.slowParticle = Build.Child<ParticleSystem>(managerObject, "slowParticle");

		UILabel moves = Build.Label(root, "Moves5Left", "5 Moves Left!");
		moves.gameObject.SetActive(false);
		TweenScale scale = StageParts.Add<TweenScale>(moves.gameObject);
		scale.from = new Vector3(0.5f, 0.5f, 1);
		scale.to = new Vector3(1.5f, 1.5f, 1);
		scale.duration = 1.5f;
		TweenAlpha alpha = StageParts.Add<TweenAlpha>(moves.gameObject);
		alpha.from = 1;
		alpha.to = 0;
		alpha.duration = 1.5f;
		alpha.eventReceiver = managerObject;
		alpha.callWhenFinished = "FinishMoves5Left";
		manager.Moves5Left = moves.gameObject;

		manager.releaseSound = Build.Child<AudioSource>(managerObject, "releaseSound");
		manager.fallFinishSound = Build.Child<AudioSource>(managerObject, "fallFinishSound");
		return manager;
	}

	/// <summary>
	/// The other pieces of a game scene, and what a loaded scene gives every component: lists,
	/// arrays and strings that are empty rather than null.
	/// </summary>
	static class StageParts
	{
		/// <summary>
		/// A component with its serialized lists, arrays, strings and [Serializable] values made
		/// empty where the script leaves them null, as Unity's deserializer does (it keeps no
		/// multidimensional arrays, so those stay null).
		/// </summary>
		public static T Add<T>(GameObject gameObject) where T : Component
		{
			T component = gameObject.AddComponent<T>();
			for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || field.IsNotSerialized || field.IsInitOnly || field.GetValue(component) != null)
					{
						continue;
					}
					Type fieldType = field.FieldType;
					if (fieldType == typeof(string))
					{
						field.SetValue(component, "");
					}
					else if (fieldType.IsArray && fieldType.GetArrayRank() == 1)
					{
						field.SetValue(component, Array.CreateInstance(fieldType.GetElementType(), 0));
					}
					else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						field.SetValue(component, Activator.CreateInstance(fieldType));
					}
					else if (fieldType.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(fieldType) && fieldType.IsSerializable && fieldType.GetConstructor(Type.EmptyTypes) != null)
					{
						field.SetValue(component, Activator.CreateInstance(fieldType));
					}
				}
			}
			return component;
		}

		/// <summary>
		/// A button placed with its caption.
		/// </summary>
		public static TouchMessage Captioned(TouchMessage button, float x, float y, string text)
		{
			Build.At(button, x, y);
			Build.Label(button.gameObject, "Label", text);
			return button;
		}

		public static Material NewMaterial(string name)
		{
			return new Material(name);
		}

		/// <summary>
		/// A mission icon (hidden until its goal has something left) with its "xN" label.
		/// </summary>
		public static GameObject MissionIcon(GameObject parent, string name, string spriteName, string labelName, out UILabel label)
		{
			UISprite icon = Build.Sprite(parent, name, spriteName);
			icon.gameObject.SetActive(false);
			label = Build.At(Build.Label(icon.gameObject, labelName, "x0"), 30, -20);
			return icon.gameObject;
		}

		public static TimeGauge NewTimeGauge(GameObject root, float maxTime, float speed)
		{
			GameObject gaugeObject = Build.Object("TimeGauge", root);
			gaugeObject.transform.localPosition = new Vector3(0, 230, 0);
			TimeGauge gauge = Add<TimeGauge>(gaugeObject);
			gauge.bgPrefab = Build.Sprite(gaugeObject, "bgPrefab", "time_bg").gameObject;
			UISprite bar = Build.At(Build.Sprite(gaugeObject, "timeGaugePrefab", "time_gauge"), -150, 0);
			bar.transform.localScale = new Vector3(300, 20, 1);
			gauge.timeGaugePrefab = bar.gameObject;
			gauge.timeLogoPrefab = Build.At(Build.Sprite(gaugeObject, "timeLogoPrefab", "time_logo"), -190, 0).gameObject;
			gauge.restTimeLabel = Build.At(Build.Label(gaugeObject, "restTimeLabel", "100%"), 190, 0);
			gauge.addTimeLabel = Build.At(Build.Label(gaugeObject, "addTimeLabel"), 190, 30);
			gauge.maxTime = maxTime;
			gauge.speed = speed;
			return gauge;
		}

		public static Score NewScore(GameObject root)
		{
			GameObject scoreObject = Build.Object("Score", root);
			scoreObject.transform.localPosition = new Vector3(0, 370, 0);
			Score score = Add<Score>(scoreObject);
			score.numberLabel = Build.Label(scoreObject, "numberLabel", "0");
			return score;
		}

		/// <summary>
		/// The combo logo: it pops up over the board for releases times combo of 6, 12, 20 and 30.
		/// </summary>
		public static Effect NewEffect(GameObject root)
		{
			GameObject effectObject = Build.Object("Effect", root);
			effectObject.transform.localPosition = new Vector3(0, 0, -50);
			Effect effect = Add<Effect>(effectObject);
			UISprite sprite = Build.Sprite(effectObject, "sprite", "effect_good");
			sprite.alpha = 0;
			sprite.depth = 30;
			effect.sprite = sprite;
			TweenColor color = Add<TweenColor>(sprite.gameObject);
			color.from = new Color(1, 1, 1, 1);
			color.to = new Color(1, 1, 1, 0);
			color.duration = 0.5f;
			color.enabled = false;
			effect.color = color;
			string[] names = { "effect_good", "effect_great", "effect_excellent", "effect_fantastic" };
			int[] combos = { 6, 12, 20, 30 };
			for (int i = 0; i < names.Length; i++)
			{
				Effect.EffectLevel level = new Effect.EffectLevel();
				level.combo = combos[i];
				level.spriteName = names[i];
				effect.effectLevel.Add(level);
			}
			return effect;
		}

		/// <summary>
		/// The result: a ResultWindow fading in the manager's logos, and its inner Window (opened
		/// after the fade) for the scene's labels and buttons, which it hides while it opens.
		/// </summary>
		public static ResultWindow NewResultWindow(GameObject root, GameManager manager, out Window window)
		{
			GameObject resultObject = Build.Object("ResultWindow", root);
			resultObject.transform.localPosition = new Vector3(0, 0, -100);
			ResultWindow result = Add<ResultWindow>(resultObject);
			manager.resultLogo = Build.At(Build.Sprite(resultObject, "resultLogo", "logo_result"), 0, 250);
			manager.clearLogo = Build.At(Build.Sprite(resultObject, "clearLogo", "logo_clear"), 0, 250);
			manager.gameOverLogo = Build.At(Build.Sprite(resultObject, "gameOverLogo", "logo_gameover"), 0, 250);
			result.resultLogo = manager.resultLogo;
			window = Add<Window>(Build.Object("Window", resultObject));
			window.gameObject.AddComponent<UISprite>().spriteName = "window";
			window.openCloseTime = 0.3f;
			result.window = window;
			manager.resultWindow = result;
			return result;
		}

		/// <summary>
		/// The pause menu Escape opens: its resume button restarts the game and closes it; the
		/// caller adds the way back.
		/// </summary>
		public static Window NewMenu(GameObject root, GameObject managerObject)
		{
			GameObject menuObject = Build.Object("MenuWindow", root);
			menuObject.transform.localPosition = new Vector3(0, 0, -100);
			menuObject.AddComponent<UISprite>().spriteName = "window";
			Window menu = Add<Window>(menuObject);
			menu.openCloseTime = 0.3f;
			TouchMessage resume = StageParts.Captioned(Build.Button(menuObject, "ResumeButton", managerObject, "StopFinish"), 0, 60, "Resume");
			Build.Send(resume, menuObject, "Close");
			menu.tweenInvisibleObjects.Add(resume.gameObject);
			return menu;
		}

		/// <summary>
		/// A closed message window with its text label.
		/// </summary>
		public static MessageWindow NewMessageWindow(GameObject root, string name)
		{
			GameObject windowObject = Build.Object(name, root, false);
			windowObject.transform.localPosition = new Vector3(0, 0, -150);
			windowObject.AddComponent<UISprite>().spriteName = "window";
			MessageWindow window = Add<MessageWindow>(windowObject);
			window.textMesh = Build.At(Build.Label(windowObject, "Label"), 0, 120);
			return window;
		}

		/// <summary>
		/// A button of a message window, in the order Open(int[]) counts them.
		/// </summary>
		public static TouchMessage WindowButton(MessageWindow window, string name, GameObject target, string method, string text)
		{
			TouchMessage button = StageParts.Captioned(Build.Button(window.gameObject, name, target, method), -100 + 100 * (window.buttons.Count % 3), -120, text);
			window.buttons.Add(button.gameObject);
			return button;
		}

		/// <summary>
		/// A BuyButton on the given object with its buy window (Buy and Close buttons; Close also
		/// resumes the game when a resume target is given).
		/// </summary>
		public static BuyButton NewBuyButton(GameObject root, GameObject owner, string windowName, string productId, GameObject successObject, string successMethod, string text, GameObject resume)
		{
			BuyButton buy = Add<BuyButton>(owner);
			buy.productId = productId;
			buy.successObject = successObject;
			buy.successMethod = successMethod;
			MessageWindow window = NewMessageWindow(root, windowName);
			window.textMesh.text = text;
			WindowButton(window, "BuyButton", owner, "Buy", "Buy");
			TouchMessage close = WindowButton(window, "CloseButton", window.gameObject, "Close", "Close");
			if (resume != null)
			{
				Build.Send(close, resume, "StopFinish");
			}
			buy.buyWindow = window;
			buy.closeButton = close.gameObject;
			return buy;
		}

		/// <summary>
		/// The fields every game manager shares.
		/// </summary>
		public static void SetGame(GameManager manager, BlockManager blockManager, ResultWindow resultWindow, Window menu, TimeGauge timeGauge, Score score, Effect effect)
		{
			manager.blockManager = blockManager;
			manager.resultWindow = resultWindow;
			manager.menuWindow = menu;
			manager.timeGauge = timeGauge;
			manager.score = score;
			manager.effect = effect;
		}
	}
}
