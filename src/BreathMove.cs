using UnityEngine;

/// <summary>
/// 呼吸するように揺れる動き
/// Each frame turns the object back and forth around its starting angles by rotMoveRadius.
/// </summary>
public class BreathMove : MonoBehaviour
{
	/// <summary>
	/// 回転の振れ幅（度）
	/// </summary>
	public Vector3 rotMoveRadius;
	/// <summary>
	/// 1秒あたりに進む位相（ラジアン）
	/// </summary>
	private const float speed = 4f;

	private Vector3 baseAngles;
	private float timer = 0f;

	void Start()
	{
		baseAngles = transform.localEulerAngles;
	}

	void Update()
	{
		timer += Time.deltaTime * speed;
		transform.localEulerAngles = baseAngles + rotMoveRadius * Mathf.Sin(timer);
	}
}
