using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home screen: the dragons and their windows, the touch-mode buttons, energy and coin labels,
/// drop items, the login bonus, settings, the tutorial window and the mode buttons.
/// </summary>
public static partial class Scenes
{
	static void BuildHome()
	{
		// Everything is built under an inactive root, so each Awake runs once the fields are set.
		GameObject root = Build.UIRoot();
		root.SetActive(false);
		Build.Sprite(root, "Background", "home_bg");

		GameObject modeObject = Build.Object("ModeSelectManager", root);
		ModeSelectManager modeSelect = modeObject.AddComponent<ModeSelectManager>();
		GameObject monsterObject = Build.Object("MonsterManager", root);
		MonsterManager monsterManager = monsterObject.AddComponent<MonsterManager>();

		// Energy and coins at the top; the drop items fly to their icons.
		GameObject header = Build.Object("Header", root);
		header.transform.localPosition = new Vector3(0, 360, 0);
		UISprite energyIcon = Build.At(Build.Sprite(header, "EnergyIcon", "soul"), -200, 0);
		modeSelect.energyPoint = Build.At(Build.Label(header, "EnergyPoint", "0"), -150, 0);
		UISprite coinIcon = Build.At(Build.Sprite(header, "CoinIcon", "coin"), 60, 0);
		modeSelect.coinText = new List<UILabel>();
		modeSelect.coinText.Add(Build.At(Build.Label(header, "CoinText", "0"), 110, 0));

		// Touch mode: Infomation opens a dragon's window, Energy feeds it Soul.
		GameObject touchMode = Build.Object("TouchMode", root);
		touchMode.transform.localPosition = new Vector3(0, 290, 0);
		modeSelect.touchModeButtons = new List<UISprite>();
		modeSelect.touchModeButtons.Add(HomeKit.TouchModeButton(touchMode, "InfomationButtonSprite", "Infomation", modeObject, monsterObject, -100));
		modeSelect.touchModeButtons.Add(HomeKit.TouchModeButton(touchMode, "EnergyButtonSprite", "Energy", modeObject, monsterObject, 100));

		// The dragons: twelve named by their index in MonsterData, three a row.
		GameObject monsters = Build.Object("Monsters", monsterObject);
		monsterManager.monsters = new List<Monster>();
		for (int i = 0; i < 12; i++)
		{
			monsterManager.monsters.Add(HomeKit.NewMonster(monsters, i, -140 + 140 * (i % 3), 190 - 130 * (i / 3)));
		}
		monsterManager.touchMode = MonsterManager.TouchMode.Energy;
		monsterManager.touchEffect = Build.Child<ParticleSystem>(monsterObject, "TouchEffect");
		monsterManager.levelUpEffect = Build.Child<ParticleSystem>(monsterObject, "LevelUpEffect");
		monsterManager.LevelUpLogo = Build.Sprite(monsterObject, "LevelUpLogo", "level_up");
		monsterManager.LevelUpLogo.alpha = 0;

		// The mode buttons.
		GameObject modes = Build.Object("ModeButtons", root);
		modes.transform.localPosition = new Vector3(0, -330, 0);
		HomeKit.SceneButton(modes, "StageButton", "Stage", "StageSelect000", -200);
		HomeKit.SceneButton(modes, "ClassicButton", "Classic", "Classic", -100);
		HomeKit.SceneButton(modes, "EndlessButton", "Endless", "Endless", 0);
		HomeKit.SceneButton(modes, "RankingButton", "Ranking", "Ranking", 100);
		HomeKit.SceneButton(modes, "RecordButton", "Record", "Record", 200);

		// Drop items: a hidden template copied once per pending item; its destroy particle stays
		// outside it so it keeps playing after the item is gone.
		GameObject drops = Build.Object("DropItems", root);
		GameObject dropObject = Build.Object("DropItem", drops, false);
		DropItem dropItem = dropObject.AddComponent<DropItem>();
		Build.Sprite(dropObject, "Sprite", "drop_item");
		dropObject.AddComponent<BoxCollider>();
		dropItem.coin = coinIcon.gameObject;
		dropItem.energyPoint = energyIcon.gameObject;
		dropItem.destroyParticle = Build.Child<ParticleSystem>(drops, "DropItemParticle");
		modeSelect.dropItemOriginal = dropItem;

		// The dragon windows.
		MessageWindow infomation = Build.MessageWindow(root, "InfomationWindow");
		HomeKit.CloseButton(infomation, "CloseButton", "x");
		HomeKit.CloseButton(infomation, "OkButton", "OK");
		monsterManager.infomationWindow = infomation;
		monsterManager.infoWindow = HomeKit.NewMonsterInfo(root);
		HomeKit.NewShop(root, monsterManager, modeSelect);

		// Settings: the open button stays out of the window, whose buttons talk to Setting.
		GameObject settingObject = Build.Object("Setting", root);
		Setting setting = settingObject.AddComponent<Setting>();
		Build.At(HomeKit.Labelled(Build.Button(settingObject, "SettingButton", settingObject, "Open"), "Setting"), 200, 360);
		MessageWindow settingWindow = Build.MessageWindow(settingObject, "SettingWindow");
		settingWindow.text = "Setting";
		setting.window = settingWindow;
		setting.soundLabel = Build.At(Build.Sprite(settingWindow.gameObject, "SoundLabel"), -80, 60);
		TouchMessage sound = Build.At(Build.Button(settingWindow.gameObject, "SoundButton", settingObject, "ToggleMute"), 100, 60);
		setting.SoundCheckSprite = Build.Sprite(sound.gameObject, "SoundCheckSprite", "check");
		setting.notificationLabel = Build.At(Build.Sprite(settingWindow.gameObject, "NotificationLabel"), -80, -20);
		TouchMessage notice = Build.At(Build.Button(settingWindow.gameObject, "NotificationButton", settingObject, "ToggleNotification"), 100, -20);
		setting.NotificationCheckSprite = Build.Sprite(notice.gameObject, "NotificationCheckSprite", "check");
		TouchMessage settingClose = HomeKit.Labelled(Build.Button(settingWindow.gameObject, "CloseButton", settingObject, "Close"), "Close");
		settingWindow.buttons.Add(settingClose.gameObject);

		// The tutorial icon window: closed until its icon on Home opens it; its stage button leads
		// to the stage select.
		GameObject tutorialObject = Build.Object("TutorialWindow", root, false);
		TutorialWindow tutorial = tutorialObject.AddComponent<TutorialWindow>();
		Build.Sprite(tutorialObject, "Background", "window");
		tutorial.textMesh = Build.Label(tutorialObject, "Text", "Let's play the stages!");
		TouchMessage tutorialStage = HomeKit.Labelled(Build.Button(tutorialObject, "TutorialStageButton", tutorialObject, "Close", null, "StageSelect000"), "Stage");
		tutorial.tutorialButton_Stage = tutorialStage.gameObject;
		tutorial.buttons.Add(tutorialStage.gameObject);
		tutorial.buttons.Add(HomeKit.CloseButton(tutorial, "CloseButton", "Close"));
		// The closed window is inactive and takes no message, so its icon switches it on.
		TouchMessage tutorialIcon = Build.At(HomeKit.Labelled(Build.Button(root, "TutorialButton"), "Tutorial"), 200, 290);
		tutorialIcon.gameObject.AddComponent<UIButtonActivate>().target = tutorialObject;

		HomeKit.NewLoginBonus(root, modeSelect);

		root.SetActive(true);
	}
}

