using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Ranking: RankingManager lists the local scores or the server's, copying its RankingIndex row;
	/// tabs pick local or world and the world period; the name input saves the player's name.
	/// </summary>
	static void BuildRanking()
	{
		GameObject root = Build.UIRoot();
		RankingManager manager = Build.Child<RankingManager>(root, "RankingManager");
		GameObject go = manager.gameObject;

		Build.Sprite(root, "background", "bg_1");

		// The list: a camera dragged over the rows, its drag area, and the row template.
		manager.dragCamera = Build.Child<UIDraggableCamera>(root, "dragCamera");
		manager.dragCamera.gameObject.AddComponent<Camera>();
		manager.cameraDragCollider = Build.Child<UIDragCamera>(root, "cameraDragCollider");
		manager.cameraDragCollider.draggableCamera = manager.dragCamera;
		manager.cameraDragCollider.gameObject.AddComponent<BoxCollider>();
		manager.cameraDragCollider.transform.localScale = new Vector3(480, 500, 1);
		GameObject list = Build.Object("List", root);
		manager.indexOriginal = Build.Child<RankingIndex>(list, "RankingIndex");
		manager.indexOriginal.transform.localPosition = new Vector3(0, 200, 0);
		Build.Sprite(manager.indexOriginal.gameObject, "frame", "ranking_frame");
		manager.indexOriginal.rank = Build.Label(manager.indexOriginal.gameObject, "rank");
		manager.indexOriginal.countrySprite = Build.Sprite(manager.indexOriginal.gameObject, "countrySprite");
		manager.indexOriginal.country = Build.Label(manager.indexOriginal.gameObject, "country");
		manager.indexOriginal.playerName = Build.Label(manager.indexOriginal.gameObject, "playerName");
		manager.indexOriginal.point = Build.Label(manager.indexOriginal.gameObject, "point");
		manager.indexOriginal.date = Build.Label(manager.indexOriginal.gameObject, "date");

		// Tabs: each carries the filter that dims it while another tab is chosen.
		GameObject tabs = Build.Object("Tabs", root);
		manager.localFilter = RankingTab(tabs, "LocalButton", go, "Local", "localFilter");
		manager.worldFilter = RankingTab(tabs, "WorldButton", go, "World", "worldFilter");
		manager.todayFilter = RankingTab(tabs, "TodayButton", go, "Today", "todayFilter");
		manager.yesterdayFilter = RankingTab(tabs, "YesterdayButton", go, "Yesterday", "yesterdayFilter");
		manager.allFillter = RankingTab(tabs, "AllButton", go, "All", "allFillter");

		// The player's name: the input, its label copied to the shown name, and the save button.
		GameObject userName = Build.Object("UserName", root);
		manager.uiInput = Build.Child<UIInput>(userName, "uiInput");
		Build.Sprite(manager.uiInput.gameObject, "background", "input_frame");
		UILabel inputLabel = Build.Label(manager.uiInput.gameObject, "Label");
		InputName inputName = Build.Child<InputName>(userName, "InputName");
		inputName.uiLabel = inputLabel;
		inputName.textMesh = Build.Label(inputName.gameObject, "textMesh");
		SelectBuild.Button(userName, "SaveButton", "button", go, "SaveUserName");

		SelectBuild.Button(root, "BackButton", "back_button", null, null, "Home");

		// The message window ("Loading...", "Network error"); its touch filter blocks touches while
		// it waits for the server.
		manager.messageWindow = Build.Object("messageWindow", root);
		manager.touchFillter = Build.Sprite(manager.messageWindow, "touchFillter", "filter").gameObject;
		Build.Sprite(manager.messageWindow, "frame", "window_frame");
		manager.messageText = Build.Label(manager.messageWindow, "messageText");
	}

	/// <summary>
	/// A tab button sending SwitchTab with its name; returns its filter.
	/// </summary>
	static GameObject RankingTab(GameObject parent, string name, GameObject manager, string tab, string filterName)
	{
		TouchMessage touch = SelectBuild.Button(parent, name, "tab", manager, "SwitchTab", null, tab);
		Build.Label(touch.gameObject, "Label", tab);
		return Build.Sprite(touch.gameObject, filterName, "tab_filter").gameObject;
	}
}
