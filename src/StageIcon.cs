/*
 * Sets up one stage button on a stage-select screen from its object name and the scene name, then
 * shows its number digits, frame, lock state and earned stars. Init must run first, since it
 * derives the stage index that the lock and star steps read together with the per-stage star list
 * from WorldManager. When the stage is unlocked, a tap goes through TouchMessage to LoadStage,
 * which stores the stage number and asks the StageSelectManager to open its ready window.
 */
using UnityEngine;
using System;

public class StageIcon : MonoBehaviour
{
    private int stageIndex;
    public UISprite num1;
    public UISprite num2;
    public UISprite num3;
    public UISprite sprite;
    public GameObject lockIcon;
    public GameObject lockObject;
    private bool clearFlag;
    public UISprite star1;
    public UISprite star2;
    public UISprite star3;
    public bool unlockFlag { get; private set; }
    public int starTotal { get; private set; }
    
	void Start(){

	}
	
    /// <summary>
    /// Order matters: InitLock sets unlockFlag, which InitStar reads to decide whether to fill the
    /// stars or hide them.
    /// </summary>
    public void Init(){      
        InitStageIndex();
        InitLock();
        InitStar();
    }
	
	#region Update
	void Update(){
	 
	}
	#endregion
	
	/// <summary>
	/// Reached through the TouchMessage entry that InitLock adds, and passes on clearFlag, which is
	/// true when this stage has at least one star recorded.
	/// </summary>
	private void LoadStage(){
        WorldManager.SetStageNumber(stageIndex);		
		StageSelectManager stageSelectManager = (StageSelectManager)FindObjectOfType(typeof(StageSelectManager));
		stageSelectManager.OpenReadyWindow(clearFlag);
    }

