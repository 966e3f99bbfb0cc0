using UnityEngine;
using ObveZa.MonoBehaviour.Singleton;
using ObveZa.MonoBehaviour;

/// <summary>
/// どのクラスからでも使用できるインスタンスを持つクラス
/// </summary>
public class Global : MonoBehaviour
{
	/// <summary>
	/// // どのクラスからでも呼べるインスタンス（Awakeで初期化できなくて怖かったので代入処理はそれぞれで行う）
	/// </summary>
	public static MonoBehaviour mono;

	/// <summary>
	/// // どのクラスからでも呼べるインスタンス
	/// </summary>
	public static SceneManager scene;
	
	/// <summary>
	/// 固有番号（IMEI）
	/// </summary>
	public static string deviceId;
	
	/// <summary>
	/// 国コード（ISO 3166-1 alpha-2）
	/// </summary>
	public static string country;
	
}
