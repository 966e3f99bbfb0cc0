using UnityEngine;

/// <summary>
/// The title screen: TitleManager, a Start button that loads Home and a More button.
/// </summary>
public static partial class Scenes
{
	static void BuildTitle()
	{
		GameObject root = Build.UIRoot();
		root.SetActive(false);
		GameObject manager = Build.Object("TitleManager", root);
		manager.AddComponent<TitleManager>();
		Build.Sprite(root, "Background", "title_bg");
		Build.Sprite(root, "Logo", "title_logo");

		TouchMessage start = Build.Button(root, "StartButton", null, null, null, "Home");
		Build.Label(start.gameObject, "Label", "Start");

		TouchMessage more = Build.Button(root, "MoreButton", manager, "OnClickMore");
		Build.Label(more.gameObject, "Label", "More");

		root.SetActive(true);
	}
}
