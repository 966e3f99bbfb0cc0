using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Record: RecordManager fills the statistics and trophy windows from their row templates;
	/// two tabs switch between them.
	/// </summary>
	static void BuildRecord()
	{
		GameObject root = Build.UIRoot();
		RecordManager manager = Build.Child<RecordManager>(root, "RecordManager");
		GameObject go = manager.gameObject;

		Build.Sprite(root, "background", "bg_1");

		manager.draggableCamera = Build.Child<Camera>(root, "draggableCamera");
		UIDraggableCamera dragCamera = manager.draggableCamera.gameObject.AddComponent<UIDraggableCamera>();

		// Statistics: the row template and the drag area of its list.
		manager.recordWindow = Build.Object("recordWindow", root);
		manager.cameraDragCollider_record = RecordDragCollider(manager.recordWindow, "cameraDragCollider_record", dragCamera);
		manager.recordIndexOriginal = Build.Child<RecordIndex>(manager.recordWindow, "RecordIndex");
		manager.recordIndexOriginal.transform.localPosition = new Vector3(0, 250, 0);
		Build.Sprite(manager.recordIndexOriginal.gameObject, "frame", "record_frame");
		manager.recordIndexOriginal.titleText = Build.Label(manager.recordIndexOriginal.gameObject, "titleText");
		manager.recordIndexOriginal.valueText = Build.Label(manager.recordIndexOriginal.gameObject, "valueText");
		manager.recordIndexHeight = 90;

		// Trophies: the row template and the drag area of its list.
		manager.trophyWindow = Build.Object("trophyWindow", root);
		manager.cameraDragCollider_trophy = RecordDragCollider(manager.trophyWindow, "cameraDragCollider_trophy", dragCamera);
		manager.trophyIndexOriginal = Build.Child<TrophyIndex>(manager.trophyWindow, "TrophyIndex");
		manager.trophyIndexOriginal.transform.localPosition = new Vector3(0, 250, 0);
		Build.Sprite(manager.trophyIndexOriginal.gameObject, "frame", "record_frame");
		manager.trophyIndexOriginal.trophy = Build.Sprite(manager.trophyIndexOriginal.gameObject, "trophy", "trophy");
		manager.trophyIndexOriginal.titleText = Build.Label(manager.trophyIndexOriginal.gameObject, "titleText");
		manager.trophyIndexHeight = 90;

		// Tabs: each carries the filter that dims it while the other is chosen.
		GameObject tabs = Build.Object("Tabs", root);
		manager.recordTabFilter = RecordTab(tabs, "RecordButton", go, "Record", "recordTabFilter");
		manager.trophyTabFilter = RecordTab(tabs, "TrophyButton", go, "Trophy", "trophyTabFilter");

		SelectBuild.Button(root, "BackButton", "back_button", null, null, "Home");
	}

	static UIDragCamera RecordDragCollider(GameObject parent, string name, UIDraggableCamera dragCamera)
	{
		UIDragCamera collider = Build.Child<UIDragCamera>(parent, name);
		collider.draggableCamera = dragCamera;
		collider.gameObject.AddComponent<BoxCollider>();
		collider.transform.localScale = new Vector3(480, 500, 1);
		return collider;
	}

	/// <summary>
	/// A tab button sending SwitchTab with its name; returns its filter.
	/// </summary>
	static GameObject RecordTab(GameObject parent, string name, GameObject manager, string tab, string filterName)
	{
		TouchMessage touch = SelectBuild.Button(parent, name, "tab", manager, "SwitchTab", null, tab);
		Build.Label(touch.gameObject, "Label", tab);
		return Build.Sprite(touch.gameObject, filterName, "tab_filter").gameObject;
	}
}