/// <summary>
/// Builders for the home scene's repeated parts.
/// </summary>
static class HomeKit
{
	/// <summary>
	/// Gives a button a Label child and returns it.
	/// </summary>
	public static TouchMessage Labelled(TouchMessage button, string text)
	{
		Build.Label(button.gameObject, "Label", text);
		return button;
	}

	/// <summary>
	/// A button that loads a scene.
	/// </summary>
	public static TouchMessage SceneButton(GameObject parent, string name, string text, string scene, float x)
	{
		return Build.At(Labelled(Build.Button(parent, name, null, null, null, scene), text), x, 0);
	}

	/// <summary>
	/// A button of the window that closes it; it is added to the window's buttons.
	/// </summary>
	public static GameObject CloseButton(MessageWindow window, string name, string text)
	{
		TouchMessage button = Labelled(Build.Button(window.gameObject, name, window.gameObject, "Close"), text);
		window.buttons.Add(button.gameObject);
		return button.gameObject;
	}

	/// <summary>
	/// A touch-mode button: its sprite is lit by ModeSelectManager, and it sets MonsterManager's mode.
	/// </summary>
	public static UISprite TouchModeButton(GameObject parent, string name, string mode, GameObject modeSelect, GameObject monsterManager, float x)
	{
		TouchMessage button = Build.Button(parent, name, modeSelect, "SetTouchModeActive", name);
		Build.Send(button, monsterManager, "SetTouchMode", mode);
		Build.Label(button.gameObject, "Label", mode);
		Build.At(button, x, 0);
		UISprite sprite = button.gameObject.AddComponent<UISprite>();
		sprite.spriteName = "bt_" + mode.ToLower();
		return sprite;
	}

