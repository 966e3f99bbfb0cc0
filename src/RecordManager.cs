/*
 * Builds two lists from save data at start, a record list of four text rows and a trophy list
 * whose icons are lit or dimmed by thresholds, and shows one at a time through SwitchTab. Rows are
 * clones of a template, stacked downward, and each list has a drag collider sized to its row
 * count. The default collider height must be read before either list resizes its collider, which
 * is why InitCameraDragCollider comes first in Start. Each frame the first record row is rewritten
 * with the running play time.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordManager : MonoBehaviour
{
	Vector3 tempVec;

	public Camera draggableCamera;

	public GameObject recordTabFilter;
	public GameObject trophyTabFilter;

	public GameObject recordWindow;
	public GameObject trophyWindow;
	
	/// <summary>
	/// False by default, so InitTab's switch to Record is not skipped.
	/// </summary>
	bool recordWindowFlag;
	
	public RecordIndex recordIndexOriginal;

	public float recordIndexHeight;

	public TrophyIndex trophyIndexOriginal;

	public float trophyIndexHeight;

	public UIDragCamera cameraDragCollider_record;

	public UIDragCamera cameraDragCollider_trophy;

	/// <summary>
	/// Read from the record collider only, and used as the base height for both lists.
	/// </summary>
	float cameraDragColliderDefHeight;

	List<RecordIndex> recordIndexList = new List<RecordIndex>();
	List<TrophyIndex> trophyIndexList = new List<TrophyIndex>();

	// Use this for initialization
	void Start ()
	{
		InitCameraDragCollider();
		InitTab();
		InitRecord();
		InitTrophy();
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateRecord();
	}

	void InitTab()
	{
		SwitchTab("Record");
	}

	void SwitchTab(string tabName)
	{
		// The camera resets before the early return, so tapping the already open tab still scrolls
		// to the top.
		draggableCamera.transform.localPosition = Vector3.zero;
		switch( tabName )
		{
			case "Record":
				if( recordWindowFlag == true )
					return;
				recordWindowFlag = true;
				break;
			case "Trophy":
				if( recordWindowFlag == false )
					return;
				recordWindowFlag = false;
				break;
		}
		// The open tab's filter object is hidden and the other shown, and only the matching window
		// stays active.
		if( recordWindowFlag == true )
		{
			if( recordTabFilter.activeSelf )
				recordTabFilter.SetActive(false);
			if( !trophyTabFilter.activeSelf )
				trophyTabFilter.SetActive(true);
		}
		else
		{
			if( !recordTabFilter.activeSelf )
				recordTabFilter.SetActive(true);
			if( trophyTabFilter.activeSelf )
				trophyTabFilter.SetActive(false);
		}
		
		if( recordWindowFlag == false )
		{
			if( recordWindow.activeSelf )
				recordWindow.SetActive(false);
			if( !trophyWindow.activeSelf )
				trophyWindow.SetActive(true);
		}
		else
		{
			if( !recordWindow.activeSelf )
				recordWindow.SetActive(true);
			if( trophyWindow.activeSelf )
				trophyWindow.SetActive(false);
		}
	} 

	void InitRecord()
	{
		// The template is active while cloning so clones start active, then hidden again below.
		if( !recordIndexOriginal.gameObject.activeSelf )
			recordIndexOriginal.gameObject.SetActive(true);
		// Play time is stored in seconds and truncated to whole seconds: 3725.8 becomes 01:02:05.
		AddRecordIndex("Play time", System.TimeSpan.FromSeconds((int)SaveData.instance.data.playTime).ToString());
		AddRecordIndex("Logins", SaveData.instance.data.loginTotal.ToString());
		// Counts the entries in stageStars, whatever their values.
		AddRecordIndex("Clear stage", SaveData.instance.data.stageStars.Count.ToString());
		AddRecordIndex("Endless score", SaveData.instance.data.endressScore.ToString());
		
		if( recordIndexOriginal.gameObject.activeSelf )
			recordIndexOriginal.gameObject.SetActive(false);

		// Rows are stacked by list index: with a row height of 60, row 3 sits 180 below the
		// template.
		for( int h = 0; h < recordIndexList.Count; ++h )
		{
			tempVec = recordIndexList[h].transform.localPosition;
			tempVec.y = recordIndexOriginal.transform.localPosition.y - (h * recordIndexHeight);
			recordIndexList[h].transform.localPosition = tempVec;
		}

		UpdateCameraDragColliderHeight(recordIndexList.Count, true);
	}
	void UpdateRecord()
	{
		// Row 0 is the play-time row, the first one added in InitRecord, which Start runs before
		// the first Update; the value here comes from MainManager's running total rather than save
		// data.
		recordIndexList[0].valueText.text = System.TimeSpan.FromSeconds((int)MainManager.instance.playTimeTotal).ToString();
	}
	void AddRecordIndex(string titleText, string valueText)
	{
		GameObject tempObj = Instantiate( recordIndexOriginal.gameObject ) as GameObject;
		RecordIndex temp = tempObj.GetComponent<RecordIndex>();
		// Reparenting keeps the world transform, so local position and scale are copied afterwards
		// from the template.
		temp.transform.parent = recordIndexOriginal.transform.parent;
		temp.transform.localPosition = recordIndexOriginal.transform.localPosition;
		temp.transform.localScale = recordIndexOriginal.transform.localScale;
		
		temp.titleText.text = titleText;
		temp.valueText.text = valueText;
		
		// Rows are appended in call order, which fixes their on-screen order.
		recordIndexList.Add( temp );
	}

	void InitTrophy()
	{
		if( !trophyIndexOriginal.gameObject.activeSelf )
			trophyIndexOriginal.gameObject.SetActive(true);

		// Play time is in seconds, so 1 * 60 * 60 is 3600 for one hour.
		AddTrophyIndex("1 hour play",	SaveData.instance.data.playTime >= 1 * 60 * 60);

		AddTrophyIndex("3 hour play",	SaveData.instance.data.playTime >= 3 * 60 * 60);
		AddTrophyIndex("5 hour play",	SaveData.instance.data.playTime >= 5 * 60 * 60);
		AddTrophyIndex("7 hour play",	SaveData.instance.data.playTime >= 7 * 60 * 60);
		AddTrophyIndex("10 hour play",	SaveData.instance.data.playTime >= 10 * 60 * 60);
		AddTrophyIndex("15 hour play",	SaveData.instance.data.playTime >= 15 * 60 * 60);
		AddTrophyIndex("20 hour play",	SaveData.instance.data.playTime >= 20 * 60 * 60);
		AddTrophyIndex("30 hour play",	SaveData.instance.data.playTime >= 30 * 60 * 60);
		AddTrophyIndex("40 hour play",	SaveData.instance.data.playTime >= 40 * 60 * 60);
		AddTrophyIndex("50 hour play",	SaveData.instance.data.playTime >= 50 * 60 * 60);
		AddTrophyIndex("60 hour play",	SaveData.instance.data.playTime >= 60 * 60 * 60);
		AddTrophyIndex("75 hour play",	SaveData.instance.data.playTime >= 75 * 60 * 60);
		AddTrophyIndex("100 hour play",	SaveData.instance.data.playTime >= 100 * 60 * 60);
		AddTrophyIndex("150 hour play",	SaveData.instance.data.playTime >= 150 * 60 * 60);
		AddTrophyIndex("300 hour play",	SaveData.instance.data.playTime >= 300 * 60 * 60);

		AddTrophyIndex("3 logins", SaveData.instance.data.loginTotal >= 3);
		AddTrophyIndex("5 logins", SaveData.instance.data.loginTotal >= 5);
		AddTrophyIndex("10 logins", SaveData.instance.data.loginTotal >= 10);
		AddTrophyIndex("20 logins", SaveData.instance.data.loginTotal >= 20);
		AddTrophyIndex("30 logins", SaveData.instance.data.loginTotal >= 30);
		AddTrophyIndex("50 logins", SaveData.instance.data.loginTotal >= 50);
		AddTrophyIndex("100 logins", SaveData.instance.data.loginTotal >= 100);
		AddTrophyIndex("150 logins", SaveData.instance.data.loginTotal >= 150);
		AddTrophyIndex("200 logins", SaveData.instance.data.loginTotal >= 200);
		AddTrophyIndex("300 logins", SaveData.instance.data.loginTotal >= 300);
		AddTrophyIndex("400 logins", SaveData.instance.data.loginTotal >= 400);
		AddTrophyIndex("500 logins", SaveData.instance.data.loginTotal >= 500);
		AddTrophyIndex("600 logins", SaveData.instance.data.loginTotal >= 600);
		AddTrophyIndex("750 logins", SaveData.instance.data.loginTotal >= 750);
		AddTrophyIndex("1000 logins", SaveData.instance.data.loginTotal >= 1000);

		// Stage trophies count stageStars entries, the same value as the Clear stage record.
		AddTrophyIndex("3 stage clear", SaveData.instance.data.stageStars.Count >= 3);
		AddTrophyIndex("5 stage clear", SaveData.instance.data.stageStars.Count >= 5);
		AddTrophyIndex("10 stage clear", SaveData.instance.data.stageStars.Count >= 10);
		AddTrophyIndex("15 stage clear", SaveData.instance.data.stageStars.Count >= 15);
		AddTrophyIndex("20 stage clear", SaveData.instance.data.stageStars.Count >= 20);
		AddTrophyIndex("30 stage clear", SaveData.instance.data.stageStars.Count >= 30);
		AddTrophyIndex("40 stage clear", SaveData.instance.data.stageStars.Count >= 40);
		AddTrophyIndex("50 stage clear", SaveData.instance.data.stageStars.Count >= 50);
		AddTrophyIndex("60 stage clear", SaveData.instance.data.stageStars.Count >= 60);
		AddTrophyIndex("70 stage clear", SaveData.instance.data.stageStars.Count >= 70);
		AddTrophyIndex("80 stage clear", SaveData.instance.data.stageStars.Count >= 80);
		AddTrophyIndex("100 stage clear", SaveData.instance.data.stageStars.Count >= 100);
		AddTrophyIndex("110 stage clear", SaveData.instance.data.stageStars.Count >= 110);
		AddTrophyIndex("120 stage clear", SaveData.instance.data.stageStars.Count >= 120);
		AddTrophyIndex("150 stage clear", SaveData.instance.data.stageStars.Count >= 150);

		if( trophyIndexOriginal.gameObject.activeSelf )
			trophyIndexOriginal.gameObject.SetActive(false);

		// Same stacking as records, spaced by trophyIndexHeight in add order, 45 rows in all.
		for( int h = 0; h < trophyIndexList.Count; ++h )
		{
			tempVec = trophyIndexList[h].transform.localPosition;
			tempVec.y = trophyIndexOriginal.transform.localPosition.y - (h * trophyIndexHeight);
			trophyIndexList[h].transform.localPosition = tempVec;
		}

		UpdateCameraDragColliderHeight(trophyIndexList.Count, false);
	}
	void AddTrophyIndex(string titleText, bool trophyFlag)
	{
		GameObject tempObj = Instantiate( trophyIndexOriginal.gameObject ) as GameObject;
		TrophyIndex temp = tempObj.GetComponent<TrophyIndex>();
		temp.transform.parent = trophyIndexOriginal.transform.parent;
		temp.transform.localPosition = trophyIndexOriginal.transform.localPosition;
		temp.transform.localScale = trophyIndexOriginal.transform.localScale;
		temp.titleText.text = titleText;
		// Earned trophies are drawn white, unearned ones at 30 percent alpha.
		temp.trophy.color = trophyFlag ? Color.white : new Color(1,1,1,0.3f);
		trophyIndexList.Add( temp );
	}

	void InitCameraDragCollider()
	{
		// Must run before either list is built, since both resize their colliders from this value.
		cameraDragColliderDefHeight = cameraDragCollider_record.transform.localScale.y;
	}

	/// <summary>
	/// Resizes the record list's collider, or the trophy list's one, to its row count.
	/// </summary>
	void UpdateCameraDragColliderHeight(int indexCount, bool recordFlag)
	{
		if( recordFlag )
		{
			tempVec = cameraDragCollider_record.transform.localScale;
			// With a default of 100 and a template y scale of 60, four record rows give 340.
			tempVec.y = cameraDragColliderDefHeight + indexCount * recordIndexOriginal.transform.localScale.y;
			cameraDragCollider_record.transform.localScale = tempVec;
		}
		else
		{
			tempVec = cameraDragCollider_trophy.transform.localScale;
			// The trophy list uses the same base height with its own template's scale, so 45 rows
			// add 45 times that scale.
			tempVec.y = cameraDragColliderDefHeight + indexCount * trophyIndexOriginal.transform.localScale.y;
			cameraDragCollider_trophy.transform.localScale = tempVec;
		}
	}
}
