using UnityEngine;
using ObveZa.Android;
using ObveZa.Android.Ad;

/// <summary>
/// The boot scene: the kept Main object (save data, game manager, BGM, fader and the game-wide
/// dialogs), the ad and phone singletons, and StartManager, which loads Title.
/// </summary>
public static partial class Scenes
{
	static void BuildStart()
	{
		// Main is built inactive, so every Awake runs once its fields are set, as a scene load does.
		GameObject main = Build.Object("Main", null, false);
		main.AddComponent<UIRoot>();
		main.AddComponent<NGUIUtilScalableUIRoot>();
		main.AddComponent<AudioSource>().loop = true;
		SaveData saveData = main.AddComponent<SaveData>();
		MainManager mainManager = main.AddComponent<MainManager>();
		SceneManager2 sceneManager = main.AddComponent<SceneManager2>();

		// The fade panel covers the screen with black; SceneManager2 drives its alpha.
		GameObject fade = Build.Object("Fade", main);
		UIPanel fadePanel = fade.AddComponent<UIPanel>();
		UISprite fadeSprite = Build.Sprite(fade, "Black", "white");
		fadeSprite.color = Color.black;
		fadeSprite.depth = 1000;
		sceneManager.fadeSprite = fadePanel;
		sceneManager.fadeTime = 0.5f;

		mainManager.saveData = saveData;
		mainManager.touchSound = Build.Child<AudioSource>(main, "TouchSound");
		mainManager.debugFlag = debugFlag;
		mainManager.clearFlag = clearFlag;
		mainManager.debugView = Build.Object("DebugView", main, false);
		Build.Label(mainManager.debugView, "Label", "debug");

		// The game-wide message window: a text and an OK button that closes it.
		MessageWindow messageWindow = Build.MessageWindow(main, "MessageWindow");
		TouchMessage ok = Build.Button(messageWindow.gameObject, "OkButton", messageWindow.gameObject, "Close");
		Build.Label(ok.gameObject, "Label", "OK");
		messageWindow.buttons.Add(ok.gameObject);
		mainManager.messageWindow = messageWindow;

		// The information dialog: title, text, and a positive and a negative button, each telling
		// MainManager and then closing the dialog.
		MessageWindow dialog = Build.MessageWindow(main, "InformationDialog");
		mainManager.informationDialog = dialog;
		mainManager.informationDialogTitle = Build.Label(dialog.gameObject, "Title");
		TouchMessage positive = Build.Button(dialog.gameObject, "PositiveButton", main, "InformationDialogPositive");
		Build.Send(positive, dialog.gameObject, "Close");
		mainManager.informationDialogPositiveLabel = Build.Label(positive.gameObject, "Label", "OK");
		TouchMessage negative = Build.Button(dialog.gameObject, "NegativeButton", main, "InformationDialogNegative");
		Build.Send(negative, dialog.gameObject, "Close");
		mainManager.informationDialogNegativeLabel = Build.Label(negative.gameObject, "Label", "Cancel");
		dialog.buttons.Add(positive.gameObject);
		dialog.buttons.Add(negative.gameObject);

		// The ad and phone plug-ins, each a kept singleton of its own.
		GameObject ad = Build.Object("InterstitialAdManager", null, false);
		ad.AddComponent<InterstitialAdManager>();
		GameObject android = Build.Object("AndroidManager", null, false);
		android.AddComponent<AndroidBackButton>();
		android.AddComponent<AndroidManager>();
		GameObject notification = Build.Object("MyNotificationManager", null, false);
		notification.AddComponent<MyNotificationManager>();

		// The boot screen itself: a logo and StartManager, which asks the fader for Title.
		GameObject root = Build.UIRoot();
		root.SetActive(false);
		Build.Sprite(root, "Logo", "logo");
		Build.Object("StartManager", root).AddComponent<StartManager>();

		main.SetActive(true);
		ad.SetActive(true);
		android.SetActive(true);
		notification.SetActive(true);
		root.SetActive(true);
	}
}
