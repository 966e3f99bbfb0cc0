/*
 * Routes every stage query to the normal or difficult data according to the static worldMode, so
 * callers read stage numbers, world numbers, totals, raw stage data and star lists without
 * checking the mode themselves. Normal mode uses StageData and SaveData's stageStars; difficult
 * mode uses DifficultStageData and stageStarsData.difficult. Default branches return -1, null or
 * "error", reached only by a value outside the two enum members.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldManager : MonoBehaviour
{
	public enum Mode
	{
		Normal,
		Difficult,
	}

    /// <summary>
    /// Static, so the chosen mode holds across scenes; StageSelectManager toggles it.
    /// </summary>
    public static WorldManager.Mode worldMode = Mode.Normal;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static bool SaveStarData(List<int> starDataTemp)
    {
        switch (worldMode)
        {
            case Mode.Normal:
                // The stored list is emptied and then replaced by the caller's list, so later
                // changes to that list show up in the save data.
                SaveData.instance.data.stageStars.Clear();
                SaveData.instance.data.stageStars = starDataTemp;
                break;

            case Mode.Difficult:
                SaveData.instance.stageStarsData.difficult.Clear();
                SaveData.instance.stageStarsData.difficult = starDataTemp;
                break;

            default:
                return false;
        }

        return true;
    }

    public static int GetWorldNumber()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                return StageData.worldNumber;

            case Mode.Difficult:
                return DifficultStageData.worldNumber;

            default:
                return -1;
        }
    }

    public static void SetWorldNumber(int worldNumber)
    {
        switch (worldMode)
        {
            case Mode.Normal:
                StageData.worldNumber = worldNumber;
                break;

            case Mode.Difficult:
                DifficultStageData.worldNumber = worldNumber;
                break;

            default:
                break;
        }
    }

    public static int GetStageNumber()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                return StageData.stageNumber;

            case Mode.Difficult:
                return DifficultStageData.stageNumber;

            default:
                return -1;
        }
    }

    public static string[] GetStageData()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                return StageData.data;

            case Mode.Difficult:
                return DifficultStageData.data;

            default:
                return null;
        }
    }

    public static string GetStageData(int stageNumber, StageData.DataOffset offset)
    {
        // Stage data is a flat string array with DataOffset.Total entries per stage, so field o of
        // stage n sits at Total * n + o.
        return GetStageData()[(int)StageData.DataOffset.Total * stageNumber + (int)offset];
    }

    public static void SetStageNumber(int stageNumber)
    {
        switch (worldMode)
        {
            case Mode.Normal:
                StageData.stageNumber = stageNumber;
                break;

            case Mode.Difficult:
                DifficultStageData.stageNumber = stageNumber;
                break;

            default:
                break;
        }
    }

    public static int GetStageNumberAsServer()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                return StageData.stageNumber;
            case Mode.Difficult:
                // Difficult stages get 2000 added, keeping their server numbers apart from normal
                // stages.
                return DifficultStageData.stageNumber + 2000;
            default:
                return -1;
        }
    }

    public static List<int> GetStageStars()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                return SaveData.instance.data.stageStars;

            case Mode.Difficult:
                return SaveData.instance.stageStarsData.difficult;

            default:
                return null;
        }
    }

    public static int GetStarsCount()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                // The number of saved star entries serves as the count of cleared stages.
                return SaveData.instance.data.stageStars.Count;

            case Mode.Difficult:
                return SaveData.instance.stageStarsData.difficult.Count;

            default:
                return -1;
        }
    }

    public static string GetStageName()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                return "Stage_";

            case Mode.Difficult:
                return "DifficultStage_";

            default:
                return "error";
        }
    }

    public static int GetStageTotal()
    {
        switch (worldMode)
        {
            case Mode.Normal:
                return StageData.stageTotal;

            case Mode.Difficult:
                return DifficultStageData.stageTotal;

            default:
                return -1;
        }
    }

    public static void SetStageSelect()
    {
        // Sets both modes' stage numbers to one below their cleared counts, so an empty list gives
        // -1.
        StageData.stageNumber = SaveData.instance.data.stageStars.Count - 1;
        DifficultStageData.stageNumber = SaveData.instance.stageStarsData.difficult.Count - 1;
    }
}