	/// <summary>
	/// A dragon: its object is named after its index, with sprite, level gauge and labels.
	/// </summary>
	public static Monster NewMonster(GameObject parent, int index, float x, float y)
	{
		GameObject gameObject = Build.Object(index.ToString(), parent);
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		Monster monster = gameObject.AddComponent<Monster>();
		gameObject.AddComponent<BoxCollider>();
		monster.attribute = new Monster.Attribute();
		monster.textures = new List<Texture2D>();
		monster.monsterNameJpList = new List<string>();
		monster.monsterNameEnList = new List<string>();
		monster.descriptionJpList = new List<string>();
		monster.descriptionEnList = new List<string>();
		// The real scene's names and texts aren't here: a plain placeholder for each level.
		for (int level = 1; level <= MonsterData.attributeArray[index].textureArray.Length; level++)
		{
			monster.monsterNameJpList.Add("ドラゴン" + index + " Lv" + level);
			monster.monsterNameEnList.Add("Dragon " + index + " Lv" + level);
			monster.descriptionJpList.Add("ドラゴン" + index + "の説明 Lv" + level);
			monster.descriptionEnList.Add("About dragon " + index + " at Lv" + level);
		}
		monster.sprite = Build.Sprite(gameObject, "Sprite");
		Build.Sprite(gameObject, "LevelGaugeBase", "gauge_base").transform.localPosition = new Vector3(0, -50, 0);
		monster.levelGauge = Build.At(Build.Sprite(gameObject, "LevelGauge", "gauge"), 0, -50).gameObject;
		monster.levelLabel = Build.At(Build.Label(gameObject, "LevelLabel"), -30, -65);
		monster.rarityLabel = Build.At(Build.Label(gameObject, "RarityLabel"), 30, -65);
		return monster;
	}

	/// <summary>
	/// The dragon's information window: the window itself opens and closes, the holder stays
	/// active so its prev and next buttons can reach it.
	/// </summary>
	public static MonsterInfoWindow NewMonsterInfo(GameObject parent)
	{
		GameObject holder = Build.Object("MonsterInfoWindow", parent);
		MonsterInfoWindow info = holder.AddComponent<MonsterInfoWindow>();
		MessageWindow window = Build.MessageWindow(holder, "Window");
		info.window = window;
		GameObject w = window.gameObject;
		info.monsterNameLabel = Build.At(Build.Label(w, "MonsterNameLabel"), 0, 200);
		info.monsterSprite = Build.At(Build.Sprite(w, "MonsterSprite"), 0, 100);
		info.levelLabel = Build.At(Build.Label(w, "LevelLabel"), 0, 0);
		info.expLabel = Build.At(Build.Label(w, "ExpLabel"), 0, -30);
		info.rarityLabel = Build.At(Build.Label(w, "RarityLabel"), 0, -60);
		info.descriptionLabel = window.textMesh;
		info.prevButton = Build.At(Labelled(Build.Button(w, "PrevButton", holder, "OpenPrev"), "<"), -180, 100).gameObject;
		info.nextButton = Build.At(Labelled(Build.Button(w, "NextButton", holder, "OpenNext"), ">"), 180, 100).gameObject;
		CloseButton(window, "CloseButton", "Close");
		return info;
	}

