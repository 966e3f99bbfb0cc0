/*
 * Shows a scrollable ranking list built by cloning a template row, fed either from locally saved
 * scores or from a web request. SwitchTab is the hub: it updates the local/world flag and the
 * period, toggles the tab filter objects, then either rebuilds rows from save data or starts
 * LoadWebData, whose success handler rebuilds them from the JSON answer. A message window reports
 * loading and errors, and its touch filter decides whether a tap may dismiss it. StartIndexList
 * must run before any rebuild, since rows grow the drag collider from the default height recorded
 * there.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using ObveZa.MonoBehaviour.WWW.Json;

public class RankingManager : MonoBehaviour
{
	/// <summary>
	/// Cast to int and sent as the period field of the web request: All is 0, Today 1, Yesterday 2.
	/// </summary>
	enum Period
	{
		All,
		Today,
		Yesterday
	}

	const int indexMax = 100;

	List<RankingIndex> indexList = new List<RankingIndex>();

	const float indexHeight = 90.0f;

	Vector3 vecTemp;

	public RankingIndex indexOriginal;

	public UIDragCamera cameraDragCollider;

	public UIDraggableCamera dragCamera;

	/// <summary>
	/// Collider height before any row was added, restored at the start of each rebuild.
	/// </summary>
	float cameraDragColliderDefHeight;

	/// <summary>
	/// Shape the web JSON is read into; local scores are wrapped into the same shape.
	/// </summary>
	[System.Serializable]
	public class RankList
	{
		[System.Serializable]
		public class Rank
		{
			public int rankNo;
			public int point;
			public string userName;
			public string countryCode;
			public string insertTime;
		}
		public Rank[] rankList;
	}

	public RankList rankList;

	public GameObject localFilter;
	public GameObject worldFilter;

	public GameObject yesterdayFilter;
	public GameObject todayFilter;
	public GameObject allFillter;

	Period period;

	bool localFlag;

	JsonOperation operation = null;

	public GameObject messageWindow;
	public UILabel messageText;
	public GameObject touchFillter;

	void Start ()
	{
		StartIndexList();
		StartTab();
		StartMessageWindow();
		StartUserName();
	}
	
	void Update ()
	{
		UpdateMessageWindow();
	}

	void StartIndexList()
	{
		cameraDragColliderDefHeight = cameraDragCollider.transform.localScale.y;
	}

	public void CreateIndexList()
	{
		// Rows from the previous build are destroyed first, so a rebuild never stacks onto old
		// rows.
		for( int h = 0; h < indexList.Count; ++h )
		{
			ObveZa.Basic.GameObject.Destroy( indexList[h].gameObject );
		}
		indexList.Clear();

		// The template is made active so that clones start active; it is hidden again once all
		// rows exist.
		if( !indexOriginal.gameObject.activeSelf ) indexOriginal.gameObject.SetActive(true);
		vecTemp = cameraDragCollider.transform.localScale;
		vecTemp.y = cameraDragColliderDefHeight;
		cameraDragCollider.transform.localScale = vecTemp;

		if( localFlag )
		{
			rankList = new RankList();
			rankList.rankList = SaveData.instance.data.localScoreList.ToArray();
		}
		for( int h = 0; h < rankList.rankList.Length; ++h )
		{
			// Entries with zero points are skipped; the row just added is the last of indexList.
			if( rankList.rankList[h].point == 0 )
				continue;
			GameObject tempObj = Instantiate( indexOriginal.gameObject ) as GameObject;
			// Setting the parent keeps the world transform, so the local position and scale are
			// copied afterwards to match the template.
			tempObj.transform.parent = indexOriginal.transform.parent;
			tempObj.transform.localPosition = indexOriginal.transform.localPosition;
			tempObj.transform.localScale = indexOriginal.transform.localScale;

			indexList.Add( tempObj.GetComponent<RankingIndex>() );

			if( rankList.rankList[h] != null )
			{
				indexList[indexList.Count - 1].playerName.text = rankList.rankList[h].userName;
				indexList[indexList.Count - 1].rank.text = (h+1).ToString()+"th";
				indexList[indexList.Count - 1].date.text = rankList.rankList[h].insertTime;
				indexList[indexList.Count - 1].point.text = rankList.rankList[h].point.ToString()+"pt";
				indexList[indexList.Count - 1].country.text = rankList.rankList[h].countryCode;
				// Sprite names use the lower-case code, for example US becomes us.
				indexList[indexList.Count - 1].countrySprite.spriteName = rankList.rankList[h].countryCode.ToLower();
			}

			vecTemp = indexList[indexList.Count - 1].transform.localPosition;
			// The offset uses the array index: entry 2 sits 180 units below the template.
			vecTemp.y = indexOriginal.transform.localPosition.y - (h * indexHeight);
			indexList[indexList.Count - 1].transform.localPosition = vecTemp;

			vecTemp = cameraDragCollider.transform.localScale;
			// Three shown rows make the collider its default height plus 270.
			vecTemp.y += indexHeight;
			cameraDragCollider.transform.localScale = vecTemp;
		}

		indexOriginal.gameObject.SetActive(false);
	}

	void StartTab()
	{
		period = Period.Today;
		localFlag = true;
		// An empty name matches no case, so only the state set just above is applied and the local
		// list is built.
		SwitchTab(string.Empty);
	}

	void SwitchTab(string tabName)
	{
		switch( tabName )
		{
			// Each case returns early when that tab is already selected; period tabs also do
			// nothing while the local list is shown.
			case "Local":
				if( localFlag == true )
					return;
				localFlag = true;
				break;
			case "World":
				if( localFlag == false )
					return;
				localFlag = false;
				break;
			case "Yesterday":
				if( localFlag == true || period == Period.Yesterday )
					return;
				period = Period.Yesterday;
				break;
			case "Today":
				if( localFlag == true || period == Period.Today )
					return;
				period = Period.Today;
				break;
			case "All":
				if( localFlag == true || period == Period.All )
					return;
				period = Period.All;
				break;
		}
		// The selected tab's filter object is hidden and the others are shown; in local mode all
		// three period filters stay shown.
		if( localFlag == true )
		{
			if( localFilter.activeSelf )
				localFilter.SetActive(false);
			if( !worldFilter.activeSelf )
				worldFilter.SetActive(true);
		}
		else
		{
			if( !localFilter.activeSelf )
				localFilter.SetActive(true);
			if( worldFilter.activeSelf )
				worldFilter.SetActive(false);
		}
		
		if( localFlag == false && period == Period.Yesterday )
		{
			if( yesterdayFilter.activeSelf )
				yesterdayFilter.SetActive(false);
		}
		else
		{
			if( !yesterdayFilter.activeSelf )
				yesterdayFilter.SetActive(true);
		}
		
		if( localFlag == false && period == Period.Today )
		{
			if( todayFilter.activeSelf )
				todayFilter.SetActive(false);
		}
		else if( !todayFilter.activeSelf )
			todayFilter.SetActive(true);

		if( localFlag == false && period == Period.All )
		{
			if( allFillter.activeSelf )
				allFillter.SetActive(false);
		}
		else if( !allFillter.activeSelf )
			allFillter.SetActive(true);

		if( localFlag == false )
			LoadWebData();
		else
			CreateIndexList();
		
		// Scrolls the list back to the top after every switch.
		dragCamera.transform.localPosition = Vector3.zero;
	}

	void LoadWebData()
	{
		// Posts device ID, country and period, passing the success and failure handlers to
		// JsonManager.
		operation = JsonManager.Create( URL.LoadRankingList,
		                                LoadWebDataSuccess,
		                                LoadWebDataFailure,
		                                Post.DeviceID, Global.deviceId,
		                                Post.CountryCode, Global.country,
		                                Post.Period, ((int)period).ToString(),
		                                Post.SortType, "2");
		operation.Start();
		// A true filter flag keeps the window from closing on a tap while loading.
		OpenMessageWindow("Loading...", true);
	}

	void LoadWebDataSuccess()
	{
		// An answer that is no rank list is handled as a failed load.
		if( operation.GetJson<RankList>() == null ) { LoadWebDataFailure(); return; }
		rankList = operation.GetJson<RankList>();

		operation = null;
		CreateIndexList();

		CloseMessageWindow();
	}

	void LoadWebDataFailure()
	{
		OpenMessageWindow("Network error", false);
		// Falls back to the local list; the World tab was selected, so this switch is not skipped.
		SwitchTab("Local");
	}

	void StartMessageWindow()
	{
		CloseMessageWindow();
	}

	void UpdateMessageWindow()
	{
		// An inactive touch filter marks a message that any mouse-up may dismiss.
		if( touchFillter.activeSelf == false )
		{
			if(Input.GetMouseButtonUp(0))
			{
				CloseMessageWindow();
			}
		}
	}

	void OpenMessageWindow(string message, bool fillterFlag)
	{
		if( !messageWindow.activeSelf )
			messageWindow.SetActive(true);
		if( touchFillter.activeSelf != fillterFlag )
			touchFillter.SetActive(fillterFlag);
		messageText.text = message;
	}

	void CloseMessageWindow()
	{
		if( messageWindow.activeSelf )
			messageWindow.SetActive(false);
		// Closing re-enables the filter, so only a message opened with a false flag leaves it off.
		if( !touchFillter.activeSelf )
			touchFillter.SetActive(true);
	}

	public UIInput uiInput;

	void StartUserName()
	{
		uiInput.text = SaveData.instance.data.userName;
	}

	/// <summary>
	/// Writes the typed name to save data, saves it, then has MainManager reload user status.
	/// </summary>
	void SaveUserName()
	{
		SaveData.instance.data.userName = uiInput.text;
		SaveData.instance.Save();
		MainManager.instance.InitUserStatus();
	}
}
