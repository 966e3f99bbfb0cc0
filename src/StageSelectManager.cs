/*
 * Builds the stage select screen for the current world and mode, reading and writing all per-mode
 * values through WorldManager's static accessors so one layout serves both normal and difficult
 * worlds. Start clones a row of template icons into this world's icons, then aims the drag camera
 * at the current stage's icon, fills the life text and, when SetNextStageMotion set the static
 * flag, plays the unlock animation on the current stage. The static firstFlag and
 * autoNextStageOpen carry requests between instances of this screen. The animation chain continues
 * through iTween callbacks named by string and ends by opening the ready window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージセレクト画面
/// </summary>
public class StageSelectManager : MonoBehaviour
{
    /// <summary>
    /// アイコン総数
    /// </summary>
    public const int stageIconTotal = 1000;

    /// <summary>
    /// １ワールドアイコン数
    /// </summary>
    private const int activeStageCount = 100;
    /// <summary>
    /// While true, StartDragCamera resets the stage number from the star count and clears this
    /// flag. SetDifficultWorld sets it again so the camera is re-aimed in the newly selected mode.
    /// </summary>
    public static bool firstFlag = true;

    #region やっつけ開放条件
    private const int UNLOCK_ALL_COLOR_BUBBLE = 5;
    private const int UNLOCK_BOMB_BUBBLE = 10;
    /// <summary>
    /// Play gates each normal stage whose number is a multiple of this value; stage number divided
    /// by it, minus one, indexes wantRaritys.
    /// </summary>
    private const int UNLOCK_SAME_COLOR_BUBBLE = 20;
    private const int UNLOCK_REFLECTION = 30;

    /// <summary>
    /// Entry k is the total rarity needed for normal stage 20 * (k + 1), so stage 60 reads index 2.
    /// </summary>
    public static readonly List<int> wantRaritys = new List<int>(){
        4, 9, 16, 19,
        22, 28, 37, 40,
        42, 44, 51, 62,
    };
    #endregion

    /// <summary>
    /// Set by SetNextStageMotion and cleared by InitNextStageMotion, so the unlock animation plays
    /// once per request.
    /// </summary>
    private static bool autoNextStageOpen = false;
    /// <summary>
    /// Scratch vector for read-modify-write of transform values, since Vector3 is a struct and a
    /// transform property returns a copy.
    /// </summary>
    private Vector3 vecTemp;

    public UISprite background;
    public UISprite backButton;
    /// <summary>
    /// ドラッグ用カメラ
    /// </summary>
    public UIDraggableCamera dragCamera;
    /// <summary>
    /// ドラッグ用判定エリア
    /// </summary>
    public UIDragCamera cameraDragCollider;
    /// <summary>
    /// 残り残機
    /// </summary>
    public UILabel restLifeText;
    /// <summary>
    /// Shows SaveData's addChanceTimer as mm:ss, rewritten every frame by UpdateLife.
    /// </summary>
    public UILabel timerLabel;
    public BuyButton lifePointBuyButton;

    /// <summary>
    /// Its animation is given the method name "PlayStage", which starts the stage once it runs.
    /// </summary>
    public Heart heart;
    /// <summary>
    /// ステージアイコン
    /// </summary>
    public List<StageIcon> stageIcons;
    /// <summary>
    /// 全ステージアイコン
    /// </summary>
    public List<StageIcon> stageIconsAll;
    /// <summary>
    /// コピー位置調整
    /// </summary>
    public float copyOffsetY;

    /// <summary>
    /// ワールド移動ボタン
    /// </summary>
    public GameObject nextWorldButton;
    /// <summary>
    /// Hidden by InitStageIcon when the world number is 0.
    /// </summary>
    public GameObject prevWorldButton;

    /// <summary>
    /// 更新演出用パーティクル
    /// </summary>
    public ParticleSystem iconParticle;

    /// <summary>
    /// 難しいワールド移動ボタン
    /// </summary>
    public GameObject difficultWorldButton;

    /// <summary>
    /// レディウィンドウ
    /// </summary>
    public MessageWindow readyWindow;
    /// <summary>
    /// Opened by Play when the total dragon rarity is below the stage's requirement.
    /// </summary>
    public MessageWindow levelCheckWindow;

    /// <summary>
    /// 宝箱ウィンドウ
    /// </summary>
    public GameObject treasureWindow;
    /// <summary>
    /// 宝箱スプライト
    /// </summary>
    public UISprite treasureSprite;
    /// <summary>
    /// 宝箱アイテム
    /// </summary>
    public UISprite treasureItem;
    /// <summary>
    /// 宝箱アイテム数
    /// </summary>
    public UILabel treasureNum;

    /// <summary>
    /// ステージチェックマーク
    /// </summary>
    private GameObject checkSprite;

    /// <summary>
    /// Exactly one of these two ad targets is created in OpenReadyWindow, chosen by state01 of the
    /// BUTTON_02 ad flag.
    /// </summary>
    public ObveZa.Android.Ad.DirectTapIconTarget directTapIconTarget;
    public ObveZa.Android.Ad.NendAdIconTarget nendAdIconTarget;

    /// <summary>
    /// ステージ更新演出用フィルター
    /// </summary>
    public GameObject animeFilter;

    /// <summary>
    /// ステージ更新演出用パーティクル
    /// </summary>
    public ParticleSystem stageParticle;

    /// <summary>
    /// Opened by Play instead of starting a stage when no chance points remain; its text is set by
    /// InitFacebook.
    /// </summary>
    public MessageWindow facebookSendWindow;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // Order matters: StartDragCamera looks icons up by the names InitStageIcon gives its
        // clones, and InitNextStageMotion indexes stageIconsAll, which InitStageIcon fills.
        InitStageIcon();
        StartDragCamera();

        InitLife();

        InitFacebook();
        InitNextStageMotion();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLife();
    }

    void StartDragCamera()
    {
        if (firstFlag == true)
        {
            // The newest cleared stage: with 12 stages cleared the camera targets stage 12.
            WorldManager.SetStageNumber(WorldManager.GetStarsCount());
            firstFlag = false;
        }

        //Temp of cameraDragCollider.transform.localScale
        vecTemp = cameraDragCollider.transform.localScale;
        // The drag area spans one and a half screen widths so drags starting beside the icons
        // still move the camera.
        vecTemp.x = Screen.width * 1.5f;
        // The height grows by copyOffsetY per template row times the share of a full world that
        // was cloned; with 5 templates and 100 clones the factor is 5 * (100 / 100) = 5 offsets.
        // The float cast keeps a partial world from rounding to zero.
        vecTemp.y += copyOffsetY * (stageIcons.Count * ((float)stageIconsAll.Count / activeStageCount));
        cameraDragCollider.transform.localScale = vecTemp;

        //Setting of dragCamera to move last stage
        GameObject stageIcon = GameObject.Find(WorldManager.GetStageNumber().ToString("000"));

        // No icon matches when the stage is outside this world or is 0 (nothing cleared yet), so
        // the camera keeps its position.
        if (stageIcon == null)
        {
            return;
        }

        // Only y changes, scrolling the camera vertically to the icon's row.
        vecTemp = dragCamera.transform.localPosition;
        vecTemp.y = stageIcon.transform.localPosition.y;
        dragCamera.transform.localPosition = vecTemp;
    }

    void SetCameraTargetIcon(string index)
    {
        // Converts an icon name back to its stage number, so "014" gives 14; int.Parse throws on
        // text that isn't a number.
        WorldManager.SetStageNumber(int.Parse(index));
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void InitLife()
    {
        restLifeText.text = string.Empty + SaveData.instance.data.chancePoint + "/" + SaveData.instance.data.chanceMax;
    }

    /// <summary>
    /// ライフ + タイマー更新
    /// </summary>
    private void UpdateLife()
    {
        // The label is reassigned below, so when this method ends it holds either the excess over
        // ChanceMaxDefault or a single space.
        restLifeText.text = string.Empty + SaveData.instance.data.chancePoint + "/" + SaveData.instance.data.chanceMax;

        string addChanceTimer = string.Empty;

        // The timer is in seconds; truncation then division and remainder by 60 give mm:ss, so
        // 125.7 shows as "02:05".
        addChanceTimer += ((int)SaveData.instance.data.addChanceTimer / 60).ToString("00");
        addChanceTimer += ":";
        addChanceTimer += ((int)SaveData.instance.data.addChanceTimer % 60).ToString("00");

        timerLabel.text = addChanceTimer;

        // Points above ChanceMaxDefault are shown as a bonus, so three extra points show "+3".
        if (SaveData.instance.data.chancePoint > SaveData.ChanceMaxDefault)
        {
            restLifeText.text = "+" + (SaveData.instance.data.chancePoint - SaveData.ChanceMaxDefault);
        }
        else
        {
            restLifeText.text = " ";
        }
    }

    public void OpenLifePointBuyWindow()
    {
        lifePointBuyButton.OpenBuyWindow();
    }

    void BuySuccessLifePoint()
    {
        // Adds five points with no cap against chanceMax and saves at once.
        SaveData.instance.data.chancePoint += 5;
        SaveData.instance.Save();
    }

    /// <summary>
    /// ステージアイコン初期化
    /// </summary>
    private void InitStageIcon()
    {
        // A negative world number means none is chosen yet, so it is derived from the cleared
        // count: 137 cleared gives world 1.
        if (WorldManager.GetWorldNumber() < 0)
        {
            //ワールド番号 = クリア済 / 生成数
            WorldManager.SetWorldNumber(WorldManager.GetStarsCount() / activeStageCount);
            // When every stage is cleared and the total is an exact multiple of 100, the quotient
            // points one past the last world: with 200 of 200 cleared, 200 / 100 = 2 falls back to
            // world 1. With 250 cleared, world 2 holds stages 201 to 250 and is kept.
            if (WorldManager.GetStarsCount() >= WorldManager.GetStageTotal() && WorldManager.GetStarsCount() % activeStageCount == 0)
            {
                WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() - 1);
            }
        }

        // Clamps to the first world, which has no previous world to open.
        if (WorldManager.GetWorldNumber() <= 0)
        {
            WorldManager.SetWorldNumber(0);
            if (prevWorldButton.activeSelf == true)
            {
                prevWorldButton.SetActive(false);
            }
        }
        // Next is hidden until this world is fully cleared, or when no later world exists; (total
        // - 1) / 100 is the last world index, so a total of 250 gives 2, and from world 2 the test
        // 3 > 2 hides it.
        if (WorldManager.GetStarsCount() < (WorldManager.GetWorldNumber() + 1) * activeStageCount || WorldManager.GetWorldNumber() + 1 > (WorldManager.GetStageTotal() - 1) / activeStageCount)
        {
            if (nextWorldButton.activeSelf == true)
            {
                nextWorldButton.SetActive(false);
            }
        }


        // Icons to create for this world: 100 except in a last, partial world, where a total of
        // 250 in world 2 gives 250 % 100 = 50.
        int total = activeStageCount;
        if (WorldManager.GetStageTotal() < activeStageCount * (WorldManager.GetWorldNumber() + 1))
        {
            total = WorldManager.GetStageTotal() % activeStageCount;
        }

        Debug.Log("ステージトータル" + WorldManager.GetStageTotal());
        Debug.Log("ワールドトータル" + (WorldManager.GetStageTotal() / activeStageCount));

        Debug.Log("ワールドナンバー" + WorldManager.GetWorldNumber());
        Debug.Log("スタートータル" + WorldManager.GetStarsCount());
        Debug.Log("ワールドステージトータル" + total);

        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            Debug.Log("通常ステージ");
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            Debug.Log("極みステージ");
        }

        // Each pass of i clones the whole template row shifted up by i * copyOffsetY. Integer
        // division drops any remainder, so icons beyond the last full row aren't created.
        for (int i = 0; i < total / stageIcons.Count; ++i)
        {
            for (int j = 0; j < stageIcons.Count; ++j)
            {
                StageIcon stageIconInstance = ((GameObject)GameObject.Instantiate(stageIcons[j].gameObject)).GetComponent<StageIcon>();
                // The parent is set before scale and position so both are taken in the template's
                // parent space.
                stageIconInstance.transform.parent = stageIcons[j].transform.parent;
                stageIconInstance.transform.localScale = stageIcons[j].transform.localScale;
                stageIconInstance.transform.localPosition = stageIcons[j].transform.localPosition + Vector3.up * (i * copyOffsetY);
                // Names hold global stage numbers: with 5 templates in world 1, i = 2 and j = 3
                // give 2 * 5 + 3 + 1 + 100 = 114, named "114".
                stageIconInstance.name = ((i * stageIcons.Count) + j + 1 + (activeStageCount * WorldManager.GetWorldNumber())).ToString("000");
                stageIconInstance.Init();
                stageIconsAll.Add(stageIconInstance);
            }
        }

        // Templates are hidden but kept in stageIcons, since their positions and count are still
        // read.
        for (int j = 0; j < stageIcons.Count; ++j)
        {
            stageIcons[j].gameObject.SetActive(false);
        }


        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            // 特別ワールドボタンの状態操作
            if (WorldManager.GetStarsCount() >= activeStageCount)
            {
                difficultWorldButton.GetComponent<UISprite>().spriteName = "stage_icon_2";
                difficultWorldButton.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                difficultWorldButton.GetComponent<UISprite>().spriteName = "frame_6_lock2";
                difficultWorldButton.GetComponent<BoxCollider>().enabled = false;
            }
            background.spriteName = "bg_3";

            // The back button shows only in normal mode and is hidden in difficult mode.
            if (!backButton.gameObject.activeSelf)
            {
                backButton.gameObject.SetActive(true);
            }
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            difficultWorldButton.GetComponent<UISprite>().spriteName = "stage_icon_1";
            difficultWorldButton.GetComponent<BoxCollider>().enabled = true;
            background.spriteName = "bg_4";

            if (backButton.gameObject.activeSelf)
            {
                backButton.gameObject.SetActive(false);
            }
        }

    }

    private void SetNextWorld()
    {
        // All three world buttons lose their colliders so no further tap can change world or mode;
        // the same applies in SetPrevWorld and SetDifficultWorld.
        Object.Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Object.Destroy(prevWorldButton.GetComponent<BoxCollider>());
        Object.Destroy(difficultWorldButton.GetComponent<BoxCollider>());

        // Only the world number changes here; InitStageIcon reads it when the icons are next
        // built.
        WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() + 1);
    }

    private void SetPrevWorld()
    {
        Object.Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Object.Destroy(prevWorldButton.GetComponent<BoxCollider>());
        Object.Destroy(difficultWorldButton.GetComponent<BoxCollider>());

        WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() - 1);
    }

    private void SetDifficultWorld()
    {
        Object.Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Object.Destroy(prevWorldButton.GetComponent<BoxCollider>());
        Object.Destroy(difficultWorldButton.GetComponent<BoxCollider>());

        // Toggles between the two modes, and firstFlag makes the next StartDragCamera recompute
        // the stage number for the new mode.
        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            WorldManager.worldMode = WorldManager.Mode.Difficult;
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            WorldManager.worldMode = WorldManager.Mode.Normal;
        }

        firstFlag = true;
    }

    public void OpenReadyWindow(bool clearFlag)
    {
        if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            if (!treasureWindow.activeSelf)
            {
                treasureWindow.SetActive(true);
            }

            bool treasureFlag = false;

            // The loop doesn't stop at the first hit; any matching attribute sets the flag.
            for (int i = 0; i < MonsterData.attributeArray.Length; ++i)
            {
                // Hard stages are keyed as server numbers above 2000, as GetStageNumberAsServer gives.
                if (MonsterData.attributeArray[i].unlockStage > 2000
                    && MonsterData.attributeArray[i].unlockStage == WorldManager.GetStageNumberAsServer())
                {
                    treasureFlag = true;
                }
            }

            if (treasureFlag == true)
            {
                // clearFlag picks the layout: true shows frame_6_6 centred with the item and count
                // hidden, false shows frame_6_5 shifted 64 units left with both shown.
                if (clearFlag == true)
                {
                    treasureSprite.spriteName = "frame_6_6";
                    treasureSprite.transform.localPosition = Vector3.zero;
                    if (treasureItem.gameObject.activeSelf)
                    {
                        treasureItem.gameObject.SetActive(false);
                    }
                    if (treasureNum.gameObject.activeSelf)
                    {
                        treasureNum.gameObject.SetActive(false);
                    }
                }
                else
                {
                    treasureSprite.spriteName = "frame_6_5";
                    Vector3 treasurePos = Vector3.zero;
                    treasurePos.x = -64;
                    treasureSprite.transform.localPosition = treasurePos;
                    if (!treasureItem.gameObject.activeSelf)
                    {
                        treasureItem.gameObject.SetActive(true);
                    }
                    if (!treasureNum.gameObject.activeSelf)
                    {
                        treasureNum.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (treasureWindow.activeSelf)
                {
                    treasureWindow.SetActive(false);
                }
            }


        }
        else
        {
            if (treasureWindow.activeSelf)
            {
                treasureWindow.SetActive(false);
            }
        }


        // The ready window opens in every mode, whatever the treasure window shows.
        readyWindow.openFlag = true;

        MainManager.AdList.Ad flag = MainManager.instance.GetAdFlag(MainManager.AdList.index.BUTTON_02);
        // A null ad flag, or a state01 matching neither type, creates no ad icon.
        if (flag != null)
        {
            switch (flag.state01)
            {
                case (int)MainManager.AdList.type.DIRECT_TAP:
                    directTapIconTarget.Create();
                    break;
                case (int)MainManager.AdList.type.NEND:
                    nendAdIconTarget.Create();
                    break;
                default:
                    break;
            }
        }
    }

    private void Play()
    {
        // Only normal stages that are multiples of 20 are gated; stage 40 needs a rarity total of
        // at least wantRaritys[1].
        if (WorldManager.worldMode == WorldManager.Mode.Normal &&
            StageData.stageNumber % UNLOCK_SAME_COLOR_BUBBLE == 0)
        {
            int wantRarity = wantRaritys[StageData.stageNumber / UNLOCK_SAME_COLOR_BUBBLE - 1];
            if (MonsterManager.monstersRarityTotal < wantRarity)
            {
                levelCheckWindow.textMesh.maxLineCount = 2;
                if (Global.country == "JP")
                {
                    levelCheckWindow.text = "このステージをプレイするには\nドラゴンの合計レア度が" + wantRarity + "必要です";
                }
                else
                {
                    levelCheckWindow.text = "Total rarity Dragon is\n" + wantRarity + " required to play this stage";
                }
                    
                levelCheckWindow.Open(new int[1]);
                // Returning here starts no stage and spends no chance point.
                return;
            }
        }

        // With no points left the facebook window opens instead; otherwise the heart animation
        // runs first and PlayStage follows by name.
        if (SaveData.instance.data.chancePoint <= 0)
        {
            facebookSendWindow.openFlag = true;
        } else {
            heart.PlayAnimation(gameObject, "PlayStage");
        }
    }

    private void PlayStage()
    {
        // The spent point is decremented in memory only; no save call happens before the scene
        // load.
        SaveData.instance.data.chancePoint--;
        SceneManager2.instance.Load("Stage");
    }

    private void InitNextStageMotion()
    {
        // Does nothing unless SetNextStageMotion was called before this screen started.
        if (!autoNextStageOpen)
        {
            return;
        }

        autoNextStageOpen = false;

        int stageNumber = WorldManager.GetStageNumber();
        // The icon for a stage is its position within the world: stage 137 gives (137 - 1) % 100 =
        // 36, the 37th clone. This matches only if stageIconsAll held nothing before InitStageIcon
        // added its clones.
        StageIcon stageIcon = stageIconsAll[(stageNumber - 1) % activeStageCount];

        // The lock is shown and the stage sprite hidden so the animation starts from a locked
        // look; animeFilter stays on until SetNextStageReadyWindow.
        if (!stageIcon.lockIcon.gameObject.activeSelf)
        {
            stageIcon.lockIcon.gameObject.SetActive(true);
        }

        if (stageIcon.sprite.gameObject.activeSelf)
        {
            stageIcon.sprite.gameObject.SetActive(false);
        }

        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        // After a 0.5 s delay the lock spins two full turns in 1 s while shrinking to zero over
        // 1.5 s. The spin ends first, so PlayStageParticle starts while the lock is still
        // shrinking.
        iTween.RotateTo(stageIcon.lockIcon.gameObject, iTween.Hash(
            "z", 720,
            "time", 1f,
            "delay", 0.5f,
            "oncomplete", "PlayStageParticle",
            "oncompletetarget", gameObject
        ));

        iTween.ScaleTo(stageIcon.lockIcon.gameObject, iTween.Hash(
            "x", 0,
            "y", 0,
            "z", 0,
            "time", 1.5f,
            "delay", 0.5f
        ));
    }

    private void PlayStageParticle()
    {
        int stageNumber = WorldManager.GetStageNumber();
        // Same index rule as InitNextStageMotion, so both reach the same icon.
        StageIcon stageIcon = stageIconsAll[(stageNumber - 1) % activeStageCount];

        stageParticle.transform.localPosition = stageIcon.transform.localPosition;
        stageParticle.Play();

        if (!stageIcon.sprite.gameObject.activeSelf)
        {
            stageIcon.sprite.gameObject.SetActive(true);
        }

        // The sprite's scale is saved, set to zero, then bounced back to the saved value,
        // revealing the stage.
        Vector3 locBakScale = stageIcon.sprite.transform.localScale;
        stageIcon.sprite.transform.localScale = Vector3.zero;

        iTween.ScaleTo(stageIcon.sprite.gameObject, iTween.Hash(
            "x", locBakScale.x,
            "y", locBakScale.y,
            "z", locBakScale.z,
            "time", 1.5f,
            "oncomplete", "SetNextStageReadyWindow",
            "oncompletetarget", gameObject,
            "easetype", iTween.EaseType.easeOutBounce
        ));
    }

    private void SetNextStageReadyWindow()
    {
        if (animeFilter.activeSelf)
        {
            animeFilter.SetActive(false);
        }

        // The newly opened stage isn't cleared, so the ready window gets clearFlag false.
        OpenReadyWindow(false);
    }

    public static void SetNextStageMotion()
    {
        // Static so it can be set while this screen isn't loaded; the next Start consumes it.
        autoNextStageOpen = true;
    }

    private void InitFacebook()
    {
        facebookSendWindow.text =
            Global.country == "JP"
            ? "facebook投稿でライフを全回復しますか？"
            : "Are you sure you want to recover all life in facebook post?";
    }

    private void OpenFacebook()
    {
        MainManager.instance.OpenFacebook();
    }
}