	/// <summary>
	/// The shop and its energy buy button and buy window.
	/// </summary>
	public static void NewShop(GameObject parent, MonsterManager monsterManager, ModeSelectManager modeSelect)
	{
		MessageWindow shop = Build.MessageWindow(parent, "ShopWindow");
		shop.text = "Shop";
		modeSelect.coinText.Add(Build.At(Build.Label(shop.gameObject, "CoinText", "0"), 0, 150));
		CloseButton(shop, "CloseButton", "Close");

		TouchMessage buyButton = Labelled(Build.Button(shop.gameObject, "EnergyBuyButton"), "Soul");
		BuyButton energyBuy = buyButton.gameObject.AddComponent<BuyButton>();
		Build.Send(buyButton, buyButton.gameObject, "OpenBuyWindow");
		shop.buttons.Add(buyButton.gameObject);

		// The buy window lies inside the shop, so the buy button is there whenever it is open.
		MessageWindow buyWindow = Build.MessageWindow(shop.gameObject, "EnergyBuyWindow");
		buyWindow.text = "10 Soul for 500 coins?";
		TouchMessage buy = Labelled(Build.Button(buyWindow.gameObject, "BuyButton", buyButton.gameObject, "Buy"), "Buy");
		buyWindow.buttons.Add(buy.gameObject);
		// Soul is bought with coins: 500 coins (two drop items or stage clears) for 10 Soul.
		energyBuy.closeButton = CloseButton(buyWindow, "CloseButton", "Close");
		energyBuy.buyWindow = buyWindow;
		energyBuy.coinPrice = 500;
		energyBuy.successObject = monsterManager.gameObject;
		energyBuy.successMethod = "BuySuccessEnergy";
		monsterManager.buyEnergyPoint = 10;

		monsterManager.shopWindow = shop;
		monsterManager.energyBuyButton = energyBuy;
	}

	/// <summary>
	/// The login bonus: its filter beside it, a logo that fades in, then a window of seven days.
	/// </summary>
	public static void NewLoginBonus(GameObject parent, ModeSelectManager modeSelect)
	{
		GameObject filter = Build.Object("Filter", parent, false);
		UISprite filterSprite = Build.Sprite(filter, "Sprite", "white");
		filterSprite.color = new Color(0, 0, 0, 0.5f);

		// Inactive until ModeSelectManager.InitLoginBonus wakes it from the second login on.
		GameObject bonusObject = Build.Object("LoginBonus", parent, false);
		LoginBonus bonus = bonusObject.AddComponent<LoginBonus>();
		bonus.Filter = filter;
		modeSelect.loginBonusWindow = bonus;
		GameObject panel = Build.Object("Panel", bonusObject);
		panel.AddComponent<UIPanel>();
		bonus.loginBonusLogo = Build.At(Build.Sprite(panel, "Logo", "login_bonus_logo"), 0, 250);
		bonus.loginBonusLogo.alpha = 0;

		// The window is made inactive so its Awake sees its lists.
		GameObject windowObject = Build.Object("Window", panel, false);
		Window window = windowObject.AddComponent<Window>();
		window.openCloseTime = 0.3f;
		window.tweenInvisibleObjects = new List<GameObject>();
		window.sendGameObjects = new List<Window.SendGameObject>();
		bonus.window = window;
		Build.Sprite(windowObject, "Background", "window");
		bonus.totalLabel = Build.At(Build.Label(windowObject, "TotalLabel"), 0, 120);
		bonus.continueLabel = Build.At(Build.Label(windowObject, "ContinueLabel"), 0, 80);
		GameObject particle = Build.Object("BonusParticle", windowObject, false);
		particle.AddComponent<ParticleSystem>();

		// One day's slot, copied seven times in a row around its own place.
		GameObject bonusBase = Build.Object("BonusBase", windowObject);
		bonusBase.transform.localPosition = new Vector3(0, 0, 0);
		UISprite icon = Build.Sprite(bonusBase, "BonusIcon");
		icon.gameObject.AddComponent<BreathMove>().rotMoveRadius = new Vector3(0, 0, 10);
		Build.Sprite(bonusBase, "BonusFilter", "login_bonus_filter");
		Build.Sprite(bonusBase, "BonusFrame", "login_bonus_frame_1");
		Build.Sprite(bonusBase, "BonusCheck", "login_bonus_check");
		bonus.bonusBase = bonusBase;
		bonus.offsetPos = new Vector3(62, 0, 0);
		bonus.bonusTotalY = 1;
		bonus.items = new List<LoginBonus.Items>
		{
			LoginBonus.Items.Coin,
			LoginBonus.Items.Energy,
			LoginBonus.Items.Heart,
			LoginBonus.Items.Coin,
			LoginBonus.Items.Energy,
			LoginBonus.Items.Continue,
			LoginBonus.Items.Coin,
		};
		bonus.spriteScls = new List<Vector2>();

		TouchMessage close = Labelled(Build.Button(windowObject, "CloseButton", bonusObject, "close"), "Close");
		Build.At(close, 0, -120);
		window.tweenInvisibleObjects.Add(close.gameObject);
		windowObject.SetActive(true);
	}
}