    private void InitStageIndex(){
		string area = Application.loadedLevelName.Replace("StageSelect",string.Empty);
        // The object name and the scene name without "StageSelect" must both parse as integers, or
        // int.Parse throws. Example: object "7" in scene "StageSelect2" gives 7 + 2000 = 2007.
        stageIndex = int.Parse(this.gameObject.name) + int.Parse(area) * 1000;

		// Below 10, the tens and hundreds sprites are hidden and the ones digit is centred. Below
		// 100, only the hundreds sprite is hidden, and the two digits sit at -12 and 12.
		if(stageIndex<10){
			num3.gameObject.SetActive(false);
			num2.gameObject.SetActive(false);
			num1.transform.localPosition = new Vector3(0,num1.transform.localPosition.y,num1.transform.localPosition.z);
		}
		else if(stageIndex<100)
		{
			num3.gameObject.SetActive(false);

			num2.transform.localPosition = new Vector3(-12,num1.transform.localPosition.y,num1.transform.localPosition.z);
			num1.transform.localPosition = new Vector3(12,num1.transform.localPosition.y,num1.transform.localPosition.z);
		}
		
		// Each sprite shows one decimal digit, and thousands are never shown. For 2007 the sprites
		// read 0, 0 and 7.
		num3.spriteName = "num_"+((stageIndex/100)%10);
		num2.spriteName = "num_"+((stageIndex/10)%10);
		num1.spriteName = "num_"+((stageIndex/1)%10);

        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            // Frames cycle through four variants per hundred stages. Stages 1 to 100 use variant
            // 1, 101 to 200 use variant 2, and 401 wraps back to variant 1.
            sprite.spriteName = "frame_6_"+((stageIndex-1)/100%4+1);
            lockIcon.GetComponent<UISprite>().spriteName = "frame_6_lock";
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            sprite.spriteName = "frame_6_5";
            lockIcon.GetComponent<UISprite>().spriteName = "frame_6_lock2";
        }


        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            // Spawns one particle effect for each monster attribute whose unlockStage equals this
            // stage and is also greater than WorldManager.GetStarsCount().
            for (int i = 0; i < MonsterData.attributeArray.Length; i++)
            {
                if (MonsterData.attributeArray[i].unlockStage == stageIndex &&
                    MonsterData.attributeArray[i].unlockStage > WorldManager.GetStarsCount())
                {
                    StageSelectManager stageSelectManager = (StageSelectManager)FindObjectOfType(typeof(StageSelectManager));
                    ParticleSystem particle = Instantiate(stageSelectManager.iconParticle) as ParticleSystem;
                    particle.transform.position = sprite.transform.position + Vector3.back * 5;
                    particle.Play();
                }
            }
        }
        else
        {
            for (int i = 0; i < MonsterData.attributeArray.Length; i++)
            {
                // Same check as in Normal mode, but unlockStage is first reduced by 2000.
                if (MonsterData.attributeArray[i].unlockStage - 2000 == stageIndex &&
                    MonsterData.attributeArray[i].unlockStage - 2000 > WorldManager.GetStarsCount())
                {
                    StageSelectManager stageSelectManager = (StageSelectManager)FindObjectOfType(typeof(StageSelectManager));
                    ParticleSystem particle = Instantiate(stageSelectManager.iconParticle) as ParticleSystem;
                    particle.transform.position = sprite.transform.position + Vector3.back * 5;
                    particle.Play();
                }
            }
        }
    }

    private void InitLock(){
        var stars = WorldManager.GetStageStars();

        // The stars list is zero-based, so stage n reads slot n - 1. Stage 1 starts unlocked, and
        // any other stage unlocks when the previous stage's slot (stageIndex - 2) holds more than
        // zero stars. If that slot is out of range, the flag keeps its current value.
        unlockFlag |= stageIndex == 1;
        if (stageIndex - 1 - 1 >= 0 && stageIndex - 1 - 1 < stars.Count)
        {
            unlockFlag = stars[stageIndex - 1 - 1] > 0;
        }
        clearFlag = false;
        if (stageIndex - 1 >= 0 && stageIndex - 1 < stars.Count)
        {
            clearFlag = stars[stageIndex - 1] > 0;
        }
       
        if (unlockFlag) {
			if(lockIcon.activeSelf){
				lockIcon.SetActive(false);
			}
            if (WorldManager.worldMode == WorldManager.Mode.Difficult)
            {
                if (clearFlag)
                {
                    sprite.spriteName = "frame_6_6";
                }
                else
                {
                    sprite.spriteName = "frame_6_5";
                }
            }
			
			TouchMessage touch = GetComponent<TouchMessage>();
			// Reuses the first send entry, or creates one if there is none, and points it at this
			// object's LoadStage.
			if(touch.sendObjects.Count <= 0){
					touch.sendObjects.Add(new TouchMessage.SendObject());
			}
			touch.sendObjects[0].sendObject = gameObject;
			touch.sendObjects[0].methodName = "LoadStage";
			
			// A new analytics component is added on every Init that finds the stage unlocked. The
			// label pads the index to three digits, so stage 7 becomes Stage_007.
			ObveZa.Android.Analytics.AnalyticsButton analyticsButton = gameObject.AddComponent<ObveZa.Android.Analytics.AnalyticsButton>();
				analyticsButton.label = "Stage_" + stageIndex.ToString("000");
				analyticsButton.category = "StageSelect";
				analyticsButton.action = "Click";

        } else {
			if(!lockIcon.activeSelf){
				lockIcon.SetActive(true);
			}
            Destroy(GetComponent<TouchMessage>());
        }

        // lockObject is shown for cleared stages and hidden otherwise, whatever unlockFlag is.
        if (clearFlag)
        {
            if (!lockObject.activeSelf)
            {
                lockObject.SetActive(true);
            }
        }
        else
        {
            if (lockObject.activeSelf)
            {
                lockObject.SetActive(false);
            }
        }
    }

    private void InitStar(){
        var stars = WorldManager.GetStageStars();

        // If the slot lies past the end of the list, starTotal keeps its previous value. Example:
        // a starTotal of 2 sets star1 and star2 to star_1 and leaves star3 unchanged.
        if (stageIndex - 1 < stars.Count)
        {
            starTotal = stars[stageIndex - 1];
        }

        if (unlockFlag)
        {
            if (starTotal >= 1)
            {
                star1.spriteName = "star_1";
            }
            if (starTotal >= 2)
            {
                star2.spriteName = "star_1";
            }
            if (starTotal >= 3)
            {
                star3.spriteName = "star_1";
            }
        }else{
            star1.gameObject.SetActive(false);
            star2.gameObject.SetActive(false);
            star3.gameObject.SetActive(false);
            
        }
    }

}
