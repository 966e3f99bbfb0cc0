using UnityEngine;

/// <summary>
/// Registers each scene's builder under the name the scripts and buttons load.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// MainManager's debugFlag and clearFlag, as the boot scene would set them (--debug, --clear).
	/// </summary>
	public static bool debugFlag;
	public static bool clearFlag;

	public static void Register()
	{
		Engine.RegisterScene("Start", BuildStart);
		Engine.RegisterScene("Title", BuildTitle);
		Engine.RegisterScene("Home", BuildHome);
		Engine.RegisterScene("StageSelect000", BuildStageSelect);
		Engine.RegisterScene("Stage", BuildStage);
		Engine.RegisterScene("Classic", BuildClassic);
		Engine.RegisterScene("Endless", BuildEndless);
		Engine.RegisterScene("Ranking", BuildRanking);
		Engine.RegisterScene("Record", BuildRecord);
	}
}
