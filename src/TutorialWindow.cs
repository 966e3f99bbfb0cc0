using UnityEngine;

/// <summary>
/// チュートリアルアイコンウィンドウ宣言
/// </summary>
public class TutorialWindow : MessageWindow
{
    public GameObject tutorialButton_Stage;

    public static TutorialWindow instance
    {
        get;
        private set;
    }

    void Awake()
    {
        // The last TutorialWindow to wake becomes the shared instance.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
